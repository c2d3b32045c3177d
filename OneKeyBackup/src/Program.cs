/*
 * Runs the backup window as a single instance: a named mutex decides whether this process shows
 * the form or instead brings a running process's main window forward. UI-thread and domain-wide
 * unhandled exceptions both go to Excp.WriterExcp.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;





namespace OneKeyBackup {
	static class Program {
		const int SW_MAXIMIZE = 3;
		const int SW_SHOW = 5;

		//用于显示指定窗口。
		[DllImport("User32.dll")]
		static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

		//用于激活指定窗口。
		[DllImport("User32.dll")]
		static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// 主应用程序入口点
		/// </summary>
		[STAThread]
		static void Main() {


			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
			Boolean flag;
			// flag is true only when this call created the named mutex, so only the first instance
			// runs the form.
			System.Threading.Mutex mutex = new System.Threading.Mutex(true, "系统备份与还原", out flag);
			if (flag) {
				Application.Run(new frmBakeup());
				// Keeps the mutex reachable until Run returns, so it cannot be collected and its
				// name freed while the form is open.
				GC.KeepAlive(mutex);
			} else {
				//得到当前程序的进程对象数组
				Process[] processes = Process.GetProcessesByName("系统备份与还原");
				// If no process has this name, nothing is activated and this instance simply
				// exits. Otherwise only the first match is used.
				if (processes.Length > 0) {
					HandleRunningInstance(processes[0]);
				}
			}
		}
		/// <summary>
		/// 处理UI线程异常
		/// </summary>
		/// <param name="sender">对象</param>
		/// <param name="e">参数</param>
		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e) {
			Exception excp = e.Exception;
			Excp.WriterExcp(excp);
		}
		/// <summary>
		/// 处理非线程异常
		/// </summary>
		/// <param name="sender">对象</param>
		/// <param name="e">参数</param>
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
			// ExceptionObject need not be an Exception, in which case null is passed on.
			Exception excp = e.ExceptionObject as Exception;
			Excp.WriterExcp(excp);
		}

		/// <summary>
		/// 激活已经在运行的程序
		/// </summary>
		/// <param name="instance">对象</param>
		public static void HandleRunningInstance(Process instance) {
			//显示
			ShowWindowAsync(instance.MainWindowHandle, SW_SHOW);
			//放置前台
			SetForegroundWindow(instance.MainWindowHandle);
		}

	}


	/// <summary>
	/// 窗口消息
	/// </summary>
	public enum TMsg : ushort {
		WM_BackUpAndReturn = 500,//备份结束，转到指定的跳转页
		WM_BackUpAndReturn_Start = 501,//开始备份，转到显示备份进度页
		WM_Refreshself = 502,
	}

}

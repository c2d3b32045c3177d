using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Reflection;
using ZENDAVO.DrameTia;
namespace ZENDAVO.CInfoPanel
{
    static class Program
    {
        const int SW_SHOW = 5;
        const int SW_MAXIMIZE = 3;

        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Set to true before the main form closes to make Main start a new copy after the message
        /// loop ends.
        /// </summary>
        public static bool CanRestart = false;                     //重启标志
        public static frmInfoPanel FInfoObj;      //信息看板窗口对象
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // 设置 WinForms 应用程序的异常处理方式为继续而不终止
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                // 处理 UI 线程异常
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                // 处理非 UI 线程异常
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                bool createNew;
                // The named mutex marks the running copy; only the process that creates it shows
                // the board.
                Mutex m = new Mutex(true, "信息看板", out createNew);
                if (createNew)
                {
                    FInfoObj = new frmInfoPanel();
                    Application.Run(FInfoObj);

                    // The mutex is released before Application.Restart so the new copy can create
                    // it again.
                    m.ReleaseMutex(); m.Close();
                    ((IDisposable)m).Dispose();
                    if (CanRestart)
                        Application.Restart();
                    else
                    {
                        FInfoObj = null;
                    }
                }
                else
                {
                    // A second copy only brings the first one forward and then exits without
                    // showing a window.
                    Process p = RunningInstance();

                    // If instance is found, then bring it to front and 
                    // activate the window. 
                    if (p != null)
                    {
                        HandleRunningInstance(p);
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// 处理线程异常。
        /// </summary>
        /// <param name="sender">发起线程异常的源。</param>
        /// <param name="e">线程异常。</param>
        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Exception error = e.Exception;
            Excp.WriterExcp(error);
        }
        // 异常处理绑定的方法 
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject may not be an Exception, in which case null is passed to the logger.
            Exception error = e.ExceptionObject as Exception;
            Excp.WriterExcp(error);
        }
        private static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            // Only processes with the same name as this one are candidates for the running copy.
            Process[] processes = Process.GetProcessesByName(current.ProcessName);

            //Loop through the running processes in with the same name 
            foreach (Process process in processes)
            {
                //Ignore the current process 
                if (process.Id != current.Id)
                {
                    //Make sure that the process is running from the exe file. 
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == current.MainModule.FileName)
                    { 
                        //Return the other process instance. 
                        return process;
                    }
                }
            }
            //No other instance was found, return null. 
            return null;
        }

        private static void HandleRunningInstance(Process instance)
        {
            //Make sure the window is not minimized or maximized 
            ShowWindowAsync(instance.MainWindowHandle, SW_SHOW);

            //Set the real intance to foreground window 
            SetForegroundWindow(instance.MainWindowHandle);
        }
    }
}

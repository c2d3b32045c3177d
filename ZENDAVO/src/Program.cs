/*
 * Starts the main form as a single instance, guarded by a named mutex. When the mutex already
 * exists, it looks for another process with the same name and brings that window forward instead
 * of opening a second one. After the main form closes, the mutex is released, and the app restarts
 * if CanRestart was set during the run.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO
{
    static class Program
    {
        private const int SW_MAXIMIZE = 3;
        private const int SW_SHOW = 5;

        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Read only after Application.Run returns, so setting it while the app runs asks for a
        /// restart on exit.
        /// </summary>
        public static bool CanRestart = false;      //是否重启系统

        static Program()
        {

        }

        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                bool createdNew;
                // initiallyOwned true with createdNew tells whether this process created the name;
                // false means another holder already has it.
                System.Threading.Mutex instance = new System.Threading.Mutex(true, "ALVOFEN-916信息化医护管理通讯系统", out createdNew);
                if (createdNew)
                {
                    Application.Run(new frmMain());
                    // Releasing before a restart lets the new process create the mutex and pass
                    // the createdNew check.
                    instance.ReleaseMutex();
                    instance.Close();
                    instance.Dispose();
                    if (CanRestart)
                    {
                        // The connection is closed and a 200 ms pause is taken before
                        // Application.Restart launches the new process.
                        DbOprt.Close();
                        System.Threading.Thread.Sleep(200);
                        Application.Restart();
                    }
                }
                else
                {
                    // There's already an instance running.
                    Process process = RunningInstance();
                    if (process != null)
                    {
                        HandleRunningInstance(process);
                    }
                }
            }
            catch (Exception z)
            {
                Excp.WriterExcp(z);
            }
        }

        /// <summary>
        /// Compares processes by name, skips the one whose Id matches this process, and returns the
        /// first that passes the path check, or null when none does.
        /// </summary>
        private static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);

            //遍历与当前进程名称相同的进程列表
            foreach (Process process in processes)
            {
                //如果实例已经存在则忽略当前进程
                if (process.Id != current.Id)
                {
                    //保证要打开的进程同已经存在的进程来自同一文件路径
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") ==
                      current.MainModule.FileName)
                    {
                        //返回已经存在的进程
                        return process;
                    }
                }
            }
            return null;
        }

        private static void HandleRunningInstance(Process instance)
        {
            // SW_SHOW (5) restores visibility without maximizing; SetForegroundWindow then tries
            // to activate it.
            ShowWindowAsync(instance.MainWindowHandle, SW_SHOW);
            SetForegroundWindow(instance.MainWindowHandle);
        }
    }
}

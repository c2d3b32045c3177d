// Stand-in for user32's WM_COPYDATA between processes (FindWindow + SendMessage), which Mono lacks.
// A window that Listen is given takes messages on a TCP port of 127.0.0.1 that the OS picks; the
// file "<temp>/user32 <title>" names its process, port and window handle while the window exists.
// FindWindow finds a window of another live process through that file; SendCopyData copies the
// COPYDATASTRUCT to that window (or to one of this process) and hands it to its WndProc as
// WM_COPYDATA on its UI thread, where m.GetLParam reads it. Another process's window gets it posted,
// in the order sent, also while its handle is recreated or not yet created. Under .NET on Windows,
// Listen does nothing and user32 does the work.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Stubs
{
    public static class User32CopyData
    {
        private const int WM_COPYDATA = 0x4A;
        private static readonly Dictionary<long, int> FPorts = new Dictionary<long, int>();     //找到的窗口句柄 → 端口

        //与 ZENDAVO.DrameTia.COPYDATASTRUCT 同一内存布局
        private struct COPYDATASTRUCT
        {
            public int dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        private static string WindowFile(string title)
        {
            return Path.Combine(Path.GetTempPath(), "user32 " + title);
        }

        /// <summary>窗体存在期间，别的进程可按标题找到它并发送 WM_COPYDATA</summary>
        public static void Listen(Form frm)
        {
            if (Type.GetType("Mono.Runtime") == null) { return; }
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            string file = null, line = null;
            EventHandler created = delegate
            {
                file = WindowFile(frm.Text);
                line = Process.GetCurrentProcess().Id + " " + port + " " + frm.Handle.ToInt64();
                File.WriteAllText(file + ".new", line);     //写好再换名：句柄重建时别的进程读不到写了一半的文件
                if (File.Exists(file)) { File.Replace(file + ".new", file, null); } else { File.Move(file + ".new", file); }
            };
            frm.HandleCreated += created;
            if (frm.IsHandleCreated) { created(frm, EventArgs.Empty); }
            frm.HandleDestroyed += delegate
            {
                if (frm.RecreatingHandle) { return; }
                listener.Stop();
                if (File.Exists(file) && File.ReadAllText(file) == line) { File.Delete(file); }
            };
            Thread reader = new Thread(delegate ()
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (BinaryReader rd = new BinaryReader(client.GetStream()))
                        {
                            COPYDATASTRUCT cds;
                            try
                            {
                                cds.dwData = rd.ReadInt32();
                                cds.cbData = rd.ReadInt32();
                                cds.lpData = rd.ReadString();
                            }
                            catch (IOException) { continue; }   //发送方中途断开
                            while (true)
                            {
                                try { frm.BeginInvoke(new Action(delegate { Deliver(frm, cds); })); break; }
                                catch (InvalidOperationException) when (!frm.IsDisposed) { Thread.Sleep(50); }  //句柄重建中或尚未建立：等它建好，按序送达
                            }
                        }
                    }
                }
                catch (Exception) { }       //窗体已销毁，端口已关闭
            });
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>别的进程中标题为 title 的窗口句柄；没有时为 IntPtr.Zero</summary>
        public static IntPtr FindWindow(string title)
        {
            try
            {
                string[] line = File.ReadAllText(WindowFile(title)).Split(' ');
                if (int.Parse(line[0]) != Process.GetCurrentProcess().Id && !Process.GetProcessById(int.Parse(line[0])).HasExited)
                {
                    lock (FPorts) { FPorts[long.Parse(line[2])] = int.Parse(line[1]); }
                    return new IntPtr(long.Parse(line[2]));
                }
            }
            catch (Exception) { }           //没有该窗口，或其进程已结束
            return IntPtr.Zero;
        }

        public static int SendCopyData(IntPtr hWnd, int dwData, int cbData, string lpData)
        {
            COPYDATASTRUCT cds;
            cds.dwData = dwData;
            cds.cbData = cbData;
            cds.lpData = lpData;
            Control ctrl = Control.FromHandle(hWnd);
            if (ctrl != null)
            {
                return (int)ctrl.Invoke(new Func<int>(delegate { return Deliver(ctrl, cds); }));
            }
            int port;
            lock (FPorts) { if (!FPorts.TryGetValue(hWnd.ToInt64(), out port)) { return 0; } }
            using (TcpClient client = new TcpClient(IPAddress.Loopback.ToString(), port))
            using (BinaryWriter wr = new BinaryWriter(client.GetStream()))
            {
                wr.Write(dwData);
                wr.Write(cbData);
                wr.Write(lpData);
            }
            return 1;
        }

        private static int Deliver(Control ctrl, COPYDATASTRUCT cds)
        {
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(COPYDATASTRUCT)));
            try
            {
                Marshal.StructureToPtr(cds, lParam, false);
                object[] args = { Message.Create(ctrl.Handle, WM_COPYDATA, IntPtr.Zero, lParam) };
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ctrl, args);
                return (int)((Message)args[0]).Result;
            }
            finally
            {
                Marshal.DestroyStructure(lParam, typeof(COPYDATASTRUCT));
                Marshal.FreeHGlobal(lParam);
            }
        }
    }
}

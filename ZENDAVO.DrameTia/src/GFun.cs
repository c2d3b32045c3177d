/*
 * Static helpers for a WinForms program. They cover window messaging through user32, with
 * in-process fallbacks when user32 cannot be loaded; turning numbers into lists of .wav file names
 * to speak; serial port and sound device lookup through the registry and DirectSound; drawing
 * paths and gradients; key-press filters and padding for fixed-width text; GB2312 byte packing;
 * reflection calls into open forms; sending a Base64 BinaryFormatter payload to another window by
 * WM_COPYDATA; and backup and restore of the startup folder. The messaging helpers share the
 * thread-static FInProcessMsg flag: WndProcInProcess sets it around a direct WndProc call, and
 * IsMonoOwnMsg reads and clears it. Most methods catch their own exceptions, hand them to
 * Excp.WriterExcp and return a default value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.Win32;
using System.Resources;
using System.Threading;
using System.Diagnostics;
using System.IO.Ports;

using Microsoft.DirectX.DirectSound;

using System.Timers;


namespace ZENDAVO.DrameTia
{
    /// <summary>
    /// Every member is static. The only mutable state is the thread-static FInProcessMsg flag, so
    /// calls on different threads do not see each other's flag.
    /// </summary>
    public class GFun
    {

        #region Win32_Void

        //W 版(只传数值消息，与 A 版相同)：Mono 自带的替身库只有不投递的 SendMessageA，找不到 W 版时走本进程
        [DllImport("User32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
        private static extern int SendMessageUser32(IntPtr hWnd, uint Msg, uint wParam, uint iParam);

        /// <summary>
        /// Bound with the Ansi char set, unlike the Unicode SendMessage binding above. Only numeric
        /// wParam and lParam values cross, so the char set does not change what is posted.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Ansi)]
        private static extern int PostMessageUser32(IntPtr hWnd, uint Msg, uint wParam, uint iParam);

        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindowUser32(
            string lpClassName,
            string lpWindowName);

        //无 user32 时(Mono)：在本进程打开的窗体中按标题查找，再找别的进程登记的窗口
        public static IntPtr FindWindow(string lpClassName, string lpWindowName)
        {
            // Only a missing DLL or entry point triggers the fallback; any other exception reaches
            // the caller. lpClassName goes to user32 as given, but the fallback ignores it and
            // matches on the title alone.
            try { return FindWindowUser32(lpClassName, lpWindowName); }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // Forms of this process are checked first, in OpenForms order. Forms whose handle
                // is not created yet are skipped, so reading Handle never forces a handle to be
                // created. The first exact title match wins.
                for (int i = 0; i < Application.OpenForms.Count; i++)
                {
                    Form frm = Application.OpenForms[i];
                    if (frm.IsHandleCreated && frm.Text == lpWindowName) { return frm.Handle; }
                }
                // No local form has the title, so the search is handed to Stubs.User32CopyData by
                // title only.
                return Stubs.User32CopyData.FindWindow(lpWindowName);
            }
        }

        /// <summary>
        /// Synchronous. The result is the window procedure's return value, taken either from user32
        /// or, in the fallback, from the target control's WndProc run on its own thread.
        /// </summary>
        public static int SendMessageA(IntPtr hWnd, uint Msg, uint wParam, uint iParam)
        {
            try { return SendMessageUser32(hWnd, Msg, wParam, iParam); }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // The fallback is false for isPost, so WndProcInProcess uses Invoke and the caller
                // blocks until the control's thread has handled the message.
                return WndProcInProcess(hWnd, Msg, wParam, iParam, false);
            }
        }

        /// <summary>
        /// Asynchronous. In the fallback the message is queued with BeginInvoke and 1 comes back at
        /// once, the value a successful PostMessage returns.
        /// </summary>
        public static int PostMessageA(IntPtr hWnd, uint Msg, uint wParam, uint iParam)
        {
            try { return PostMessageUser32(hWnd, Msg, wParam, iParam); }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // The fallback is true for isPost, so the result of the WndProc call is never seen
                // by the caller.
                return WndProcInProcess(hWnd, Msg, wParam, iParam, true);
            }
        }

        //Mono 自用 WM_USER 之后的几个消息号(0x401 为 WM_MOUSE_ENTER 等)，与自定义消息同值
        [ThreadStatic]
        private static bool FInProcessMsg;

        //是否为 Mono 自己发出的消息，而不是经本进程投递的自定义消息
        public static bool IsMonoOwnMsg(Message m)
        {
            // The flag is read and cleared in one step. Call this once per message, from the
            // WndProc of the control that received it and on the same thread. A second call for
            // the same message reads false.
            bool inProcess = FInProcessMsg;
            FInProcessMsg = false;
            // True only when the message did not arrive through WndProcInProcess, its number is
            // above TMsg.WM_USER and at most 0x405, and the Mono.Runtime type can be found.
            // Without Mono the last test fails, so the result is false.
            return !inProcess && m.Msg > (int)TMsg.WM_USER && m.Msg <= 0x405 && Type.GetType("Mono.Runtime") != null;
        }

        //按进程名查找；Mono 下别的 Mono 程序的进程名都是 mono-sgen，再按命令行所运行的 name.exe 查找
        public static Process[] GetProcessesByName(string name)
        {
            // The /proc scan runs only when the normal lookup finds nothing and Mono.Runtime is
            // present. On .NET without Mono the method returns exactly what
            // Process.GetProcessesByName returned.
            List<Process> result = new List<Process>(Process.GetProcessesByName(name));
            if (result.Count == 0 && Type.GetType("Mono.Runtime") != null)
            {
                foreach (Process p in Process.GetProcesses())
                {
                    try
                    {
                        // cmdline holds the arguments separated by NUL characters. A process that
                        // exits between listing and reading throws IOException, which is swallowed
                        // so the scan goes on; other exception types propagate.
                        string[] args = File.ReadAllText("/proc/" + p.Id + "/cmdline").Split('\0');
                        // Only the file name part of each argument is compared. For name "App", an
                        // argument "/opt/x/App.exe" matches but "App.dll" does not.
                        if (Array.Exists(args, a => Path.GetFileName(a) == name + ".exe")) { result.Add(p); }
                    }
                    catch (IOException) { }     //进程已退出
                }
            }
            return result.ToArray();
        }

        //把消息交给本进程中该句柄控件的 WndProc，在其线程上执行(投递用 BeginInvoke，发送用 Invoke)
        private static int WndProcInProcess(IntPtr hWnd, uint Msg, uint wParam, uint iParam, bool isPost)
        {
            // A handle that does not belong to a control in this process returns 0, which looks to
            // the caller like a failed send.
            Control ctrl = Control.FromHandle(hWnd);
            if (ctrl == null) { return 0; }
            // Control.WndProc is protected, so it is reached by reflection. MethodInfo.Invoke
            // dispatches virtually, so the control's own override runs.
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            Func<int> call = delegate
            {
                object[] args = { Message.Create(hWnd, (int)Msg, (IntPtr)(long)wParam, (IntPtr)(long)iParam) };
                // The flag is set just before the call and reset in finally. IsMonoOwnMsg
                // therefore sees true only while this WndProc runs on this thread, even if the
                // WndProc throws.
                FInProcessMsg = true;
                try { wndProc.Invoke(ctrl, args); }
                finally { FInProcessMsg = false; }
                // Message is a struct. WndProc sets Result on the boxed copy held in args, so the
                // result is read back from the array rather than from a local copy.
                return (int)((Message)args[0]).Result;
            };
            // Posting returns 1 immediately, and the delegate runs later on the control's UI
            // thread with its result discarded. Sending blocks in Invoke until the UI thread has
            // run the delegate; when called from that same thread, Invoke runs it directly.
            if (isPost) { ctrl.BeginInvoke(call); return 1; }
            return (int)ctrl.Invoke(call);
        }
        //User32.dll
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        //kernel32.dll
        [DllImport("Kernel32.dll")]
        public static extern bool IsDBCSLeadByte(byte TestChar);

        [DllImport("User32.dll ")]
        public static extern IntPtr GetWindowDC(IntPtr hwnd);

        [DllImport("User32.dll")]
        public static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

        [DllImport("Kernel32.dll")]
        public static extern int GetLastError();

        /// <summary>
        /// P/Invoke resolves the DLL on the first call only, so a missing file surfaces as
        /// DllNotFoundException at that call and not when the class loads.
        /// </summary>
        [DllImport(@"DLL\ENUMSERIALPORTS.dll")]
        public static extern bool EnumAllSerialPorts(int PortIndex, bool bIgnoreBusyPorts);

        //SetLocalTime(ref SYSTEMTIME lpsystime); 设置PC系统时间
        [DllImport("kernel32.dll")]
        public static extern int SetLocalTime([In]ref SystemTime lpSystemTime);

        #endregion

        #region Win32_APP_Void

        /// <summary>
        /// Prevent_Form_Minimized uses GetWindowLong and SetWindowLong with GWL_EXSTYLE to read and
        /// rewrite the extended window style.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern Int32 GetWindowLong(IntPtr hWnd, Int32 nIndex);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, Int32 nIndex, Int32 dwNewLong);

        /// <summary>
        /// Prevent_Form_Minimized uses SetWindowPos with HWND_TOPMOST and the no-move and no-size
        /// flags, so only the Z order changes.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern bool SetWindowPos(
            IntPtr hWnd,
            IntPtr hWndlnsertAfter,
            Int32 X,
            Int32 Y,
            Int32 cx,
            Int32 cy,
            UInt32 Flags);

        //W 版：Mono 自带的 SendMessageA 不投递，找不到 W 版时交给 stubs 的 User32CopyData
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
        public static extern int SendMsg_CopyData(IntPtr hWnd, uint Msg, uint wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        /// <summary>
        /// HandleRunningInstance uses ShowWindowAsync and SetForegroundWindow, in that order, on
        /// another process's main window.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// ShowWindow command codes for ShowWindowAsync; HandleRunningInstance passes SW_SHOW.
        /// </summary>
        const int SW_MAXIMIZE = 3;
        const int SW_SHOW = 5;

        /// <summary>
        /// The directory helpers below append backslash-joined subfolder names to this folder,
        /// which is the one holding the running executable.
        /// </summary>
        public static String AppStartPath()
        {
            return Application.StartupPath;
        }

        /// <summary>
        /// The main application window is looked up by its exact title on every call. If no window
        /// has that title, nothing is sent and nothing is logged. PostMessage below cuts the
        /// message number to 16 bits.
        /// </summary>
        public static void PostMsgToApp(TMsg Msg, uint wParam, uint iParam)
        {
            try
            {
                IntPtr fpHandle = GFun.FindWindow(null, "ALVOFEN-916信息化医护管理通讯系统");
                if (fpHandle != IntPtr.Zero)
                {
                    GFun.PostMessage(fpHandle, Msg, wParam, iParam);
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Same as the overload above with lParam fixed at 0.
        /// </summary>
        public static void PostMsgToApp(TMsg Msg, uint wParam)
        {
            try
            {
                IntPtr fpHandle = GFun.FindWindow(null, "ALVOFEN-916信息化医护管理通讯系统");
                if (fpHandle != IntPtr.Zero)
                {
                    GFun.PostMessage(fpHandle, Msg, wParam, 0);
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// (ushort)Msg keeps only the low 16 bits of the TMsg value before it is widened to uint.
        /// Values below 0x10000 pass unchanged, while 0x10401 would arrive as 0x0401.
        /// </summary>
        public static void SendMessage(IntPtr hWnd, TMsg Msg, uint wParam, uint iParam)
        {
            SendMessageA(hWnd, (ushort)Msg, wParam, iParam);
        }

        public static void PostMessage(IntPtr hWnd, TMsg Msg, uint wParam, uint iParam)
        {
            PostMessageA(hWnd, (ushort)Msg, wParam, iParam);
        }

        /// <summary>
        /// Unlike PostMsgToApp, this sends synchronously. The caller waits until the found window
        /// has handled WM_APP_RESTART, or until its WndProc returns in the fallback.
        /// </summary>
        public static void SendAppRestart()
        {
            try
            {
                IntPtr fpHandle = GFun.FindWindow(null, "ALVOFEN-916信息化医护管理通讯系统");
                if (fpHandle != IntPtr.Zero)
                {
                    GFun.SendMessage(fpHandle, TMsg.WM_APP_RESTART, 0, 0);
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// The type must match exactly, so a form of a class derived from frmType is not found. The
        /// first match in OpenForms order is returned, or null when there is none or an error
        /// occurs.
        /// </summary>
        public static Form GetOpenForm(Type frmType)
        {
            try
            {
                if (Application.OpenForms.Count == 0) { return null; }

                int iIndex = -1;
                for (int i = 0; i < Application.OpenForms.Count; i++)
                {
                    if (Application.OpenForms[i].GetType() == frmType)
                    {
                        iIndex = i;
                        break;
                    }
                }

                if (iIndex == -1) { return null; }

                return Application.OpenForms[iIndex];
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
                return null;
            }
        }

        /// <summary>
        /// Matches the short type name without its namespace, so two form classes with the same
        /// name in different namespaces cannot be told apart and the first one open wins. MainForm
        /// and the Reflection helpers use this overload with "frmMain".
        /// </summary>
        public static Form GetOpenForm(String typeName)
        {
            try
            {
                if (Application.OpenForms.Count == 0) { return null; }

                int iIndex = -1;
                for (int i = 0; i < Application.OpenForms.Count; i++)
                {
                    if (Application.OpenForms[i].GetType().Name == typeName)
                    {
                        iIndex = i;
                        break;
                    }
                }

                if (iIndex == -1) { return null; }

                return Application.OpenForms[iIndex];
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
                return null;
            }
        }

        /// <summary>
        /// Maps a digit's position from the right inside a four-digit group to the sound of its
        /// place unit: 3 gives thousands, 2 hundreds and 1 tens. The units position, and any other
        /// value, adds nothing.
        /// </summary>
        private static String GetWeightStr(int i)
        {
            switch (i)
            {
                case 3:
                    return "千.wav,";
                case 2:
                    return "百.wav,";
                case 1:
                    return "十.wav,";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Turns a group of at most four digits into comma-terminated .wav names in Chinese reading
        /// order. A run of zeros is voiced once and trailing zeros not at all. Trace for "1005": 1
        /// gives "1.wav,千.wav,"; the first 0 has a non-zero digit after it, so "0.wav,"; the second
        /// 0 is skipped; 5 gives "5.wav,". The result is "1.wav,千.wav,0.wav,5.wav,".
        /// </summary>
        private static string GetInTenThousand(string numStr)
        {
            string backStr = "";

            bool lastIsZero = false;
            for (int i = 0; i < numStr.Length; i++)
            {
                string oneBit = numStr[i].ToString();
                if (oneBit != "0")
                {
                    // A two-digit group that starts with 1 drops the sound for that 1 and keeps
                    // the unit, so "15" becomes "十.wav,5.wav,". A group of three digits such as
                    // "115" still voices each 1.
                    if (numStr.Length == 2 && oneBit == "1" && i == 0)
                    {
                    }
                    else
                    {
                        backStr += oneBit + ".wav,";
                    }

                    backStr += GetWeightStr(numStr.Length - 1 - i);

                    lastIsZero = false;
                }
                else
                {
                    if (!lastIsZero)
                    {
                        // Looks ahead. If every later digit is zero the loop ends, so "1200" gives
                        // "1.wav,千.wav,2.wav,百.wav," with no zero sound at the end.
                        bool isEnd = true;
                        for (int j = i + 1; j < numStr.Length; j++)
                        {
                            if (numStr[j] != '0')
                            {
                                isEnd = false;
                            }
                        }

                        if (isEnd)
                        {
                            break;
                        }

                        backStr += "0.wav,";
                        lastIsZero = true;
                    }
                }
            }

            // Reached with nothing added when the group is all zeros or empty. For example, "0000"
            // breaks at its first digit and returns "0.wav,".
            if (backStr == String.Empty)
            {
                backStr = "0.wav,";
            }

            return backStr;
        }

        /// <summary>
        /// Returns true as soon as one character is not a digit, '+' or '-'; an empty string
        /// returns false. When this is true, GetVoiceStr plays the whole text as one file name.
        /// </summary>
        public static bool ChsVoiceExist(String txt)
        {
            string fpStrBit = "0123456789+-";
            foreach (Char chr in txt)
            {
                if (!fpStrBit.Contains(chr.ToString()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true only when every character is a digit or '-'. One other character gives
        /// false, and an empty string gives true.
        /// </summary>
        public static bool ContainsNumber(string txt)
        {
            string fpStrBit = "0123456789-";
            foreach (Char chr in txt)
            {
                if (!fpStrBit.Contains(chr.ToString()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the comma-terminated list of .wav names for a text. Non-numeric text becomes a
        /// single file named after the whole text. Numbers are read as a quantity when VoiceMode is
        /// true, and digit by digit otherwise. Trace: "12-05" with VoiceMode true contains '-', so
        /// digit mode gives "1.wav,2.wav,0.wav,5.wav,", with "幺.wav," for the 1 when RoomVoice is
        /// true.
        /// </summary>
        public static String GetVoiceStr(String txt, bool VoiceMode, bool RoomVoice)
        {
            string backStr = "";
            if (ChsVoiceExist(txt))
            {
                return txt + ".wav,";
            }

            // Any '-' forces digit-by-digit reading, whatever the caller passed.
            if (txt.Contains("-"))
            {
                VoiceMode = false;
            }

            // Dashes are removed only after the mode is chosen. The text must keep at least one
            // character after this, because numStr[0] is read next.
            string numStr = txt.Replace("-", "");
            // A leading '+' adds "+.wav," first and is stripped from the number. When '+' is the
            // only character it stays in numStr, so the branch below voices it a second time.
            if (numStr[0] == '+')
            {
                if (numStr.Length > 1)
                {
                    numStr = numStr.Substring(1);
                }

                backStr = "+.wav,";
            }

            if (VoiceMode)
            {
                // Strips leading zeros but keeps at least one character, so "007" becomes "7" and
                // "000" becomes "0".
                for (; numStr.Length > 1; numStr = numStr.Substring(1))
                {
                    if (numStr[0] != '0')
                    {
                        break;
                    }
                }

                // With more than four digits, everything above the last four is read as one group
                // and followed by "万.wav,", then the last four are read. Trace for "123456": "12"
                // gives "十.wav,2.wav," by the two-digit rule, then "万.wav,", then "3456" gives
                // "3.wav,千.wav,4.wav,百.wav,5.wav,十.wav,6.wav,".
                if (numStr.Length > 4)
                {
                    String fpWanStr = numStr.Substring(0, numStr.Length - 4);
                    backStr += GetInTenThousand(fpWanStr);

                    backStr += "万.wav,";
                    numStr = numStr.Substring(numStr.Length - 4);
                }

                backStr += GetInTenThousand(numStr);
            }
            else
            {
                // Each remaining character becomes its own file. When RoomVoice is true, every '1'
                // uses "幺.wav," instead of "1.wav,".
                foreach (Char chr in numStr)
                {
                    if ((chr == '1') && (RoomVoice != false))
                    {
                        backStr += "幺.wav,";
                    }
                    else
                    {
                        backStr += chr + ".wav,";
                    }
                }
            }

            return backStr;
        }

        /// <summary>
        /// ReleaseCapture first drops the mouse capture the control took on mouse-down. Then
        /// WM_SYSCOMMAND with 0xF012, which is SC_MOVE combined with HTCAPTION (2), starts a drag
        /// move, so the form follows the cursor as if its title bar had been grabbed.
        /// </summary>
        public static void FormMove(IntPtr hWnd)
        {
            try
            {
                GFun.ReleaseCapture();
                GFun.SendMessage(hWnd, TMsg.WM_SYSCOMMAND, 0XF012, 0);
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        #endregion

        #region 操作系统操作

        /// <summary>
        /// True on Win32NT with a major version of 6 or more, meaning Vista and later. False on
        /// older NT and on any other platform, such as Unix when running under Mono.
        /// </summary>
        public static bool SystemNT6
        {
            get
            {
                bool fpBool = false;

                OperatingSystem OSInfo = System.Environment.OSVersion;
                if (OSInfo.Platform == PlatformID.Win32NT && OSInfo.Version.Major > 5)
                {
                    fpBool = true;
                }

                return fpBool;
            }
        }

        /// <summary>
        /// The default name is kept when the OS check itself throws. From NT 6 on, the name without
        /// the GB2312 suffix is used.
        /// </summary>
        public static string Get997FontName()
        {
            string fpRetStr = "楷体_GB2312";

            try
            {
                if (SystemNT6)
                {
                    fpRetStr = "楷体";
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpRetStr;
        }

        #endregion

        #region SysControl

        /// <summary>
        /// Spins for MinSnd milliseconds while pumping the message loop. The UI keeps responding,
        /// but event handlers can run inside this call and re-enter the caller. A MinSnd of zero or
        /// less still runs DoEvents once. The wait is measured on wall-clock DateTime.Now.
        /// </summary>
        public static void Delay(int MinSnd)
        {
            DateTime fpBg = DateTime.Now;

            do
            {
                Application.DoEvents();
            } while (fpBg.AddMilliseconds(MinSnd) > DateTime.Now);

        }

        //取出主进程实例
        public static Form MainForm
        {
            // Looked up again on every access; null when no form whose type is named frmMain is
            // open.
            get
            {
                Form fpForm = GFun.GetOpenForm("frmMain");
                return fpForm;
            }
        }

        //检测串口是否存在
        public static bool PortExist(String portName)
        {
            // Compares exactly and case-sensitively with the names from SerialPort.GetPortNames,
            // so "COM3" matches and "com3" does not. An error is logged and gives false.
            bool isOK = false;

            try
            {
                string[] PortNames = System.IO.Ports.SerialPort.GetPortNames();
                foreach (string str in PortNames)
                {
                    if (str == portName)
                    {
                        isOK = true;
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return isOK;
        }

        /// <summary>
        /// Reads the value names under HKLM\HARDWARE\DEVICEMAP\SERIALCOMM and counts only those
        /// naming a VCP or slabser device. It returns the value data (the port name) of the counted
        /// entry whose ordinal equals portType: Host takes the first such entry and LED the second.
        /// The order is that of the registry enumeration, and Port is left unchanged when nothing
        /// matches.
        /// </summary>
        public static bool GetPort(PortType portType, ref String Port)
        {
            Boolean isOK = false;
            try
            {
                using (RegistryKey RK1 = Registry.LocalMachine)
                using (RegistryKey RK2 = RK1.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM"))
                {
                    // If the SERIALCOMM key is absent, RK2 is null and GetValueNames throws. This
                    // inner catch discards that error, so the method returns false without
                    // logging.
                    try
                    {
                        string[] sSubItem;
                        sSubItem = RK2.GetValueNames();
                        int j = 0;

                        foreach (string st in sSubItem)
                        {
                            // An entry with empty data still advances j, so it takes up an ordinal
                            // even though it is never returned.
                            if (st.Contains("\\Device\\VCP") || st.Contains("\\Device\\slabser"))
                            {
                                if (portType == (PortType)j)
                                {
                                    String fpStr = RK2.GetValue(st).ToString();
                                    if (fpStr != String.Empty)
                                    {
                                        isOK = true;
                                        Port = fpStr;
                                        break;
                                    }
                                }

                                j++;
                            }
                        }
                    }
                    catch (Exception Err)
                    {
                        Err.ToString();
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return isOK;
        }

        public static String Get_Out_Dev()
        {
            // Returns the description of the first DirectSound playback device that has a
            // non-empty driver GUID and whose description does not contain "USB Audio Device".
            // Returns an empty string when none qualifies.
            DevicesCollection DirectDsDevices = new DevicesCollection();

            if (DirectDsDevices.Count > 0)
            {
                foreach (DeviceInformation fpDev in DirectDsDevices)
                {
                    if (fpDev.DriverGuid != System.Guid.Empty && fpDev.Description.Contains("USB Audio Device") == false)
                    {
                        return fpDev.Description;
                    }
                }
            }

            return String.Empty;
        }

        public static String Get_In_Dev()
        {
            // Same filter as Get_Out_Dev, applied to capture devices.
            CaptureDevicesCollection DirectDsDevices = new CaptureDevicesCollection();

            if (DirectDsDevices.Count > 0)
            {
                foreach (DeviceInformation fpDev in DirectDsDevices)
                {
                    if (fpDev.DriverGuid != System.Guid.Empty && fpDev.Description.Contains("USB Audio Device") == false)
                    {
                        return fpDev.Description;
                    }
                }
            }

            return String.Empty;
        }

        public static String Get_Record_Dev()
        {
            // The opposite filter: the first capture device whose description does contain "USB
            // Audio Device", or an empty string.
            CaptureDevicesCollection DirectDsDevices = new CaptureDevicesCollection();

            if (DirectDsDevices.Count > 0)
            {
                foreach (DeviceInformation fpDev in DirectDsDevices)
                {
                    if (fpDev.DriverGuid != System.Guid.Empty && fpDev.Description.Contains("USB Audio Device") == true)
                    {
                        return fpDev.Description;
                    }
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// On systems before NT 6, writes the chosen non-USB playback and capture descriptions as
        /// the Playback and Record values under HKCU Sound Mapper, creating the key when it is
        /// missing. A value is written only when it differs or cannot be read. An empty device
        /// description leaves its value untouched.
        /// </summary>
        public static void SetDefaultSoundCard_XP()
        {
            try
            {
                //如果当前系统是win7或win8，不执行任何操作
                if (SystemNT6)
                {
                    return;
                }

                String fpOutSoundCard = Get_Out_Dev();
                string fpInSoundCard = Get_In_Dev();

                using (RegistryKey baseRegistryKey = Registry.CurrentUser)
                {
                    using (RegistryKey subKey1 = baseRegistryKey.OpenSubKey(@"Software\Microsoft\Multimedia\Sound Mapper", true))
                    {
                        // If the Multimedia key itself is missing, subKey2 is null and
                        // CreateSubKey throws. The outer catch logs that and nothing is written.
                        if (subKey1 == null)
                        {
                            using (RegistryKey subKey2 = baseRegistryKey.OpenSubKey(@"Software\Microsoft\Multimedia", true))
                            {
                                subKey2.CreateSubKey("Sound Mapper");
                            }
                        }
                    }

                    // The key is opened again after the create step, so both paths use one
                    // writable handle. The CreateSubKey result above is not kept.
                    using (RegistryKey fpRegistyKey = baseRegistryKey.OpenSubKey(@"Software\Microsoft\Multimedia\Sound Mapper", true))
                    {
                        if (fpOutSoundCard != String.Empty)
                        {
                            String fpValueName = "Playback";
                            try
                            {
                                // A missing value makes GetValue return null and ToString throw.
                                // The catch then writes it with the default kind, which is REG_SZ
                                // for a string.
                                String fpStr = fpRegistyKey.GetValue(fpValueName).ToString();
                                if (fpStr != fpOutSoundCard)
                                {
                                    fpRegistyKey.SetValue(fpValueName, fpOutSoundCard, RegistryValueKind.String);
                                }
                            }
                            catch (Exception Err)
                            {
                                Err.ToString();
                                fpRegistyKey.SetValue(fpValueName, fpOutSoundCard);
                            }
                        }

                        if (fpInSoundCard != String.Empty)
                        {
                            String fpValueName = "Record";
                            try
                            {
                                String fpStr = fpRegistyKey.GetValue(fpValueName).ToString();
                                if (fpStr != fpInSoundCard)
                                {
                                    fpRegistyKey.SetValue(fpValueName, fpInSoundCard, RegistryValueKind.String);
                                }
                            }
                            catch (Exception Err)
                            {
                                Err.ToString();
                                fpRegistyKey.SetValue(fpValueName, fpInSoundCard);
                            }
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// These build on GetImagesDir, which creates Images, but the 信息看板 subfolders themselves
        /// are not created here.
        /// </summary>
        public static string Get_InfoPanel_Default_BackPath_1()
        {
            return GetImagesDir() + @"信息看板1\";
        }

        public static string Get_InfoPanel_Default_BackPath_2()
        {
            return GetImagesDir() + @"信息看板2\";
        }

        /// <summary>
        /// Message 11 is WM_SETREDRAW: wParam 0 stops the form repainting and 1 resumes it.
        /// Resuming sleeps 5 ms, then invalidates the form and all its children so the held-back
        /// changes are painted. Calls must be paired, or the form stays frozen.
        /// </summary>
        public static void FreezePainting(bool isToFreeze, Form Ctrl)
        {
            if (isToFreeze)
            {
                GFun.SendMessageA(Ctrl.Handle, 11, 0, 0);
            }
            else
            {
                GFun.SendMessageA(Ctrl.Handle, 11, 1, 0);
                System.Threading.Thread.Sleep(5);
                Ctrl.Invalidate(true);
            }
        }

        /// <summary>
        /// SetStyle and UpdateStyles are protected on Control, so they are called by reflection to
        /// enable user painting, double buffering, transparent back colours and repaint on resize
        /// for any control. GetMethod with NonPublic also finds these inherited protected methods.
        /// UpdateStyles makes the new styles take effect.
        /// </summary>
        public static void SetRedrawStyle(Control Ctrl)
        {
            try
            {
                Type fpType = Ctrl.GetType();

                MethodInfo setStyle = fpType.GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic);
                if (setStyle != null)
                {
                    setStyle.Invoke(Ctrl, new object[] { ControlStyles.UserPaint
                                                        | ControlStyles.ResizeRedraw
                                                        | ControlStyles.Selectable
                                                        | ControlStyles.SupportsTransparentBackColor
                                                        | ControlStyles.AllPaintingInWmPaint
                                                        | ControlStyles.DoubleBuffer, true });
                }

                MethodInfo updateStyles = fpType.GetMethod("UpdateStyles", BindingFlags.Instance | BindingFlags.NonPublic);
                if (updateStyles != null)
                {
                    updateStyles.Invoke(Ctrl, new object[] { });
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        #endregion

        #region Color

        /// <summary>
        /// Adds fpAlpha to each RGB channel and clamps the result to 0..255, so a positive value
        /// lightens and zero or a negative value darkens. Example: (100,200,250) with 10 gives
        /// (110,210,255). The source alpha is dropped and the result is opaque.
        /// </summary>
        public static Color GetDeepColor(Color srcColor, short fpAlpha)
        {
            if (fpAlpha > 0)
            {
                int r, g, b;

                r = (srcColor.R + fpAlpha) < 255 ? (srcColor.R + fpAlpha) : 255;
                g = (srcColor.G + fpAlpha) < 255 ? (srcColor.G + fpAlpha) : 255;
                b = (srcColor.B + fpAlpha) < 255 ? (srcColor.B + fpAlpha) : 255;

                return Color.FromArgb(r, g, b);
            }
            else
            {
                int r, g, b;

                r = (srcColor.R + fpAlpha) > 0 ? (srcColor.R + fpAlpha) : 0;
                g = (srcColor.G + fpAlpha) > 0 ? (srcColor.G + fpAlpha) : 0;
                b = (srcColor.B + fpAlpha) > 0 ? (srcColor.B + fpAlpha) : 0;

                return Color.FromArgb(r, g, b);
            }
        }

        /// <summary>
        /// Inverts each channel, so (10,20,30) becomes (245,235,225). Alpha becomes 255.
        /// </summary>
        public static Color CrossColor(Color srcColor)
        {
            return Color.FromArgb(255 - srcColor.R, 255 - srcColor.G, 255 - srcColor.B);
        }

        #endregion

        #region GraphicsPath

        /// <summary>
        /// Builds a rounded rectangle with its own radius per corner, going clockwise from the left
        /// edge: r1 top-left, r2 top-right, r3 bottom-right, r4 bottom-left. Each corner is a
        /// Bezier pulled toward the rectangle's corner point, and a radius of 0 gives a sharp
        /// corner. The path is still returned when an error is logged, possibly with only part of
        /// the outline.
        /// </summary>
        public static GraphicsPath RoundRect(RectangleF r, float r1, float r2, float r3, float r4)
        {
            GraphicsPath gp = new GraphicsPath();
            try
            {
                float sx = r.X;
                float sy = r.Y;
                float w = r.Width;
                float h = r.Height;
                gp.AddBezier(sx, sy + r1, sx, sy, sx + r1, sy, sx + r1, sy);
                gp.AddLine(sx + r1, sy, sx + w - r2, sy);
                gp.AddBezier(sx + w - r2, sy, sx + w, sy, sx + w, sy + r2, sx + w, sy + r2);
                gp.AddLine(sx + w, sy + r2, sx + w, sy + h - r3);
                gp.AddBezier(sx + w, sy + h - r3, sx + w, sy + h, sx + w - r3, sy + h, sx + w - r3, sy + h);
                gp.AddLine(sx + w - r3, sy + h, sx + r4, sy + h);
                gp.AddBezier(sx + r4, sy + h, sx, sy + h, sx, sy + h - r4, sx, sy + h - r4);
                gp.AddLine(sx, sy + h - r4, sx, sy + r1);
                //闭合图形：libgdiplus 由未闭合的路径生成的 Region 为空，控件不显示
                gp.CloseFigure();
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return gp;
        }

        /// <summary>
        /// Like RoundRect without the top corners. It starts on the right side r2 below the top,
        /// rounds the bottom corners with r3 and r4, and runs up the left side to r1 below the top.
        /// CloseFigure then draws a straight line back to the start, so r1 and r2 only set how far
        /// down each side the flat top begins.
        /// </summary>
        public static GraphicsPath Bottle(RectangleF r, float r1, float r2, float r3, float r4)
        {
            GraphicsPath gp = new GraphicsPath();
            try
            {
                float sx = r.X;
                float sy = r.Y;
                float w = r.Width;
                float h = r.Height;
                gp.AddLine(sx + w, sy + r2, sx + w, sy + h - r3);
                gp.AddBezier(sx + w, sy + h - r3, sx + w, sy + h, sx + w - r3, sy + h, sx + w - r3, sy + h);
                gp.AddLine(sx + w - r3, sy + h, sx + r4, sy + h);
                gp.AddBezier(sx + r4, sy + h, sx, sy + h, sx, sy + h - r4, sx, sy + h - r4);
                gp.AddLine(sx, sy + h - r4, sx, sy + r1);
                //闭合图形：libgdiplus 由未闭合的路径生成的 Region 为空，控件不显示
                gp.CloseFigure();
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return gp;
        }

        #endregion

        #region Control

        /// <summary>
        /// Searches only direct children, not nested ones, for an exact type match. Returns null
        /// when none matches or an error occurs.
        /// </summary>
        public static Control GetControl(Control Container, Type dstCtrlType)
        {
            Control fpRetCtrl = null;
            try
            {
                foreach (Control fpCtrl in Container.Controls)
                {
                    if (fpCtrl.GetType() == dstCtrlType)
                    {
                        fpRetCtrl = fpCtrl;
                        break;
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
            return fpRetCtrl;
        }

        /// <summary>
        /// Walks up the parent chain starting at ChildCtrl's parent, so ChildCtrl itself is never
        /// tested. Returns the first ancestor of exactly dstCtrlType, or null once the top is
        /// reached.
        /// </summary>
        public static Control GetParent(Control ChildCtrl, Type dstCtrlType)
        {
            Control fpRetCtrl = null;
            try
            {
                while (ChildCtrl.Parent != null)
                {
                    Control fpParent = ChildCtrl.Parent;

                    if (fpParent.GetType() == dstCtrlType)
                    {
                        fpRetCtrl = fpParent;
                        break;
                    }

                    ChildCtrl = ChildCtrl.Parent;
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpRetCtrl;
        }

        /// <summary>
        /// KeyPress filter for digit-only boxes. ASCII digits, Enter and Backspace pass; full-width
        /// digits are rewritten to ASCII; anything else shows a message box and is swallowed. Ctrl
        /// shortcuts such as Ctrl+V arrive as control characters and are rejected as well.
        /// </summary>
        public static void InputNumber(KeyPressEventArgs e)
        {
            try
            {
                String fpStrBit = "0123456789\r\b";
                String fpDigitBit = "０１２３４５６７８９";
                if (!fpStrBit.Contains(e.KeyChar.ToString()))
                {
                    if (!fpDigitBit.Contains(e.KeyChar.ToString()))
                    {
                        MessageBox.Show("请输入数字", "ALVOFEN-916系统提示");
                        e.Handled = true;
                    }
                    else
                    {
                        // The index mapping works because both strings list 0-9 in the same order
                        // and the full-width list is not longer, so '３' at index 3 becomes '3'.
                        e.KeyChar = fpStrBit[fpDigitBit.IndexOf(e.KeyChar)];
                    }

                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Same as InputNumber, plus '-' and the full-width '－', which maps to '-' at index 10.
        /// </summary>
        public static void InputRoomNumber(KeyPressEventArgs e)
        {
            try
            {
                String fpStrBit = "0123456789-\r\b";
                String fpDigitBit = "０１２３４５６７８９－";
                if (!fpStrBit.Contains(e.KeyChar.ToString()))
                {
                    if (!fpDigitBit.Contains(e.KeyChar.ToString()))
                    {
                        MessageBox.Show("请输入数字", "ALVOFEN-916系统提示");
                        e.Handled = true;
                    }
                    else
                    {
                        e.KeyChar = fpStrBit[fpDigitBit.IndexOf(e.KeyChar)];
                    }

                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Also accepts '.' and maps the ideographic full stop '。' to '.'. The number of points
        /// typed is not limited.
        /// </summary>
        public static void FloatInput(KeyPressEventArgs e)
        {
            try
            {
                String fpStrBit = "0123456789.\r\b";
                String fpDigitBit = "０１２３４５６７８９。";
                if (!fpStrBit.Contains(e.KeyChar.ToString()))
                {
                    if (!fpDigitBit.Contains(e.KeyChar.ToString()))
                    {
                        MessageBox.Show("请输入有效金额", "ALVOFEN-916系统提示");
                        e.Handled = true;
                    }
                    else
                    {
                        e.KeyChar = fpStrBit[fpDigitBit.IndexOf(e.KeyChar)];
                    }

                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Left-pads with '0' up to len characters; longer values come back unchanged. For example,
        /// ("42", 5) gives "00042". A null value throws before the try is entered.
        /// </summary>
        public static String GetFullLen(String value, int len)
        {
            String fpStr = value.ToString();
            try
            {
                int fpLen = fpStr.Length;
                if (fpLen < len)
                {
                    for (int i = 0; i < len - fpLen; i++)
                    {
                        fpStr = "0" + fpStr;
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpStr;
        }

        /// <summary>
        /// Same as GetFullLen with spaces, so ("42", 5) gives "   42".
        /// </summary>
        public static String GetFullBlankLen(String value, int len)
        {
            String fpStr = value.ToString();
            try
            {
                int fpLen = fpStr.Length;
                if (fpLen < len)
                {
                    for (int i = 0; i < len - fpLen; i++)
                    {
                        fpStr = " " + fpStr;
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpStr;
        }

        /// <summary>
        /// Pads on the right to the next multiple of len, measured in default-encoding bytes of the
        /// full-width form of value. Trace with a double-byte default code page: "AB" becomes "ＡＢ",
        /// which is 4 bytes; 4 % 6 = 4, so 2 spaces are added. A value that is already a multiple
        /// gets nothing.
        /// </summary>
        public static String AddRightBlank(String value, int len)
        {
            String fpStr = value;
            try
            {
                if (len > 0)
                {
                    int fpTLen = Encoding.Default.GetByteCount(ToSBC(value));
                    fpTLen %= len;

                    if (fpTLen != 0)
                    {
                        for (int i = 0; i < len - fpTLen; i++)
                        {
                            fpStr += " ";
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpStr;
        }

        /// <summary>
        /// Right-pads with spaces to len characters, not bytes. Longer strings and a len of zero or
        /// less return value unchanged.
        /// </summary>
        public static String AddRBlank(String value, int len)
        {
            String fpStr = value;
            try
            {
                if (len > 0)
                {
                    int fpTLen = value.Length;

                    for (int i = 0; i < len - fpTLen; i++)
                    {
                        fpStr += " ";
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpStr;
        }

        /// <summary>
        /// Adds left spaces equal to half the byte shortfall, rounded down, to roughly centre text
        /// in a field of len bytes. For example, a 4-byte string with len 10 gets 3 spaces. No
        /// right padding is added.
        /// </summary>
        public static String GetLPadBlank(String value, byte len)
        {
            String fpStr = value.ToString();
            try
            {
                int fpLen = Encoding.Default.GetByteCount(fpStr);
                if (fpLen < len)
                {
                    for (int i = 0; i < (len - fpLen) / 2; i++)
                    {
                        fpStr = " " + fpStr;
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpStr;

        }

        /// <summary>
        /// Fixes the width at 1000, fills FatherCtrl's height and centres horizontally; a parent
        /// 1280 wide gives Left 140. A parent narrower than 1000 gives a negative Left, and both
        /// sides are cut off.
        /// </summary>
        public static void ResetCtrlPos(Control Ctrl, Control FatherCtrl)
        {
            try
            {
                Ctrl.Width = 1000;
                Ctrl.Height = FatherCtrl.Height;
                Ctrl.Left = (FatherCtrl.Width - Ctrl.Width) / 2;
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Lays out only the first child, and only when it is not docked Fill: 1024 wide, full
        /// parent height, centred. A parent 1280 wide gives Left 128.
        /// </summary>
        public static void CtrlLayout(Control FatherCtrl)
        {
            try
            {
                if (FatherCtrl != null && FatherCtrl.Controls.Count > 0 && FatherCtrl.Controls[0].Dock != DockStyle.Fill)
                {
                    Control fpCtrl = FatherCtrl.Controls[0];
                    fpCtrl.Width = 1024;
                    fpCtrl.Height = fpCtrl.Parent.Height;
                    fpCtrl.Left = (fpCtrl.Parent.Width - fpCtrl.Width) / 2;
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Loads Images\imgName from beside the executable, makes TransColor pixels transparent and
        /// stretches the image. The old background is disposed only once the new file exists, so a
        /// missing file keeps the old image. Unlike LoadBakImg, errors are not caught here and the
        /// folder is not created.
        /// </summary>
        public static void SetCtrlBakImg(String imgName, Control ctrl, Color TransColor)
        {
            string strPath = Application.StartupPath + "\\" + @"Images\" + imgName;
            if (File.Exists(strPath))
            {
                Bitmap bmFrm = new Bitmap(strPath);
                bmFrm.MakeTransparent(TransColor);
                ctrl.BackgroundImageLayout = ImageLayout.Stretch;
                if (ctrl.BackgroundImage != null)
                {
                    ctrl.BackgroundImage.Dispose();
                }
                ctrl.BackgroundImage = bmFrm;
            }
        }
        #endregion

        #region Paint

        /// <summary>
        /// Fills all but the bottom 30 pixels with a vertical gradient from white to the skin
        /// background colour. The Blend factor of the end colour rises to 0.8 at 60% of the height
        /// and falls back to 0 at the bottom, so the top and bottom stay white. A height of 30 or
        /// less gives an empty rectangle, which LinearGradientBrush rejects; the catch logs it.
        /// </summary>
        public static void DrawFormBakgrnd(Graphics g, Control Ctrl)
        {
            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                Color fpColorLn = GSkin.Skin.FormBakGrnd;
                Color fpColorUp = Color.White;
                Rectangle fpDrawRct = new Rectangle(0, 0, Ctrl.Width, Ctrl.Height - 30);

                //渐变色刷
                using (LinearGradientBrush fpEdgeBrush = new LinearGradientBrush(fpDrawRct, fpColorUp, fpColorLn, LinearGradientMode.Vertical))
                {
                    //此行代码不能删除，实现渐变色
                    float[] relativeIntensities = { 0.0f, 0.4f, 0.8f, 0.5f, 0.0f };
                    // Factors and Positions must have the same length, and Positions must start at
                    // 0 and end at 1, or assigning the Blend throws.
                    float[] relativePositions = { 0.0f, 0.3f, 0.6f, 0.75f, 1.0f };
                    Blend fpBlend = new Blend();
                    fpBlend.Factors = relativeIntensities;
                    fpBlend.Positions = relativePositions;
                    fpEdgeBrush.Blend = fpBlend;

                    g.FillRectangle(fpEdgeBrush, fpDrawRct);
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Same gradient as the overload above, with drawColor in place of the skin colour.
        /// </summary>
        public static void DrawFormBakgrnd(Graphics g, Control Ctrl, Color drawColor)
        {
            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                Color fpColorUp = Color.White;
                Rectangle fpDrawRct = new Rectangle(0, 0, Ctrl.Width, Ctrl.Height - 30);

                //渐变色刷
                using (LinearGradientBrush fpEdgeBrush = new LinearGradientBrush(fpDrawRct, fpColorUp, drawColor, LinearGradientMode.Vertical))
                {
                    //此行代码不能删除，实现渐变色
                    float[] relativeIntensities = { 0.0f, 0.4f, 0.8f, 0.5f, 0.0f };
                    float[] relativePositions = { 0.0f, 0.3f, 0.6f, 0.75f, 1.0f };
                    Blend fpBlend = new Blend();
                    fpBlend.Factors = relativeIntensities;
                    fpBlend.Positions = relativePositions;
                    fpEdgeBrush.Blend = fpBlend;

                    g.FillRectangle(fpEdgeBrush, fpDrawRct);
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Fills the whole control with a gradient from the skin edge colour toward its middle
        /// colour, peaking at factor 0.8 at 75% of the height. It then lays two translucent white
        /// highlights over the top-left corner to give a gloss.
        /// </summary>
        public static void DrawCntrBak(Graphics g, Control Ctrl)
        {
            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                Color fpColorLn = GSkin.Skin.SetBakMid;
                Color fpColorUp = GSkin.Skin.SetBakEdge;
                Rectangle fpDrawRct = new Rectangle(0, 0, Ctrl.Width, Ctrl.Height);

                //渐变色刷
                using (LinearGradientBrush fpEdgeBrush = new LinearGradientBrush(fpDrawRct, fpColorUp, fpColorLn, LinearGradientMode.Vertical))
                {
                    //此行代码不能删除，实现渐变色
                    float[] relativeIntensities = { 0.0f, 0.4f, 0.6f, 0.8f, 0.0f };
                    float[] relativePositions = { 0.0f, 0.3f, 0.6f, 0.75f, 1.0f };
                    Blend fpBlend = new Blend();
                    fpBlend.Factors = relativeIntensities;
                    fpBlend.Positions = relativePositions;
                    fpEdgeBrush.Blend = fpBlend;

                    g.FillRectangle(fpEdgeBrush, fpDrawRct);
                }

                //左上画光泽----渐变颜色
                using (GraphicsPath fpGrandientPath = new GraphicsPath())
                {
                    // First highlight: a wedge bounded by the left edge down to a tenth of the
                    // height, the top edge out to a fifth of the width, and a curve from a quarter
                    // of the width down to a sixth of the height. Filled at alpha 70 fading to 50.
                    fpGrandientPath.AddLine(new Point(0, Ctrl.Height / 10), new Point(0, 0));
                    fpGrandientPath.AddLine(new Point(0, 0), new Point(Ctrl.Width / 5, 0));

                    fpDrawRct = new Rectangle(0, 0, Ctrl.Width / 4, Ctrl.Height / 6);
                    fpGrandientPath.AddBezier(fpDrawRct.Width, 0, fpDrawRct.Width / 2, 0, 0, fpDrawRct.Height * 2 / 3, 0, fpDrawRct.Height);

                    using (LinearGradientBrush fpLightBrush = new LinearGradientBrush
                        (fpGrandientPath.GetBounds(), Color.FromArgb(70, Color.White), Color.FromArgb(50, Color.White), LinearGradientMode.Vertical))
                    {
                        g.FillPath(fpLightBrush, fpGrandientPath);
                    }
                }

                //左上画光泽----渐变颜色
                using (GraphicsPath fpGrandientPath = new GraphicsPath())
                {
                    // Second highlight: the crescent between two similar curves ending at a sixth
                    // and at a fifth of the height. Brighter, at alpha 100 fading to 70.
                    fpGrandientPath.AddLine(new Point(0, Ctrl.Height / 5), new Point(0, Ctrl.Height / 6));
                    fpDrawRct = new Rectangle(0, 0, Ctrl.Width / 4, Ctrl.Height / 6);
                    fpGrandientPath.AddBezier(fpDrawRct.Width, 0, fpDrawRct.Width / 2, 0, 0, fpDrawRct.Height * 2 / 3, 0, fpDrawRct.Height);
                    fpDrawRct = new Rectangle(0, 0, Ctrl.Width / 4, Ctrl.Height / 5);
                    fpGrandientPath.AddBezier(fpDrawRct.Width, 0, fpDrawRct.Width / 2, 0, 0, fpDrawRct.Height * 2 / 3, 0, fpDrawRct.Height);
                    fpGrandientPath.CloseFigure();

                    using (LinearGradientBrush fpLightBrush = new LinearGradientBrush
                        (fpGrandientPath.GetBounds(), Color.FromArgb(100, Color.White), Color.FromArgb(70, Color.White), LinearGradientMode.Vertical))
                    {
                        g.FillPath(fpLightBrush, fpGrandientPath);
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        #endregion

        #region Image

        /// <summary>
        /// Reflects over obj's non-public instance fields, which excludes private fields declared
        /// on base classes. Every field whose declared type is exactly System.Timers.Timer and
        /// whose timer is enabled is stopped and disposed. Disabled timers are left as they are,
        /// and the fields keep their references.
        /// </summary>
        public static void CloseTimer(object obj)
        {
            try
            {
                //释放timer实例
                Type fpType = obj.GetType();
                FieldInfo[] fpfields = fpType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (FieldInfo fpField in fpfields)
                {
                    if (fpField.FieldType == typeof(System.Timers.Timer))
                    {
                        System.Timers.Timer fpTimer = fpField.GetValue(obj) as System.Timers.Timer;
                        if (fpTimer != null && fpTimer.Enabled)
                        {
                            fpTimer.Stop();
                            fpTimer.Dispose();
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Same load-and-replace steps as SetCtrlBakImg, but the Images folder comes from
        /// GetImagesDir, which creates it if needed. The caller chooses the layout, and errors are
        /// logged.
        /// </summary>
        public static void LoadBakImg(String imgName, Control ctrl, Color TransColor, ImageLayout layout)
        {
            try
            {
                String imgPath = GetImagesDir() + imgName;
                if (File.Exists(imgPath))
                {
                    Bitmap bmFrm = new Bitmap(imgPath);
                    bmFrm.MakeTransparent(TransColor);
                    ctrl.BackgroundImageLayout = layout;
                    if (ctrl.BackgroundImage != null)
                    {
                        ctrl.BackgroundImage.Dispose();
                    }
                    ctrl.BackgroundImage = bmFrm;
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Same as LoadBakImg, with Color.Transparent as the colour key instead of one chosen by
        /// the caller.
        /// </summary>
        public static void LoadBakPNG(String imgName, Control ctrl, ImageLayout layout)
        {
            try
            {
                String imgPath = GetImagesDir() + imgName;
                if (File.Exists(imgPath))
                {
                    Bitmap bmFrm = new Bitmap(imgPath);
                    bmFrm.MakeTransparent(Color.Transparent);
                    ctrl.BackgroundImageLayout = layout;
                    if (ctrl.BackgroundImage != null)
                    {
                        ctrl.BackgroundImage.Dispose();
                    }
                    ctrl.BackgroundImage = bmFrm;
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        #endregion

        #region 系统目录

        /// <summary>
        /// The path ends with a separator so callers can append file names directly. The folder is
        /// created on demand; a creation failure is logged and the path is returned anyway.
        /// </summary>
        public static string GetImagesDir()
        {
            string fpStr = GFun.AppStartPath() + "\\Images\\";
            try
            {
                if (!Directory.Exists(fpStr))
                {
                    Directory.CreateDirectory(fpStr);
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpStr;
        }

        /// <summary>
        /// Same create-on-demand pattern as GetImagesDir, for the DietType folder.
        /// </summary>
        public static string GetDietTypeDir()
        {
            string fpStr = GFun.AppStartPath() + "\\DietType\\";
            try
            {
                if (!Directory.Exists(fpStr))
                {
                    Directory.CreateDirectory(fpStr);
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpStr;
        }

        /// <summary>
        /// Call recordings go in the 通话录音 folder, created on demand. Backup skips any folder whose
        /// path contains this name.
        /// </summary>
        public static string GetRecordingDir()
        {
            string fpStr = GFun.AppStartPath() + "\\通话录音\\";
            try
            {
                if (!Directory.Exists(fpStr))
                {
                    Directory.CreateDirectory(fpStr);
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpStr;
        }

        /// <summary>
        /// Same create-on-demand pattern as GetImagesDir, for the Data folder.
        /// </summary>
        public static string GetDataDir()
        {
            string fpStr = GFun.AppStartPath() + "\\Data\\";
            try
            {
                if (!Directory.Exists(fpStr))
                {
                    Directory.CreateDirectory(fpStr);
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpStr;
        }

        /// <summary>
        /// Same create-on-demand pattern as GetImagesDir, for the Voice folder.
        /// </summary>
        public static string GetVoiceDir()
        {
            string fpStr = GFun.AppStartPath() + "\\Voice\\";
            try
            {
                if (!Directory.Exists(fpStr))
                {
                    Directory.CreateDirectory(fpStr);
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpStr;
        }

        #endregion

        /// <summary>
        /// A membership test against a one-element array, so it is true only for
        /// TTalkType.CommEtnCall.
        /// </summary>
        public static bool IsEtnCall(TTalkType EtnType)
        {
            bool fpIsOK = false;
            try
            {
                TTalkType[] fpCallTypes = { TTalkType.CommEtnCall };
                foreach (TTalkType fpTType in fpCallTypes)
                {
                    if (EtnType == fpTType)
                    {
                        fpIsOK = true;
                        break;
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
            return fpIsOK;
        }

        /// <summary>
        /// True only for TTalkType.HostCall, using the same array test as IsEtnCall.
        /// </summary>
        public static bool IsHostCall(TTalkType EtnType)
        {
            bool fpIsOK = false;
            try
            {
                TTalkType[] fpCallTypes = { TTalkType.HostCall };
                foreach (TTalkType fpTType in fpCallTypes)
                {
                    if (EtnType == fpTType)
                    {
                        fpIsOK = true;
                        break;
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
            return fpIsOK;
        }


        /// <summary>
        /// 半角转全角
        /// 全角空格为12288，半角空格为32
        /// 其他字符半角(33-126)与全角(65281-65374)的对应关系是：均相差65248
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToSBC(string input)
        {
            //半角转全角：
            char[] c = input.ToCharArray();
            try
            {
                for (int i = 0; i < c.Length; i++)
                {
                    if (c[i] == 32)
                    {
                        c[i] = (char)12288;
                        continue;
                    }
                    // Characters of 127 and above, including existing full-width and Chinese
                    // characters, are kept, so converting a second time changes nothing more. For
                    // example, 'A' (65) becomes 65313.
                    if (c[i] < 127)
                        c[i] = (char)(c[i] + 65248);
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
            return new string(c);
        }

        /// <summary>
        /// Turns each hex digit into one byte, one nibble per byte and not packed, after removing
        /// '-' and left-padding with '0' to len; a len of 0 means 5. Trace: ("1-2A", 5) becomes
        /// "12A", then "0012A", then {0,0,1,2,10}. Longer text keeps only its first len digits. A
        /// non-hex character throws and is logged, and the bytes not yet filled stay 0.
        /// </summary>
        public static byte[] StrToBytes(string txt, int len)
        {
            if (len == 0)
            {
                len = 5;
            }

            byte[] fpBuff = new byte[len];

            try
            {
                txt = txt.Replace("-", "");
                while (txt.Length < len)
                {
                    txt = "0" + txt;
                }

                for (int i = 0; i < len; i++)
                {
                    fpBuff[i] = Convert.ToByte(txt[i].ToString(), 16);
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpBuff;
        }

        /// <summary>
        /// Keeps characters whose GB2312 code is below 128 or lies strictly between 41376 and
        /// 65279. Any other character is replaced with the full-width '？'. Characters that encode
        /// to no bytes are dropped.
        /// </summary>
        public static string ToGB2312(string txt)
        {
            string fpStr = string.Empty;
            try
            {
                foreach (char chr in txt)
                {
                    byte[] fpmutiStr = System.Text.Encoding.GetEncoding("gb2312").GetBytes(chr.ToString());
                    if (fpmutiStr.Length == 0)
                    {
                        continue;
                    }
                    int fpCode = (int)fpmutiStr[0];
                    if (fpmutiStr.Length == 2)
                    {
                        // A two-byte code combines as lead*256 + trail. For example, '中' encodes
                        // as D6 D0, giving 54992, which is inside the kept range.
                        fpCode = (int)fpmutiStr[0] * 256 + (int)fpmutiStr[1];
                    }
                    if ((fpCode > (int)41376 && fpCode < 65279) || fpCode < 128)
                    {
                        fpStr += chr;
                    }
                    else
                    {
                        fpStr += "？";
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
            return fpStr;
        }

        /// <summary>
        /// Returns a zero-filled buffer of exactly len*2 bytes holding the GB2312 text, cut off
        /// when the text is too long.
        /// </summary>
        public static byte[] GetNameBytes(string txt, int len)
        {
            byte[] GB2312Bytes = new byte[len * 2];

            try
            {
                byte[] fpBuff = System.Text.Encoding.GetEncoding("gb2312").GetBytes(GFun.ToGB2312(txt));
                if (fpBuff.Length <= GB2312Bytes.Length)
                {
                    fpBuff.CopyTo(GB2312Bytes, 0);
                }
                else if (GFun.IsDBCSLeadByte(fpBuff[GB2312Bytes.Length - 1]))
                {
                    // The byte at the cut edge is a DBCS lead byte according to IsDBCSLeadByte, so
                    // one byte fewer is copied. Trace with len 2: "A中中" is 41 D6 D0 D6 D0; index 3
                    // is D6, so only 41 D6 D0 is kept, followed by 00.
                    Buffer.BlockCopy(fpBuff, 0, GB2312Bytes, 0, GB2312Bytes.Length - 1);
                }
                else
                {
                    Buffer.BlockCopy(fpBuff, 0, GB2312Bytes, 0, GB2312Bytes.Length);
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return GB2312Bytes;

        }

        /// <summary>
        /// Centres txt in len default-encoding bytes. Half the shortfall becomes leading blanks,
        /// then AddRBlank pads to len characters. Example: "AB" with len 6 has a shortfall of 4,
        /// giving "  AB" and then "  AB  ". Text at or over len is returned unchanged.
        /// </summary>
        public static string GetNameBytesCenter(string txt, int len)
        {
            string backStr = string.Empty;

            try
            {
                int fpStrLen = Encoding.Default.GetByteCount(txt);
                if (fpStrLen < len)
                {
                    backStr = AddRBlank("", (len - fpStrLen) / 2);
                    backStr += txt;
                    backStr = AddRBlank(backStr, len);
                }
                else
                {
                    backStr = txt;
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return backStr;
        }


        /// <summary>
        /// Log format: the length as at least two decimal digits, then each byte as two hex digits
        /// and a space. For example, {0x0A, 0xFF} gives "  长度：02 数据 0A FF ". A null buff throws
        /// before the try.
        /// </summary>
        public static string GetStrByBytes(byte[] buff)
        {
            string backStr = "  长度：" + buff.Length.ToString("D2") + " 数据 ";
            try
            {
                foreach (byte bt in buff)
                {
                    backStr += bt.ToString("X2") + " ";
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return backStr;
        }

        /// <summary>
        /// Packs into RGB565: the top 5 bits of R go to bits 11-15, the top 6 of G to bits 5-10,
        /// and the top 5 of B to bits 0-4. Trace for (255,128,0): r = 0xF800, g = 0x400, b = 0,
        /// giving 0xFC00. Alpha is dropped.
        /// </summary>
        public static UInt16 Color32To16(Color Color32)
        {
            UInt16 fpColor = 0;
            try
            {
                UInt16 b = (UInt16)(Color32.B >> 3 & 0x1f);
                UInt16 g = (UInt16)(Color32.G << 3 & 0x7E0);
                UInt16 r = (UInt16)(Color32.R << 8 & 0xF800);

                fpColor = (UInt16)(r | g | b);
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpColor;
        }

        /// <summary>
        /// Reverse of Color32To16. Each field moves back to the top of its byte with the low bits
        /// zero, so 0xFC00 gives (248,128,0) and 0xFFFF gives (248,252,248) rather than pure white.
        /// </summary>
        public static Color Color16To32(UInt16 Color16)
        {
            Color fpColor = Color.Black;
            try
            {
                byte b = Convert.ToByte((Color16 & 0x1F) << 3);
                byte g = Convert.ToByte((Color16 & 0x7E0) >> 3);
                byte r = Convert.ToByte((Color16 & 0xF800) >> 8);

                fpColor = Color.FromArgb(r, g, b);
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpColor;
        }

        /// <summary>
        /// Writes "{A=255, R=10, G=20, B=30}". GetColor parses exactly this layout.
        /// </summary>
        public static String ColorString(Color objColor)
        {
            String fpRetText = "{";
            fpRetText += "A=" + objColor.A.ToString() + ", ";
            fpRetText += "R=" + objColor.R.ToString() + ", ";
            fpRetText += "G=" + objColor.G.ToString() + ", ";
            fpRetText += "B=" + objColor.B.ToString();
            fpRetText += "}";
            return fpRetText;
        }

        /// <summary>
        /// Parses text shaped like Point.ToString(), such as "{X=10,Y=20}". X runs from "X=" to the
        /// first comma, and Y from "Y=" to just before the last character, which is assumed to be
        /// the closing brace. There is no catch, so any other layout or a non-integer throws to the
        /// caller.
        /// </summary>
        public static Point GetPoint(String dataText)
        {
            string fpXHeader = "X=";
            string fpYHeader = "Y=";

            int Xstart = dataText.IndexOf("X=");
            int Xend = dataText.IndexOf(",");

            int Ystart = dataText.IndexOf("Y=");

            string strA = dataText.Substring(Xstart + fpXHeader.Length, Xend - Xstart - fpXHeader.Length);
            string strB = dataText.Substring(Ystart + fpYHeader.Length, dataText.Length - 1 - fpYHeader.Length - Ystart);
            return new Point(Convert.ToInt32(strA), Convert.ToInt32(strB));
        }

        /// <summary>
        /// Same scheme for Size.ToString() text such as "{Width=10, Height=20}". Height is found by
        /// its header, so the space after the comma is never part of a number.
        /// </summary>
        public static Size GetSize(String dataText)
        {
            string fpHeaderA = "Width=";
            string fpHeaderB = "Height=";

            int Widthstart = dataText.IndexOf(fpHeaderA);
            int Widthend = dataText.IndexOf(",");

            int Heightstart = dataText.IndexOf(fpHeaderB);

            string strA = dataText.Substring(Widthstart + fpHeaderA.Length, Widthend - Widthstart - fpHeaderA.Length);
            string strB = dataText.Substring(Heightstart + fpHeaderB.Length, dataText.Length - 1 - fpHeaderB.Length - Heightstart);
            return new Size(Convert.ToInt32(strA), Convert.ToInt32(strB));
        }

        /// <summary>
        /// Parses the ColorString layout. Each field runs from the end of its header to the
        /// following ", X" or "}", and the subtraction of 2 is the header length. Each part must
        /// fit in a byte (0-255), or Convert.ToByte throws to the caller.
        /// </summary>
        public static Color GetColor(String dataText)
        {
            string fpAHeader = "A=";
            string fpRHeader = "R=";
            string fpGHeader = "G=";
            string fpBHeader = "B=";

            string Astr = dataText.Substring(dataText.IndexOf(fpAHeader) + fpAHeader.Length, dataText.IndexOf(", R") - dataText.IndexOf(fpAHeader) - 2);
            string Rstr = dataText.Substring(dataText.IndexOf(fpRHeader) + fpRHeader.Length, dataText.IndexOf(", G") - dataText.IndexOf(fpRHeader) - 2);
            string Gstr = dataText.Substring(dataText.IndexOf(fpGHeader) + fpGHeader.Length, dataText.IndexOf(", B") - dataText.IndexOf(fpGHeader) - 2);
            string Bstr = dataText.Substring(dataText.IndexOf(fpBHeader) + fpBHeader.Length, dataText.IndexOf("}") - dataText.IndexOf(fpBHeader) - 2);
            return Color.FromArgb(Convert.ToByte(Astr), Convert.ToByte(Rstr), Convert.ToByte(Gstr), Convert.ToByte(Bstr));
        }

        /// <summary>
        /// Calls a public instance method by name on the first open form of exactly ObjType,
        /// passing Paras. Nothing happens when no such form or method exists. An overloaded name
        /// makes GetMethod throw AmbiguousMatchException, and exceptions from the called method
        /// arrive wrapped in TargetInvocationException; both are logged. The call runs on the
        /// caller's thread.
        /// </summary>
        public static void ReflectionFun(Type ObjType, String FunName, params object[] Paras)
        {
            try
            {
                Object fpForm = GetOpenForm(ObjType);
                if (fpForm != null)
                {
                    Type fpType = fpForm.GetType();
                    MethodInfo fpMInfo = fpType.GetMethod(FunName, BindingFlags.Instance | BindingFlags.Public);
                    if (fpMInfo != null)
                    {
                        fpMInfo.Invoke(fpForm, Paras);
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Same as the Type overload, but the form is found by short type name.
        /// </summary>
        public static void ReflectionFun(String FormName, String FunName, params object[] Paras)
        {
            try
            {
                Object fpForm = GetOpenForm(FormName);
                if (fpForm != null)
                {
                    Type fpType = fpForm.GetType();
                    MethodInfo fpMInfo = fpType.GetMethod(FunName, BindingFlags.Instance | BindingFlags.Public);
                    if (fpMInfo != null)
                    {
                        fpMInfo.Invoke(fpForm, Paras);
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Returns the method's return value. It returns null when frmMain is not open, the method
        /// is missing, the method returns void, or the call fails.
        /// </summary>
        public static Object ReflectionMain(String FunName, params object[] Paras)
        {
            try
            {
                Object fpForm = GetOpenForm("frmMain");
                if (fpForm != null)
                {
                    Type fpType = fpForm.GetType();
                    MethodInfo fpMInfo = fpType.GetMethod(FunName, BindingFlags.Instance | BindingFlags.Public);
                    if (fpMInfo != null)
                    {
                        return fpMInfo.Invoke(fpForm, Paras);
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return null;
        }

        /// <summary>
        /// Zero-argument variant. An empty array is passed, so only a parameterless method can be
        /// invoked without an exception.
        /// </summary>
        public static Object ReflectionMain(String FunName)
        {
            try
            {
                Object fpForm = GetOpenForm("frmMain");
                if (fpForm != null)
                {
                    Type fpType = fpForm.GetType();
                    MethodInfo fpMInfo = fpType.GetMethod(FunName, BindingFlags.Instance | BindingFlags.Public);
                    if (fpMInfo != null)
                    {
                        return fpMInfo.Invoke(fpForm, new object[] { });
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return null;
        }

        /// <summary>
        /// Two steps: read frmMain's public instance field FHost, then call the named public method
        /// on the object it holds. A null FHost makes GetType throw, and the error is logged.
        /// </summary>
        public static void ReflectionHost(String FunName, params object[] Paras)
        {
            try
            {
                Object fpForm = GetOpenForm("frmMain");
                if (fpForm != null)
                {
                    Type fpType = fpForm.GetType();
                    FieldInfo fpField = fpType.GetField("FHost", BindingFlags.Instance | BindingFlags.Public);

                    if (fpField != null)
                    {
                        Object fpInstance = fpField.GetValue(fpForm);
                        Type fpType2 = fpInstance.GetType();

                        MethodInfo fpMInfo = fpType2.GetMethod(FunName, BindingFlags.Instance | BindingFlags.Public);
                        if (fpMInfo != null)
                        {
                            fpMInfo.Invoke(fpInstance, Paras);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Accepts ASCII digits only. An empty string gives true; signs and full-width digits give
        /// false.
        /// </summary>
        public static bool OnlyNumber(String txt)
        {
            string fpStrBit = "0123456789";
            foreach (Char chr in txt)
            {
                if (!fpStrBit.Contains(chr.ToString()))
                {
                    return false;
                }
            }
            return true;
        }

        #region SerialBUD

        #region Win32_DLL_Define

        /// <summary>
        /// Both GetPort overloads use this value as the index among the registry entries that
        /// qualify.
        /// </summary>
        public enum PortType
        {
            Host = 0,
            LED = 1
        }

        /// <summary>
        /// Judged by pointer size, so it reports the bitness of this process and not of Windows. A
        /// 32-bit process on 64-bit Windows gets false.
        /// </summary>
        public static bool Is_64_System()
        {
            if (8 == IntPtr.Size)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Two bindings to the same entry point in DLLs of different bitness. The wrapper picks one
        /// by pointer size, so only the matching DLL is ever loaded.
        /// </summary>
        [DllImport(@"DLL\YHUSER.dll", EntryPoint = "USB_Demo_LED", CharSet = CharSet.Ansi)]
        private static extern bool USB_Demo_LED_x86(ref int portIndex);

        [DllImport(@"DLL_x64\YHUSER.dll", EntryPoint = "USB_Demo_LED", CharSet = CharSet.Ansi)]
        private static extern bool USB_Demo_LED_x64(ref int portIndex);

        //设置话柄LED灯状态
        public static bool USB_Demo_LED(ref int portIndex)
        {
            // portIndex is passed by reference, so the native function gets a pointer to the
            // caller's int.
            if (Is_64_System())
            {
                return USB_Demo_LED_x64(ref portIndex);
            }
            else
            {
                return USB_Demo_LED_x86(ref portIndex);
            }
        }

        [DllImport(@"DLL\YHUSER.dll", EntryPoint = "Port_Exist", CharSet = CharSet.Ansi)]
        private static extern bool PortExist_x86(int PortIndex);

        [DllImport(@"DLL_x64\YHUSER.dll", EntryPoint = "Port_Exist", CharSet = CharSet.Ansi)]
        private static extern bool PortExist_x64(int PortIndex);


        //检测指定的串口是否存在
        public static bool Port_Exist(int PortIndex)
        {
            // Same bitness switch as USB_Demo_LED, for the Port_Exist entry point.
            if (Is_64_System())
            {
                return PortExist_x64(PortIndex);
            }
            else
            {
                return PortExist_x86(PortIndex);
            }
        }

        #endregion

        #region ComPort

        /// <summary>
        /// Returns a new array with newBuff appended. A null sourBuff returns newBuff itself, not a
        /// copy. A null newBuff throws.
        /// </summary>
        public static byte[] MergeBuff(byte[] sourBuff, byte[] newBuff)
        {
            if (sourBuff == null)
            {
                return newBuff;
            }

            byte[] fpTotalBuff = new byte[sourBuff.Length + newBuff.Length];

            Buffer.BlockCopy(sourBuff, 0, fpTotalBuff, 0, sourBuff.Length);
            Buffer.BlockCopy(newBuff, 0, fpTotalBuff, sourBuff.Length, newBuff.Length);

            return fpTotalBuff;
        }

        /// <summary>
        /// Wraps the byte in a one-element array; with a null First_Buff that array is returned
        /// alone.
        /// </summary>
        public static byte[] MergeBuff(byte[] First_Buff, byte Second_Byte)
        {
            byte[] SecondBuff = { Second_Byte };
            if (First_Buff == null)
            {
                return SecondBuff;
            }

            return MergeBuff(First_Buff, SecondBuff);
        }

        /// <summary>
        /// Mirror of the overload above, with the single byte placed first.
        /// </summary>
        public static byte[] MergeBuff(byte First_Byte, byte[] Second_Buff)
        {
            byte[] FirstBuff = { First_Byte };
            if (Second_Buff == null)
            {
                return FirstBuff;
            }

            return MergeBuff(FirstBuff, Second_Buff);
        }

        /// <summary>
        /// Always a new two-byte array.
        /// </summary>
        public static byte[] MergeBuff(byte First_Byte, byte Second_Byte)
        {
            byte[] fpTotalBuff = new byte[2];
            fpTotalBuff[0] = First_Byte;
            fpTotalBuff[1] = Second_Byte;

            return fpTotalBuff;
        }

        /// <summary>
        /// Unlike the first GetPort, only VCP entries count, and entries whose data is blank or
        /// equals ExcludePort are skipped without advancing the index. Trace with COM3, COM5 and
        /// COM7 and ExcludePort "COM5": Host gives COM3 and LED gives COM7.
        /// </summary>
        public static bool GetPort(PortType portType, ref String Port, String ExcludePort)
        {
            Boolean isOK = false;
            try
            {
                using (RegistryKey RK1 = Registry.LocalMachine)
                using (RegistryKey RK2 = RK1.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM"))
                {
                    try
                    {
                        string[] sSubItem;
                        sSubItem = RK2.GetValueNames();
                        int j = 0;

                        foreach (string st in sSubItem)
                        {
                            if (st.Contains(@"\Device\VCP"))
                            {
                                String fpStr = RK2.GetValue(st).ToString();
                                // An empty ExcludePort excludes nothing. j advances only inside
                                // this test, so skipped entries take no ordinal.
                                if (fpStr.Trim() != String.Empty && (ExcludePort == String.Empty || (ExcludePort != String.Empty && fpStr != ExcludePort)))
                                {
                                    if (portType == (PortType)j)
                                    {
                                        isOK = true;
                                        Port = fpStr;
                                        break;
                                    }

                                    j++;
                                }
                            }
                        }
                    }
                    catch (Exception Err)
                    {
                        Err.ToString();
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return isOK;
        }

        #endregion

        #endregion

        /// <summary>
        /// Same radius at every corner; Rectangle converts implicitly to RectangleF.
        /// </summary>
        public static GraphicsPath RoundRect(Rectangle rect, int radius)
        {
            return RoundRect(rect, radius, radius, radius, radius);
        }

        #region 禁止窗体最小化需要的系统变量 及相关函数

        /// <summary>
        /// 通过调用系统API，实现禁止窗体最小化的功能
        /// </summary>
        /// <param name="hWnd">窗体句柄</param>
        public static void Prevent_Form_Minimized(IntPtr hWnd)
        {
            // Clears WS_EX_APPWINDOW and sets WS_EX_TOOLWINDOW in the extended style, which keeps
            // the window off the taskbar. It then makes the window topmost without moving or
            // resizing it.
            try
            {
                int GWL_EXSTYLE = -20;
                int WS_EX_APPWINDOW = 0x40000;
                int WS_EX_TOOLWINDOW = 0x0080;
                int HWND_TOPMOST = -1;
                uint SWP_NOMOVE = 0x0002;
                uint SWP_NOSIZE = 0x0001;

                // & binds tighter than |, so this reads as (style & ~APPWINDOW) | TOOLWINDOW.
                SetWindowLong(hWnd, GWL_EXSTYLE, GetWindowLong(hWnd, GWL_EXSTYLE) & (~WS_EX_APPWINDOW) | WS_EX_TOOLWINDOW);
                SetWindowPos(hWnd, (IntPtr)HWND_TOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE);
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// 设置窗体启动时显示的位置
        /// </summary>
        /// <param name="frm">窗体</param>
        public static void SetStartPostion(Form frm)
        {
            // Centres on the primary screen's full bounds, taskbar included, with integer division
            // rounding down. A 1920-wide screen and an 800-wide form give Left 560. Call this
            // after the form's size is final.
            try
            {
                Screen IntScreen = Screen.PrimaryScreen;
                frm.Top = IntScreen.Bounds.Top + (IntScreen.Bounds.Height - frm.Height) / 2;
                frm.Left = IntScreen.Bounds.Left + (IntScreen.Bounds.Width - frm.Width) / 2;
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        #endregion

        #region CopyData 系统变量

        /// <summary>
        /// Sends WM_COPYDATA synchronously and returns the receiver's result. Any error other than
        /// a missing DLL or entry point is logged, and 0 is returned.
        /// </summary>
        public static int SendCopyData(IntPtr hWnd, ref COPYDATASTRUCT lParam)
        {
            try
            {
                return SendMsg_CopyData(hWnd, (uint)TMsg.WM_COPYDATA, 0, ref lParam);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // Without user32, the struct's three fields are passed separately to
                // Stubs.User32CopyData.
                return Stubs.User32CopyData.SendCopyData(hWnd, lParam.dwData, lParam.cbData, lParam.lpData);
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return 0;
        }

        /// <summary>
        /// Serializes the RemoveFunObj with BinaryFormatter and returns it as Base64 text in
        /// ReturnText. Every object in FunParas must be serializable, or Serialize throws; the
        /// error is logged and false is returned.
        /// </summary>
        static bool StructToBytes(RemoveFunObj obj, ref string ReturnText)
        {
            bool isOK = false;

            try
            {
                using (MemoryStream memStream = new MemoryStream())
                {
                    BinaryFormatter binSerializer = new BinaryFormatter();
                    binSerializer.Serialize(memStream, obj);
                    ReturnText = Convert.ToBase64String(memStream.ToArray());

                    isOK = true;
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return isOK;
        }

        /// <summary>
        /// Reverse of StructToBytes: Base64 decode, then deserialize. The cast requires the root
        /// object to be a RemoveFunObj. On any failure obj keeps its previous value and false is
        /// returned.
        /// </summary>
        public static bool BytesToStuct(string myText, ref RemoveFunObj obj)
        {
            bool isOK = false;
            try
            {
                byte[] fpTxtBuff = Convert.FromBase64String(myText);

                using (MemoryStream memStream = new MemoryStream(fpTxtBuff))
                {
                    BinaryFormatter binFormatter = new BinaryFormatter();
                    // The binder is consulted during Deserialize to resolve each type named in the
                    // stream.
                    binFormatter.Binder = new RemoveFunObjBinder();

                    obj = (RemoveFunObj)binFormatter.Deserialize(memStream);
                }

                fpTxtBuff = null;
                isOK = true;
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return isOK;
        }

        /// <summary>
        /// Packs a method name and its arguments into a RemoveFunObj, serializes it to Base64 and
        /// sends it by WM_COPYDATA to the window titled WinName. Nothing is sent when no window has
        /// that title or serialization fails.
        /// </summary>
        public static void Send_CopyData(String WinName, String FunName, object[] FunParas)
        {
            try
            {
                IntPtr fpHandle = GFun.FindWindow(null, WinName);
                if (fpHandle != IntPtr.Zero)
                {
                    RemoveFunObj obj = default(RemoveFunObj);
                    obj.FunName = FunName;
                    obj.FunParas = FunParas;

                    String fpETxt = "";
                    if (StructToBytes(obj, ref fpETxt))
                    {
                        byte[] fpBuff = Encoding.Default.GetBytes(fpETxt);
                        COPYDATASTRUCT fpStu = default(COPYDATASTRUCT);
                        fpStu.dwData = 0;
                        fpStu.lpData = fpETxt;
                        // Base64 text is pure ASCII, so its byte count matches its character count
                        // in an ASCII-compatible default encoding. The +1 counts a terminating
                        // NUL.
                        fpStu.cbData = fpBuff.Length + 1;
                        GFun.SendCopyData(fpHandle, ref fpStu);
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Sends the call to the window titled "信息看板".
        /// </summary>
        public static void Send_To_InfoSys(String FunName, object[] FunParas)
        {
            GFun.Send_CopyData("信息看板", FunName, FunParas);
        }

        #endregion

        /// <summary>
        /// Draws a line from p1 to p2 that fades in from transparent over the first per percent of
        /// its length, is solid in the middle and fades out over the last per percent. Equal X
        /// means a vertical line; every other case takes the horizontal branch. The points are
        /// swapped when needed so drawing always runs toward the larger coordinate.
        /// </summary>
        public static void DrawLinearGradient(Graphics g, Point p1, Point p2, Color color, int per)
        {
            try
            {
                //画横线
                if (p1.X == p2.X)//垂直
                {
                    if (p2.Y < p1.Y)
                    {
                        Point fpPT = p2;
                        p2 = p1;
                        p1 = fpPT;
                    }

                    // Integer arithmetic truncates. From y 0 to 199 at per 10, fpRnn is 19: fade
                    // from 0 to 19, solid from 19 to 180, fade from 180 to 199.
                    int fpRnn = (p2.Y - p1.Y) * per / 100;
                    Point fpPS = p1;
                    Point fpPE = new Point(p1.X, p1.Y + fpRnn);

                    using (LinearGradientBrush fpBrush = new LinearGradientBrush(fpPS, fpPE, Color.Transparent, color))
                    using (Pen fpPen = new Pen(fpBrush))
                    {
                        g.DrawLine(fpPen, fpPS, fpPE);
                    }

                    //中间线
                    fpPS = fpPE;
                    fpPE = new Point(p1.X, p2.Y - fpRnn);

                    using (Pen fpPen = new Pen(color))
                    {
                        g.DrawLine(fpPen, fpPS, fpPE);
                    }

                    fpPS = fpPE;
                    fpPE = p2;

                    using (LinearGradientBrush fpBrush = new LinearGradientBrush(fpPS, fpPE, color, Color.Transparent))
                    using (Pen fpPen = new Pen(fpBrush))
                    {
                        g.DrawLine(fpPen, fpPS, fpPE);
                    }
                }
                else
                {
                    if (p2.X < p1.X)
                    {
                        Point fpPT = p2;
                        p2 = p1;
                        p1 = fpPT;
                    }

                    int fpRnn = (p2.X - p1.X) * per / 100;
                    Point fpPS = p1;
                    Point fpPE = new Point(p1.X + fpRnn, p1.Y);

                    using (LinearGradientBrush fpBrush = new LinearGradientBrush(fpPS, fpPE, Color.Transparent, color))
                    using (Pen fpPen = new Pen(fpBrush))
                    {
                        g.DrawLine(fpPen, fpPS, fpPE);
                    }

                    //中间线
                    fpPS = fpPE;
                    fpPE = new Point(p2.X - fpRnn, p1.Y);

                    using (Pen fpPen = new Pen(color))
                    {
                        g.DrawLine(fpPen, fpPS, fpPE);
                    }

                    fpPS = fpPE;
                    fpPE = p2;

                    using (LinearGradientBrush fpBrush = new LinearGradientBrush(fpPS, fpPE, color, Color.Transparent))
                    using (Pen fpPen = new Pen(fpBrush))
                    {
                        g.DrawLine(fpPen, fpPS, fpPE);
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Level 0 gives 特, 1 gives 一 and 2 gives 二. Any other value, including 3 and above, gives
        /// 三.
        /// </summary>
        public static string GetNurseChsStr(byte fpLevel)
        {
            switch (fpLevel)
            {
                case 0:
                    return "特";
                case 1:
                    return "一";
                case 2:
                    return "二";
                default:
                    return "三";
            }
        }

        /// <summary>
        /// Unlike the directory helpers above, a failure to create the folder is not caught and
        /// reaches the caller.
        /// </summary>
        public static String Get_Media_Image_Path
        {
            get
            {
                string fpStr = GFun.AppStartPath() + "\\Images\\多媒体\\";
                if (!Directory.Exists(fpStr))
                {
                    Directory.CreateDirectory(fpStr);
                }

                return fpStr;
            }
        }

        #region Backup && Resume

        /// <summary>
        /// Recursively copies files, overwriting existing ones, and subfolders into tgtDir. Files
        /// whose full path contains "AutoUpdate" are skipped. A failure clears Istrue and ends this
        /// level only, so sibling folders at the caller's level still copy. Nothing here sets
        /// Istrue to true, so the caller must start it as true.
        /// </summary>
        private static void CopyDirectory(string srcDir, string tgtDir, ref bool Istrue)//复制文件夹里的文件到另一个文件夹
        {
            try
            {
                DirectoryInfo source = new DirectoryInfo(srcDir);
                DirectoryInfo target = new DirectoryInfo(tgtDir);

                // A target whose path begins with the source path (case-insensitive) throws at
                // once. This stops a copy into the source itself or into one of its subfolders,
                // which would otherwise recurse into its own output.
                if (target.FullName.StartsWith(source.FullName, StringComparison.CurrentCultureIgnoreCase))
                {
                    throw new Exception("源目录和目标目录相同");
                }

                if (!source.Exists)
                {
                    return;
                }

                if (!target.Exists)
                {
                    target.Create();
                }

                FileInfo[] files = source.GetFiles();

                for (int i = 0; i < files.Length; i++)
                {
                    string fpSrcFile = files[i].FullName;
                    string fpTgtFile = target.FullName + @"\" + files[i].Name;
                    if (!fpSrcFile.Contains("AutoUpdate"))
                    {
                        File.Copy(fpSrcFile, fpTgtFile, true);
                    }
                }
                DirectoryInfo[] dir = source.GetDirectories();

                for (int j = 0; j < dir.Length; j++)
                {
                    // Each subfolder keeps its name under the target and goes through the same
                    // checks.
                    CopyDirectory(dir[j].FullName, target.FullName + @"\" + dir[j].Name, ref Istrue);
                }
            }
            catch (Exception Err)
            {
                Istrue = false;
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// tgtFile is a directory: the file keeps its own name inside it and overwrites any
        /// existing copy. A failure clears IsTrue and is logged.
        /// </summary>
        public static void CopyFiles(string srcFile, string tgtFile, ref bool IsTrue)//复制文件
        {
            try
            {
                string fpSrcFile = srcFile;
                string fpTgtFile = Path.Combine(tgtFile, Path.GetFileName(srcFile));
                File.Copy(fpSrcFile, fpTgtFile, true);
            }
            catch (Exception Err)
            {
                IsTrue = false;
                Excp.WriterExcp(Err);
            }
        }

        /// <summary>
        /// Creates a subfolder under path named by the local time in the form yyyy-MM-dd HH.mm.ss,
        /// using dots because ':' is not allowed in Windows file names. It copies every top-level
        /// folder of the startup directory into it, then the top-level files. Returns the new
        /// folder's path, or an empty string on an early failure. IsTrue tells whether every copy
        /// worked.
        /// </summary>
        public static String Backup(String path, ref bool IsTrue)
        {
            string fpRetStr = string.Empty;

            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                string srcPath = Application.StartupPath;

                string tgtPath = path + @"\" + DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");

                if (!Directory.Exists(tgtPath))
                {
                    Directory.CreateDirectory(tgtPath);
                }

                string[] allPath = Backup_List;
                foreach (String fpStr in allPath)
                {
                    // Folders whose path contains 日志 or 通话录音 are left out. When path lies inside
                    // the startup folder, the top-level folder containing it hits CopyDirectory's
                    // guard, is not copied, and clears IsTrue.
                    if (!fpStr.Contains("日志") && !fpStr.Contains("通话录音"))
                    {
                        CopyDirectory(fpStr, Path.Combine(tgtPath, Path.GetFileName(fpStr)), ref IsTrue);
                    }
                }

                allPath = Directory.GetFiles(srcPath);
                foreach (String fpStr in allPath)
                {
                    CopyFiles(fpStr, tgtPath, ref IsTrue);
                }

                fpRetStr = tgtPath;
            }
            catch (Exception Err)
            {
                IsTrue = false;
                Excp.WriterExcp(Err);
            }

            return fpRetStr;
        }

        /// <summary>
        /// Copies a backup folder's subfolders and files back over the startup directory,
        /// overwriting existing files. A path that does not exist does nothing. The returned string
        /// stays empty, so success shows only through IsTrue.
        /// </summary>
        public static String Resume(String path, ref bool IsTrue)
        {
            string fpRetStr = string.Empty;

            try
            {
                if (Directory.Exists(path))
                {
                    string tgtPath = Application.StartupPath;

                    string[] allPath = Directory.GetDirectories(path);
                    foreach (String fpStr in allPath)
                    {
                        CopyDirectory(fpStr, Path.Combine(tgtPath, Path.GetFileName(fpStr)), ref IsTrue);
                    }

                    allPath = Directory.GetFiles(path);
                    foreach (String fpStr in allPath)
                    {
                        CopyFiles(fpStr, tgtPath, ref IsTrue);
                    }
                }
            }
            catch (Exception Err)
            {
                Excp.WriterExcp(Err);
            }

            return fpRetStr;
        }

        /// <summary>
        /// Read from disk again on every access, so folders created since the last call are
        /// included.
        /// </summary>
        private static String[] Backup_List
        {
            get
            {
                return Directory.GetDirectories(Application.StartupPath);
            }
        }

        #endregion

        /// <summary>  
        /// 处理运行实例  
        /// </summary>  
        public static void HandleRunningInstance(Process instance)
        {
            // Shows the other process's main window asynchronously, then brings it to the front.
            // MainWindowHandle is zero when that process has no visible main window, and then
            // neither call has a window to act on.
            GFun.ShowWindowAsync(instance.MainWindowHandle, GFun.SW_SHOW);
            GFun.SetForegroundWindow(instance.MainWindowHandle);
        }
    }

}

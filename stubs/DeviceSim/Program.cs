// Stand-in for the devices on the serial lines: the nurse-station host device (主控机) and an LED text
// board, each on a TCP port of 127.0.0.1 that the serial stand-in (stubs/CDevice/SerialPort.cs) maps a
// port name to through ZENDAVO_SERIAL. Prints what the PC sends; typed lines make the host send frames.
//   mono DeviceSim.exe [--host 7003] [--led 7004]
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceSim
{
    internal static class Program
    {
        private static readonly object FOut = new object();
        private static readonly byte[] EOF_BYTES = { 0xCD, 0xCE };
        // The LED board and the watches show GB2312 text.
        private static readonly Encoding GB2312 = Encoding.GetEncoding(936);

        private static int Main(string[] args)
        {
            int hostPort = 7003, ledPort = 7004;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--host") hostPort = int.Parse(args[i + 1]);
                else if (args[i] == "--led") ledPort = int.Parse(args[i + 1]);
                else { Console.Error.WriteLine("用法: DeviceSim.exe [--host 端口] [--led 端口]"); return 1; }
            }
            HostDevice host = new HostDevice(hostPort);
            host.Start();
            if (ledPort > 0)
            {
                new LedBoard(ledPort).Start();
            }
            Print("主控机 127.0.0.1:" + hostPort + (ledPort > 0 ? ", 点阵屏 127.0.0.1:" + ledPort : "") + "。输入 help 查看命令。");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "quit" || line == "exit") return 0;
                if (line.Length > 0) host.Command(line);
            }
            // Standard input closed (run in the background): keep serving.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        internal static void Print(string text)
        {
            lock (FOut)
            {
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
            }
        }

        internal static string Hex(IList<byte> buff, int start, int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = start; i < start + count; i++)
            {
                sb.Append(buff[i].ToString("X2")).Append(i + 1 < start + count ? " " : "");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Listens on a port; each connection (the PC opening its serial port) is served on its own
        /// thread, and the latest one is the line the device sends on.
        /// </summary>
        internal abstract class Device
        {
            private readonly int FPort;
            private readonly string FName;
            protected NetworkStream FLine;

            protected Device(string name, int port)
            {
                FName = name;
                FPort = port;
            }

            public void Start()
            {
                TcpListener listener = new TcpListener(IPAddress.Loopback, FPort);
                listener.Start();
                Thread t = new Thread(() =>
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        client.NoDelay = true;
                        Thread r = new Thread(() => Serve(client));
                        r.IsBackground = true;
                        r.Start();
                    }
                });
                t.IsBackground = true;
                t.Start();
            }

            private void Serve(TcpClient client)
            {
                NetworkStream stream = client.GetStream();
                FLine = stream;
                Print(FName + ": PC 打开了串口");
                List<byte> recv = new List<byte>();
                byte[] buff = new byte[4096];
                try
                {
                    int len;
                    while ((len = stream.Read(buff, 0, buff.Length)) > 0)
                    {
                        for (int i = 0; i < len; i++) recv.Add(buff[i]);
                        Received(recv, stream);
                    }
                }
                catch (Exception)
                {
                }
                Print(FName + ": PC 关闭了串口");
                client.Close();
            }

            /// <summary>Takes the complete commands from the front of recv.</summary>
            protected abstract void Received(List<byte> recv, NetworkStream stream);

            protected void Send(NetworkStream stream, byte[] frame)
            {
                if (stream == null)
                {
                    Print(FName + ": PC 尚未打开串口，未发送 " + Hex(frame, 0, frame.Length));
                    return;
                }
                try
                {
                    stream.Write(frame, 0, frame.Length);
                    Print(FName + " → PC: " + Hex(frame, 0, frame.Length));
                }
                catch (Exception ex)
                {
                    Print(FName + ": 发送失败 " + ex.Message);
                }
            }
        }

        /// <summary>
        /// The host device: the PC sends bare command bytes; the host answers payload + CD CE.
        /// </summary>
        internal class HostDevice : Device
        {
            // Command byte → (length, name).
            private static readonly Dictionary<byte, KeyValuePair<int, string>> Commands = new Dictionary<byte, KeyValuePair<int, string>>();

            static HostDevice()
            {
                Add(1, "复位主机", 0x01); Add(1, "复位分机", 0x02); Add(1, "开始教学广播", 0x03); Add(1, "停止教学广播", 0x04);
                Add(1, "开始紧急广播", 0x05); Add(1, "停止紧急广播", 0x06); Add(1, "询问通信代码", 0x07); Add(1, "呼叫应答", 0x08);
                Add(1, "询问介质号", 0x09); Add(1, "读取版本", 0x0A); Add(1, "清除所有广播", 0x0B); Add(1, "读取BUS电压", 0x0D);
                Add(1, "读取BUS电流", 0x0E); Add(1, "打开功放", 0x11); Add(1, "关闭功放", 0x12); Add(1, "打开麦克", 0x17);
                Add(1, "关闭麦克", 0x18); Add(1, "断电", 0x1A); Add(1, "显示站点后", 0x1B); Add(1, "卫生间呼叫关闭后", 0x1C);
                Add(1, "PC应答", 0xAA);
                Add(2, "与分机通话", 0x20); Add(2, "清除分机", 0x21); Add(2, "转到通话线", 0x22); Add(2, "转到广播线", 0x23);
                Add(2, "门灯0", 0x24); Add(2, "门灯1", 0x25); Add(2, "门灯2", 0x26); Add(2, "清除门灯", 0x27);
                Add(2, "清除分机但保持灯亮", 0x29); Add(2, "更改分机号", 0x2A); Add(2, "主机呼叫分机", 0x2C); Add(2, "通话中更改分机号", 0x2D);
                Add(3, "显示呼叫站点", 0x40); Add(3, "设置音量", 0x41); Add(3, "数码管小圆点", 0x45);
                Add(4, "数码管", 0x60); Add(4, "显示呼叫站点", 0x61); Add(4, "抗干扰", 0x66); Add(4, "U卡灯", 0x68);
            }

            private static void Add(int len, string name, byte code)
            {
                Commands[code] = new KeyValuePair<int, string>(len, name);
            }

            // The device's own readings, sent for 0A / 0E / 0D: version 1.05, raw current and voltage.
            private readonly byte[] FVersion = { 0x01, 0x05 };
            private readonly int FCurrent = 100;
            private readonly int FVoltage = 720;

            public HostDevice(int port) : base("主控机", port)
            {
            }

            protected override void Received(List<byte> recv, NetworkStream stream)
            {
                while (recv.Count > 0)
                {
                    KeyValuePair<int, string> cmd;
                    if (!Commands.TryGetValue(recv[0], out cmd))
                    {
                        Print("PC → 主控机: " + Hex(recv, 0, recv.Count) + "  (未知命令)");
                        recv.Clear();
                        return;
                    }
                    if (recv.Count < cmd.Key)
                    {
                        return;
                    }
                    string text = "PC → 主控机: " + Hex(recv, 0, cmd.Key) + "  " + cmd.Value;
                    if (cmd.Key == 2)
                    {
                        text += " " + recv[1];
                    }
                    Print(text);
                    byte code = recv[0];
                    recv.RemoveRange(0, cmd.Key);
                    switch (code)
                    {
                        case 0x07:
                            Send(stream, Frame(0xAA));
                            break;
                        case 0x0A:
                            Send(stream, Frame(0x42, FVersion[0], FVersion[1]));
                            break;
                        case 0x0E:
                            Send(stream, Frame(0x43, (byte)(FCurrent / 256), (byte)(FCurrent % 256)));
                            break;
                        case 0x0D:
                            Send(stream, Frame(0x44, (byte)(FVoltage / 256), (byte)(FVoltage % 256)));
                            break;
                    }
                }
            }

            private static byte[] Frame(params byte[] payload)
            {
                byte[] frame = new byte[payload.Length + 2];
                payload.CopyTo(frame, 0);
                EOF_BYTES.CopyTo(frame, payload.Length);
                return frame;
            }

            /// <summary>A typed line: a key or a call on the ward, sent to the PC as a host frame.</summary>
            public void Command(string line)
            {
                string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    byte code;
                    switch (words[0].ToLower())
                    {
                        case "call": code = 0x24; break;
                        case "cancel": code = 0x25; break;
                        case "setcode": code = 0x26; break;
                        case "room": code = 0x20; break;
                        case "roomcancel": code = 0x21; break;
                        case "sample": code = 0x29; break;
                        case "test": code = 0x2E; break;
                        case "pickup":
                            Send(FLine, Frame(0x04));
                            return;
                        case "raw":
                            List<byte> raw = new List<byte>();
                            for (int i = 1; i < words.Length; i++) raw.Add(Convert.ToByte(words[i], 16));
                            Send(FLine, Frame(raw.ToArray()));
                            return;
                        default:
                            Help();
                            return;
                    }
                    Send(FLine, Frame(code, byte.Parse(words[1])));
                }
                catch (Exception)
                {
                    Help();
                }
            }

            private static void Help()
            {
                Print("命令 (分机号为十进制): call 12 床位呼叫(24) | cancel 12 床位取消(25) | room 3 卫生间呼叫(20) | "
                    + "roomcancel 3 卫生间取消(21) | setcode 12 分机设号(26) | sample 12 一键采血(29) | test 1 分机检测步骤(2E) | "
                    + "pickup 摘机(04) | raw 24 0C 任意帧(十六进制, 自动加 CD CE) | quit");
            }
        }

        /// <summary>
        /// The LED text board: frames 55 … AA (length at bytes 1-2, checksum before the AA) and the
        /// wireless-watch frames 55 AA 01 B1 …; prints what each shows and answers 55 … 5A.
        /// </summary>
        internal class LedBoard : Device
        {
            public LedBoard(int port) : base("点阵屏", port)
            {
            }

            protected override void Received(List<byte> recv, NetworkStream stream)
            {
                while (recv.Count > 0)
                {
                    if (recv[0] != 0x55)
                    {
                        int skip = recv.IndexOf(0x55);
                        if (skip < 0) skip = recv.Count;
                        Print("PC → 点阵屏: " + Hex(recv, 0, skip) + "  (非点阵屏数据)");
                        recv.RemoveRange(0, skip);
                        continue;
                    }
                    if (recv.Count < 4)
                    {
                        return;
                    }
                    bool watch = recv[1] == 0xAA && recv[2] == 0x01 && recv[3] == 0xB1;
                    int len = watch ? 56 : 3 + recv[1] + recv[2] * 256 + 1;
                    if (recv.Count < len)
                    {
                        return;
                    }
                    byte[] frame = recv.GetRange(0, len).ToArray();
                    recv.RemoveRange(0, len);
                    bool ok = watch ? WatchFrame(frame) : BoardFrame(frame);
                    // The board answers once the frame has come over the 9600 baud line and been taken in.
                    Thread.Sleep(len * 10 * 1000 / 9600 + 20);
                    Send(stream, new byte[] { 0x55, frame[3], frame[4], 0x00, 0x00, (byte)(ok ? 0x5A : 0xA5) });
                }
            }

            private static bool WatchFrame(byte[] frame)
            {
                int sum = 0;
                for (int i = 2; i < frame.Length - 1; i++) sum += frame[i];
                bool ok = frame[frame.Length - 1] == 255 - (sum & 0xFF);
                int n = Array.IndexOf(frame, (byte)0xFF, 7, 48);
                string text = GB2312.GetString(frame, 7, (n < 0 ? 55 : n) - 7);
                Print("PC → 手表 " + frame[6] + ": \"" + text + "\"" + (ok ? "" : "  校验错误"));
                return ok;
            }

            private static bool BoardFrame(byte[] frame)
            {
                int n = frame.Length;
                bool ok = frame[n - 1] == 0xAA && CheckNum(frame, n - 3) == frame[n - 3] + frame[n - 2] * 256;
                string check = ok ? "" : "  校验/帧尾错误";
                int addr = frame[3] + frame[4] * 256;
                switch (frame[5])
                {
                    case 0x10:
                        int w = frame[10], h = frame[11];
                        // Page 1: each row is 5C 52 + text; each further page: 8 header bytes + the rows.
                        StringBuilder sb = new StringBuilder("[");
                        int p = 14;
                        for (int row = 0; row < h && p + 2 + w <= n - 3; row++, p += 2 + w)
                        {
                            sb.Append((row > 0 ? "|" : "") + GB2312.GetString(frame, p + 2, w));
                        }
                        sb.Append("]");
                        for (; p + 8 + w * h <= n - 3; p += 8 + w * h)
                        {
                            sb.Append(" [");
                            for (int row = 0; row < h; row++)
                            {
                                sb.Append((row > 0 ? "|" : "") + GB2312.GetString(frame, p + 8 + row * w, w));
                            }
                            sb.Append("]");
                        }
                        Print("PC → 点阵屏 " + addr + ": 显示 " + sb + "  (模式 " + frame[6] + ", 速度 " + frame[7]
                            + ", 停留 " + frame[8].ToString("X2") + ", 追加 " + frame[9].ToString("X2") + ", " + w + "字节×" + h + "行)" + check);
                        break;
                    case 0x01:
                        Print("PC → 点阵屏 " + addr + ": 校时 20" + frame[6].ToString("X2") + "-" + frame[7].ToString("X2") + "-" + frame[8].ToString("X2")
                            + " 星期" + frame[9] + " " + frame[10].ToString("X2") + ":" + frame[11].ToString("X2") + ":" + frame[12].ToString("X2") + check);
                        break;
                    default:
                        if (n == 11 && frame[1] == 0x07)
                        {
                            Print("PC → 点阵屏: 设置终端编号 " + frame[6] + check);
                        }
                        else
                        {
                            Print("PC → 点阵屏: " + Hex(frame, 0, n) + check);
                        }
                        break;
                }
                return ok;
            }

            /// <summary>Sum of the big-endian 16-bit words of the first count bytes, carry folded back.</summary>
            private static int CheckNum(byte[] buff, int count)
            {
                long sum = 0;
                for (int i = 0; i < count; i += 2)
                {
                    sum += (buff[i] << 8) | (i + 1 < count ? buff[i + 1] : 0);
                }
                sum = (sum & 0xFFFF) + ((sum >> 16) & 0xFFFF);
                if (sum > 0xFFFF) sum = (sum & 0xFFFF) + 1;
                return (int)sum;
            }
        }
    }
}

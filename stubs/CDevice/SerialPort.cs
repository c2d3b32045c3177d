// Stand-in for the serial port (System.IO.Ports.SerialPort) as the device classes in namespaces
// CDevice.Host and CDevice.LED use it. Mono's SerialPort never raises DataReceived, throws on
// ReceivedBytesThreshold and cannot open a pty, so this class, found first from inside CDevice.*,
// carries the serial line over TCP on 127.0.0.1 instead. Each port name maps to a TCP port through
// the environment variable ZENDAVO_SERIAL, e.g. "COM3=7003;/dev/ttyS0=7004" (stubs/DeviceSim plays the
// devices). Received bytes are buffered and DataReceived is raised from a reader thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CDevice
{
    public class SerialPort : IDisposable
    {
        private const string MAP_VARIABLE = "ZENDAVO_SERIAL";

        private readonly object FLock = new object();
        private readonly List<byte> FRecvBuff = new List<byte>();
        private TcpClient FClient;
        private NetworkStream FStream;
        private Thread FReader;
        private bool FOpen;

        public event SerialDataReceivedEventHandler DataReceived;

        /// <summary>
        /// The baud rate, parity, data bits and stop bits are ignored here;
        /// System.IO.Ports.SerialPort stores them and applies them to the line when the port opens.
        /// </summary>
        public SerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            PortName = portName;
            Encoding = Encoding.ASCII;
            ReadBufferSize = 4096;
            WriteBufferSize = 2048;
            ReceivedBytesThreshold = 1;
        }

        public string PortName { get; set; }
        public int ReadBufferSize { get; set; }
        public int WriteBufferSize { get; set; }
        /// <summary>
        /// Any value is accepted here, while System.IO.Ports.SerialPort rejects zero or less with
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int ReceivedBytesThreshold { get; set; }
        /// <summary>
        /// Handshake and DtrEnable are only stored here and change nothing on the line, unlike
        /// System.IO.Ports.SerialPort, which applies them to the device.
        /// </summary>
        public Handshake Handshake { get; set; }
        public bool DtrEnable { get; set; }
        public Encoding Encoding { get; set; }

        /// <summary>
        /// The port names mapped in ZENDAVO_SERIAL, in the order written there.
        /// </summary>
        public static string[] GetPortNames()
        {
            return new List<string>(GetPortMap().Keys).ToArray();
        }

        private static Dictionary<string, int> GetPortMap()
        {
            Dictionary<string, int> map = new Dictionary<string, int>();
            string text = Environment.GetEnvironmentVariable(MAP_VARIABLE) ?? string.Empty;
            foreach (string item in text.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = item.Split('=');
                int port;
                if (pair.Length == 2 && int.TryParse(pair[1].Trim(), out port))
                {
                    map[pair[0].Trim()] = port;
                }
            }
            return map;
        }

        public bool IsOpen
        {
            get
            {
                lock (FLock)
                {
                    return FOpen;
                }
            }
        }

        public Stream BaseStream
        {
            get
            {
                lock (FLock)
                {
                    if (!FOpen)
                    {
                        throw new InvalidOperationException("The port is closed.");
                    }
                    return FStream;
                }
            }
        }

        public int BytesToRead
        {
            get
            {
                lock (FLock)
                {
                    return FRecvBuff.Count;
                }
            }
        }

        public void Open()
        {
            lock (FLock)
            {
                if (FOpen)
                {
                    throw new InvalidOperationException("The port is already open.");
                }
                int port;
                if (PortName == null || !GetPortMap().TryGetValue(PortName, out port))
                {
                    throw new IOException("The port '" + PortName + "' does not exist.");
                }
                TcpClient client = new TcpClient();
                try
                {
                    client.NoDelay = true;
                    client.Connect("127.0.0.1", port);
                }
                catch (SocketException ex)
                {
                    client.Close();
                    throw new IOException("The port '" + PortName + "' cannot be opened: " + ex.Message, ex);
                }
                FClient = client;
                FStream = client.GetStream();
                FRecvBuff.Clear();
                FOpen = true;
                FReader = new Thread(ReadLoop);
                FReader.IsBackground = true;
                FReader.Name = "SerialPort " + PortName;
                FReader.Start(FStream);
            }
        }

        private void ReadLoop(object state)
        {
            NetworkStream stream = (NetworkStream)state;
            byte[] buff = new byte[4096];
            while (true)
            {
                int len;
                try
                {
                    len = stream.Read(buff, 0, buff.Length);
                }
                catch (Exception)
                {
                    len = 0;
                }
                if (len <= 0)
                {
                    // The device went away (like a serial adapter pulled out): the port closes.
                    CloseStream(stream);
                    return;
                }
                bool raise;
                lock (FLock)
                {
                    for (int i = 0; i < len; i++)
                    {
                        FRecvBuff.Add(buff[i]);
                    }
                    raise = FRecvBuff.Count >= ReceivedBytesThreshold;
                    Monitor.PulseAll(FLock);
                }
                SerialDataReceivedEventHandler handler = DataReceived;
                if (handler != null && raise)
                {
                    // The event arguments are null here; System.IO.Ports.SerialPort passes a
                    // SerialDataReceivedEventArgs whose EventType is Chars or Eof.
                    handler(this, null);
                }
            }
        }

        /// <summary>
        /// Reads the buffered bytes; waits for at least one byte while the port is open.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            lock (FLock)
            {
                // Bytes still buffered after the port closed are returned here, while
                // System.IO.Ports.SerialPort throws InvalidOperationException whenever the port is
                // not open. The library also checks the buffer, offset and count arguments, which
                // are not checked here.
                if (!FOpen && FRecvBuff.Count == 0)
                {
                    throw new InvalidOperationException("The port is closed.");
                }
                while (count > 0 && FRecvBuff.Count == 0 && FOpen)
                {
                    Monitor.Wait(FLock);
                }
                int len = Math.Min(count, FRecvBuff.Count);
                FRecvBuff.CopyTo(0, buffer, offset, len);
                FRecvBuff.RemoveRange(0, len);
                return len;
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            NetworkStream stream;
            lock (FLock)
            {
                if (!FOpen)
                {
                    throw new InvalidOperationException("The port is closed.");
                }
                stream = FStream;
            }
            stream.Write(buffer, offset, count);
            stream.Flush();
        }

        public void Close()
        {
            NetworkStream stream;
            lock (FLock)
            {
                stream = FStream;
            }
            if (stream != null)
            {
                CloseStream(stream);
            }
        }

        private void CloseStream(NetworkStream stream)
        {
            lock (FLock)
            {
                if (FStream != stream)
                {
                    return;
                }
                FOpen = false;
                FStream = null;
                try
                {
                    stream.Close();
                    FClient.Close();
                }
                catch (Exception)
                {
                }
                FClient = null;
                Monitor.PulseAll(FLock);
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}

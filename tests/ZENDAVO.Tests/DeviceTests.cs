using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CDevice.Host;
using CDevice.LED;
using ZENDAVO.DrameTia;
using Xunit;

// The device classes against a TCP listener that plays the device; the serial stand-in maps the port
// name to it through ZENDAVO_SERIAL.
public class DeviceTests
{
    public DeviceTests() { ProgramDir.Use(); }

    private static TcpListener Listen(string portName)
    {
        TcpListener dev = new TcpListener(IPAddress.Loopback, 0);
        dev.Start();
        Environment.SetEnvironmentVariable("ZENDAVO_SERIAL", portName + "=" + ((IPEndPoint)dev.LocalEndpoint).Port);
        return dev;
    }

    private static NetworkStream Accept(TcpListener dev)
    {
        var accept = dev.AcceptTcpClientAsync();
        Assert.True(accept.Wait(15000), "the port was not opened");
        NetworkStream s = accept.Result.GetStream();
        s.ReadTimeout = 15000;
        return s;
    }

    private static int Find(List<byte> seen, byte[] want, int from = 0)
    {
        for (int i = from; i + want.Length <= seen.Count; i++)
        {
            int j = 0;
            while (j < want.Length && seen[i + j] == want[j]) j++;
            if (j == want.Length) return i;
        }
        return -1;
    }

    // Reads what the PC sends until `want` has come (and `count` bytes in all); returns where it starts.
    private static int ReadUntil(NetworkStream s, List<byte> seen, byte[] want, int count = 0)
    {
        byte[] buff = new byte[1024];
        int at;
        while ((at = Find(seen, want)) < 0 || seen.Count < count)
        {
            int len = s.Read(buff, 0, buff.Length);
            Assert.True(len > 0, "the port was closed");
            seen.AddRange(new ArraySegment<byte>(buff, 0, len));
        }
        return at;
    }

    [Fact]
    public void HostLinksSplitsFramesAndSendsCommands()
    {
        TcpListener dev = Listen("COM3");
        List<byte[]> frames = new List<byte[]>();
        List<TPortState> states = new List<TPortState>();
        CHostComm host = new CHostComm(new object());
        host.OnStatusChange += (s, st) => { lock (states) states.Add(st); };
        host.OnDataReceived += b =>
        {
            lock (frames) frames.Add(b);
            if (b.Length == 1 && b[0] == 0xAA) host.isPortLink = true; // as frmMain's decoder does
        };
        try
        {
            NetworkStream s = Accept(dev);
            List<byte> seen = new List<byte>();
            ReadUntil(s, seen, new byte[] { 0x07 });              // after the clock frame when a minute begins
            s.Write(new byte[] { 0xAA, 0xCD, 0xCE, 0x24, 0x0C }, 0, 5);
            Thread.Sleep(200);
            s.Write(new byte[] { 0xCD, 0xCE }, 0, 2);
            host.ClearEtn(12);
            ReadUntil(s, seen, new byte[] { 0x21, 0x0C });
            // Turning the nixie clock off in the settings blanks the display.
            GSysPara.TSysParaData info = GSysPara.SysPara;
            info.PcData.IsMusicNixietube = true;
            host.SaveParaInfo(info);
            info.PcData.IsMusicNixietube = false;
            host.SaveParaInfo(info);
            ReadUntil(s, seen, new byte[] { 0x60, 0x01, 0xAA, 0xAA });
            // Linked: the host is reset and gets its volumes, and the state turns to connected.
            ReadUntil(s, seen, new byte[] { 0x41, 0x01 });
            ReadUntil(s, seen, new byte[] { 0x41, 0x02 });
            for (int i = 0; i < 30 && !states.Contains(TPortState.Connected); i++) Thread.Sleep(100);
            Assert.Contains(TPortState.Connected, states);
            Assert.Equal("主控机(COM3)已连接", host.GetStateText(TPortState.Connected));
            lock (frames)
            {
                Assert.Equal(new[] { "AA", "24-0C" }, frames.ConvertAll(BitConverter.ToString));
            }
        }
        finally
        {
            host.Goto_Close();
            host.Dispose();
            dev.Stop();
            Environment.SetEnvironmentVariable("ZENDAVO_SERIAL", null);
        }
    }

    [Fact]
    public void LedBoardGetsTextFrame()
    {
        // GFun.PortExist asks the OS, so the board is mapped under a name the OS lists.
        string name = System.IO.Ports.SerialPort.GetPortNames()[0];
        TcpListener dev = Listen(name);
        LedDFXT led = new LedDFXT();
        led.PortName = name;
        try
        {
            NetworkStream s = Accept(dev);
            List<byte> seen = new List<byte>();
            ReadUntil(s, seen, new byte[] { 0x55, 0x0C, 0x00 }); // clock frame on opening
            led.SendData(new LedDFXT.LedFormat(1, 4, 1), "12床呼叫");
            int at = ReadUntil(s, seen, new byte[] { 0x01, 0x00, 0x10 }) - 3;
            ReadUntil(s, seen, new byte[0], at + 27);
            byte[] f = seen.GetRange(at, 27).ToArray();
            // 55, length from byte 3 to the checksum, address, 10 ... W=8 bytes, H=1, then 5C 52 + the row.
            Assert.Equal(new byte[] { 0x55, 23, 0, 1, 0 }, new ArraySegment<byte>(f, 0, 5));
            Assert.Equal(new byte[] { 0x08, 0x01, 0x01, 0x00, 0x5C, 0x52 }, new ArraySegment<byte>(f, 10, 6));
            Assert.Equal(Encoding.GetEncoding(936).GetBytes("12床呼叫"), new ArraySegment<byte>(f, 16, 8));
            long sum = 0;
            for (int i = 0; i < 24; i += 2) sum += (f[i] << 8) | f[i + 1];
            sum = (sum & 0xFFFF) + (sum >> 16);
            Assert.Equal(sum, f[24] + f[25] * 256);
            Assert.Equal(0xAA, f[26]);
        }
        finally
        {
            led.Goto_Close();
            led.Dispose();
            dev.Stop();
            Environment.SetEnvironmentVariable("ZENDAVO_SERIAL", null);
        }
    }
}

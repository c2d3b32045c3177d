using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZENDAVO.DrameTia;
using ZENDAVO.VIntrfc;
using ZENDAVO.VServer;

// Window messages under Mono (GFun), the tablet server (VServer), GFun.Backup.
public class MonoMessagingTests
{
    public MonoMessagingTests() { ProgramDir.Use(); }

    class MainLike : Form
    {
        public readonly System.Collections.Concurrent.ConcurrentQueue<Tuple<int, int, int, int>> Got = new System.Collections.Concurrent.ConcurrentQueue<Tuple<int, int, int, int>>();
        protected override void WndProc(ref Message m)
        {
            if (m.Msg > (int)TMsg.WM_USER) Got.Enqueue(Tuple.Create(m.Msg, m.WParam.ToInt32(), m.LParam.ToInt32(), Thread.CurrentThread.ManagedThreadId));
            base.WndProc(ref m);
        }
    }

    [Fact]
    public void PostMsgToApp_and_SendAppRestart_from_device_thread_reach_main_window_WndProc()
    {
        MainLike frm = null; int uiThread = 0;
        var shown = new ManualResetEvent(false);
        var ui = new Thread(() =>
        {
            frm = new MainLike { Text = "ALVOFEN-916信息化医护管理通讯系统" };
            frm.Shown += (s, e) => shown.Set();
            uiThread = Thread.CurrentThread.ManagedThreadId;
            Application.Run(frm);
        });
        ui.Start();
        Assert.True(shown.WaitOne(10000));
        bool sentSeen = false;
        var device = new Thread(() => { GFun.PostMsgToApp(TMsg.WM_ETN_CALLING, 12, 3); GFun.SendAppRestart(); sentSeen = frm.Got.Any(t => t.Item1 == (int)TMsg.WM_APP_RESTART); });
        device.Start(); device.Join();
        frm.Invoke(new Action(frm.Close));           // runs after the posted message
        ui.Join(5000);
        Assert.Equal(new[] { Tuple.Create((int)TMsg.WM_APP_RESTART, 0, 0, uiThread), Tuple.Create((int)TMsg.WM_ETN_CALLING, 12, 3, uiThread) },
            frm.Got.OrderBy(t => t.Item1).ToArray());
        Assert.True(sentSeen);                       // a send is handled before it returns
    }

    [Fact]
    public void Tablet_server_sends_queued_bed_call_and_raises_OnRecevieData()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0); probe.Start();
        CommUnit.ConnPort = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
        using (var srv = new Server(false))
        {
            var conn = new ManualResetEvent(false); var recv = new ManualResetEvent(false); byte[] got = null;
            srv.OnClientConn += s => conn.Set();
            srv.OnRecevieData += (s, b) => { got = b; recv.Set(); };
            using (var client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, CommUnit.ConnPort);
                Assert.True(conn.WaitOne(5000));
                srv.Send_BedCall("12");
                var ns = client.GetStream(); ns.ReadTimeout = 5000;
                var frame = new MemoryStream();
                while (!Encoding.ASCII.GetString(frame.ToArray()).EndsWith("YHEND")) frame.WriteByte((byte)ns.ReadByte());
                Assert.Equal(new byte[] { 0x00, (byte)'1', (byte)'2' }.Concat(Encoding.ASCII.GetBytes("YHEND")), frame.ToArray());

                byte[] clear = new byte[] { 0x01, (byte)'1', (byte)'2' }.Concat(Encoding.ASCII.GetBytes("YHEND")).ToArray();
                ns.Write(clear, 0, clear.Length);
                Assert.True(recv.WaitOne(5000));
                Assert.Equal(new byte[] { 0x01, (byte)'1', (byte)'2' }, got);
            }
        }
    }

    [Fact]
    public void Backup_copies_program_folder_except_logs_and_recordings_into_dated_folder()
    {
        string app = Application.StartupPath;
        foreach (string d in new[] { "Data", "日志", "通话录音" }) Directory.CreateDirectory(Path.Combine(app, d));
        File.WriteAllText(Path.Combine(app, "Data", "BackupProbe.txt"), "x");
        File.WriteAllText(Path.Combine(app, "日志", "2026-1.log"), "x");
        string dest = Path.Combine(Path.GetTempPath(), "zendavo-backup-" + Guid.NewGuid().ToString("N"));
        try
        {
            bool ok = true;
            GFun.Backup(dest, ref ok);
            Assert.True(ok);
            string tgt = Assert.Single(Directory.GetDirectories(dest));
            DateTime.ParseExact(Path.GetFileName(tgt), "yyyy-MM-dd HH.mm.ss", null);
            Assert.True(File.Exists(Path.Combine(tgt, "ZENDAVO.DrameTia.dll")));
            Assert.True(File.Exists(Path.Combine(tgt, "Data", "BackupProbe.txt")));
            Assert.False(Directory.Exists(Path.Combine(tgt, "日志")));
            Assert.False(Directory.Exists(Path.Combine(tgt, "通话录音")));
        }
        finally { Directory.Delete(dest, true); File.Delete(Path.Combine(app, "Data", "BackupProbe.txt")); }
    }
}

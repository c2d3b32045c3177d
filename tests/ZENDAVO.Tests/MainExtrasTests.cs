/*
 * Drives a full frmMain through MainRun and adds loopback TCP peers for the program's other lines:
 * the LED port, mapped through an extra serial entry, and the tablet link, whose port is set
 * before start. Each test changes settings or statics before MainRun starts, because the program
 * reads them while starting. Those changes are undone in finally blocks or in Dispose, which puts
 * back the SysPara captured by the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using MainRun = MainProgramTests.MainRun;
using ZENDAVO;
using ZENDAVO.DrameTia;

// The main program's skins, tablets, LED board, scheduled backup and exit. frmMain runs as Program.Main runs it;
// the host, the LED board and a tablet are TCP ends of the test. Settings changed here are put back after each test.
public class MainExtrasTests : IDisposable
{
    /// <summary>
    /// Tablet frames and LED text are built and compared as GB2312 bytes.
    /// </summary>
    static readonly Encoding GB = Encoding.GetEncoding("GB2312");
    readonly GSysPara.TSysParaData FOld;

    public MainExtrasTests() { ProgramDir.Use(); FOld = GSysPara.SysPara; }
    public void Dispose() { GSysPara.SysPara = FOld; }

    // One end of a line: a device the PC's port connects to (listen) or a tablet (connect). Reply answers every read.
    sealed class Dev : IDisposable
    {
        /// <summary>
        /// Only the listening constructor sets this field. Port and the lazy accept in Expect
        /// depend on it, so reading Port on a tablet end throws.
        /// </summary>
        readonly TcpListener FL;
        NetworkStream FS;
        /// <summary>
        /// Holds bytes that were read but not yet matched. Expect drops everything up to and
        /// including each match, so a later expectation only sees what arrived after it.
        /// </summary>
        readonly List<byte> FSeen = new List<byte>();
        public byte[] Reply;
        public Dev() { FL = new TcpListener(IPAddress.Loopback, 0); FL.Start(); }
        public Dev(int port) { FS = new TcpClient("127.0.0.1", port).GetStream(); FS.ReadTimeout = 30000; }
        public int Port { get { return ((IPEndPoint)FL.LocalEndpoint).Port; } }
        /// <summary>
        /// Expect with no bytes matches at once, because an empty run fits at index 0. Its only
        /// effect is that the listening end accepts the program's connection before anything is
        /// written.
        /// </summary>
        public void Send(params byte[] b) { Expect(); FS.Write(b, 0, b.Length); }
        public void Expect(params byte[] want)
        {
            if (FS == null)
            {
                var a = FL.AcceptTcpClientAsync();
                Assert.True(a.Wait(60000), "the port was not opened");
                FS = a.Result.GetStream();
                FS.ReadTimeout = 30000;
            }
            byte[] buff = new byte[1024];
            // The deadline is checked only between reads. A single Read that gets nothing for 30
            // seconds fails on the stream's read timeout instead.
            for (DateTime until = DateTime.Now.AddSeconds(60); ; Assert.True(DateTime.Now < until, "not received"))
            {
                for (int i = 0; i + want.Length <= FSeen.Count; i++)
                    if (FSeen.Skip(i).Take(want.Length).SequenceEqual(want)) { FSeen.RemoveRange(0, i + want.Length); return; }
                int len = FS.Read(buff, 0, buff.Length);
                Assert.True(len > 0, "the line was closed");
                FSeen.AddRange(buff.Take(len));
                // Reply is written after each read, even a read that holds only part of a frame.
                if (Reply != null) { Thread.Sleep(100); FS.Write(Reply, 0, Reply.Length); }   // as the board answers a frame
            }
        }
        public void Dispose() { if (FL != null) FL.Stop(); if (FS != null) FS.Close(); }
    }

    static T Field<T>(object o, string name)
    {
        // Looks only at fields declared on the runtime type. A private field declared in a base
        // class is not found, and GetValue then throws on the null result.
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    static void Set(Action<GSysPara.TSysParaData[]> change)
    {
        // The one-element array gives the lambda a variable whose nested fields it can assign. The
        // whole value is then written back through the SysPara setter.
        var p = new[] { GSysPara.SysPara };
        change(p);
        GSysPara.SysPara = p[0];
    }

    [Fact]
    public void Skin_preset_repaints_the_window_and_is_saved_to_Skin_xml()
    {
        using (var run = new MainRun())
        {
            try
            {
                var red = GSkin.TColor.RoseRed();
                // The menu handler is private and must run on the UI thread, so it is found by
                // reflection and invoked through Ui.
                run.Ui(() => typeof(frmMain).GetMethod("tsmiRose_Red_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(run.Frm, new object[] { null, EventArgs.Empty }));
                Assert.True(GSkin.Skin.Equal(red));                  // what the window's paint handlers draw with
                GSkin.mNuance_InfoSkin();                            // read back as the next start does
                Assert.Equal(red.CntrSideBak.ToArgb(), GSkin.Skin.CntrSideBak.ToArgb());
            }
            finally { GSkin.Skin = GSkin.TColor.Create(); }
        }
    }

    [Fact]
    public void Tablet_gets_call_frames_and_its_clear_and_clear_all_reach_the_PC()
    {
        // Binding to port 0 and stopping again gives a port number that is free at this moment.
        // The program is to listen on it for the tablet.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        ZENDAVO.VIntrfc.CommUnit.ConnPort = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Set(p => p[0].HostData.Open_PDA = true);
        byte[] end = GB.GetBytes("YHEND");
        // run is created first, so the program is listening before the tablet connects, and run is
        // disposed last.
        using (var run = new MainRun())
        using (var pad = new Dev(ZENDAVO.VIntrfc.CommUnit.ConnPort))
        {
            try
            {
                run.Expect(0x02, 0x41, 0x01);                                                        // 复位分机, volume: the link is set up
                run.Send(0x24, 12);
                // A call frame is 0x00, then the bed number as text, then the YHEND trailer.
                pad.Expect(new byte[] { 0x00 }.Concat(GB.GetBytes("12")).Concat(end).ToArray());     // bed call
                pad.Send(new byte[] { 0x01 }.Concat(GB.GetBytes("12")).Concat(end).ToArray());       // tablet clears bed 12
                // The tablet's clear for bed 12 reaches the host line as the clear-extension
                // frame.
                run.Expect(0x21, 12);
                run.WaitFor(() => GFun.GetOpenForm(typeof(frmTalk)) == null, "talk window closed");
                // Bed 13 takes the talk window and bed 14 has to wait, so clear-all has one
                // talking call and one waiting call to end.
                run.Send(0x24, 13);
                run.Expect(0x20, 13);
                run.Send(0x24, 14);
                run.WaitFor(() => run.Frm.FPatCount.WaitCount == 1, "bed 14 waiting");
                pad.Send(new byte[] { 0x06 }.Concat(end).ToArray());                                 // tablet clears all
                // Clear-all is echoed back to the tablet, and it also clears bed 13 and resets the
                // extensions on the host line.
                pad.Expect(new byte[] { 0x06 }.Concat(end).ToArray());
                run.Expect(0x21, 13);
                run.Expect(0x02);                                                                    // 复位分机
                run.WaitFor(() => run.Frm.FPatCount.WaitCount == 0 && GFun.GetOpenForm(typeof(frmTalk)) == null, "all calls cleared");
            }
            finally { ZENDAVO.VIntrfc.CommUnit.ConnPort = 6001; }
        }
    }

    [Fact]
    public void Bed_call_text_goes_to_the_LED_board_its_preview_and_the_watch()
    {
        // Turns on the LED board, its on-screen preview and the wireless watch, with card type 0
        // on /dev/ttyS0. The extra serial entry below maps that port to the led listener.
        Set(p => { p[0].PcData.IsLed = p[0].PcData.IsShowLed = p[0].WirelessWatch.OpenWireless = true; p[0].PcData.LedCardType = 0; p[0].PcData.LedPort = "/dev/ttyS0"; });
        // led is declared first, so it is disposed after run and the board end stays open while
        // the program closes.
        using (var led = new Dev { Reply = new byte[] { 0x55, 0, 0, 0, 0, 0x5A } })
        using (var run = new MainRun(";/dev/ttyS0=" + led.Port))
        {
            run.Expect(0x02, 0x41, 0x01);                        // 复位分机, volume: the link is set up
            led.Expect(0x55, 0x0C);                              // the board is opened and its clock set
            run.Send(0x24, 12);
            byte[] text = GB.GetBytes("12床呼叫");
            // The call text must arrive, then the watch frame, then the text again. Each Expect
            // consumes everything up to its match, so this order is enforced.
            led.Expect(text);
            led.Expect(0x55, 0xAA, 0x01, 0xB1);                  // watch frame
            led.Expect(text);
            run.WaitFor(() => run.Frm.FLedScreen.Msg.StartsWith("12床呼叫"), "LED preview shows the call");
        }
    }

    [Fact]
    public void Backup_runs_at_the_set_time_and_old_backups_are_deleted()
    {
        string bak = Path.Combine(Path.GetTempPath(), "ZENDAVO.Tests.bak." + Guid.NewGuid().ToString("N"));
        string old = Path.Combine(bak, "2000-01-01 04.00.00");
        Directory.CreateDirectory(old);
        // This folder is thirty days old against the ten-day keep period set below, so the cleanup
        // must remove it. It holds no ZENDAVO.exe, so made() does not count it.
        Directory.SetLastWriteTime(old, DateTime.Now.AddDays(-30));   // Mono reports this as the folder's creation time
        CAutoBackup.Data = TBackup_Data.Create(bak);
        using (var run = new MainRun())
        {
            try
            {
                DateTime at = DateTime.Now.AddSeconds(3);
                // Example: at 10:15:58 the three-second margin gives 10:16:01, which is truncated
                // and moved on to 10:17:00. The set time is therefore always more than three
                // seconds away.
                at = at.Date.AddHours(at.Hour).AddMinutes(at.Minute + 1);       // the next whole minute
                // The settings are changed on the UI thread and assigned back as a whole through
                // SysInfo.
                run.Ui(() => { var p = run.Frm.SysInfo; p.HostData.AutoBackup = true; p.HostData.BackupTime = at.ToString("HH:mm:ss"); p.HostData.BackAndReturnDay = 10; run.Frm.SysInfo = p; return 0; });
                Func<string[]> made = () => Directory.GetDirectories(bak).Where(d => File.Exists(Path.Combine(d, "ZENDAVO.exe"))).ToArray();
                // Polls for up to 90 seconds (900 × 100 ms), enough for the set time to come round
                // and the copy to finish.
                for (int i = 0; i < 900 && made().Length == 0; i++) Thread.Sleep(100);
                Assert.Single(made());
                Assert.True(Directory.Exists(Path.Combine(made()[0], "Data")));
                // The backup must not have run before the set time.
                Assert.True(DateTime.Now >= at);
                run.Frm.DeleteBackAndReturn();                   // what the timer runs at 01:00:50
                Assert.False(Directory.Exists(old));
                Assert.Single(made());
            }
            finally { Directory.Delete(bak, true); }
        }
    }

    [Fact]
    public void Exit_asks_first_and_closes_only_on_yes()
    {
        using (var run = new MainRun())
        {
            foreach (string answer in new[] { "btnNo", "btnYes" })
            {
                // ExitApp is posted rather than invoked, because its confirmation box runs a modal
                // loop on the UI thread, and Invoke would wait for that loop to end.
                run.Frm.BeginInvoke(new Action(run.Frm.ExitApp));
                run.WaitFor(() => GFun.GetOpenForm(typeof(frmMsgBox)) != null, "exit confirmation shown");
                run.Ui(() => { Field<Button>(GFun.GetOpenForm(typeof(frmMsgBox)), answer).PerformClick(); return 0; });
                // Join returns true only if the UI thread has ended. After No the window stays
                // open and the 2-second join times out. After Yes, Application.Run returns and the
                // thread must end within 30 seconds.
                Assert.Equal(answer == "btnYes", run.FUi.Join(answer == "btnYes" ? 30000 : 2000));
            }
            Assert.True(run.Frm.IsDisposed);
        }
    }
}

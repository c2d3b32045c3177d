/*
 * MainRun starts frmMain on its own STA thread, as the program's entry point does, with the host's
 * serial port redirected to a loopback TCP listener, and plays the host device on that connection.
 * Tests send host frames with Send and wait for the PC's replies with Expect. They check UI state
 * with WaitFor and Ui, which run on the form's thread, and TalkLog reads the call log through the
 * program's own database connection. The constructor finishes the link handshake before any test
 * step runs. Dispose closes the form and stops the listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using Xunit;
using ZENDAVO;
using ZENDAVO.CBedList;
using ZENDAVO.DrameTia;

// The main program (005): frmMain started as Program.Main starts it, its host port on a TCP device of the test.
public class MainProgramTests
{
    public MainProgramTests() { ProgramDir.Use(); }

    internal sealed class MainRun : IDisposable
    {
        public frmMain Frm;
        readonly TcpListener FDev;
        readonly NetworkStream FS;
        readonly List<byte> FSeen = new List<byte>();
        public readonly Thread FUi;

        /// <summary>
        /// moreSerial is appended to the serial map, so further ports can be redirected with
        /// ";name=port" entries.
        /// </summary>
        public MainRun(string moreSerial = "")
        {
            FDev = new TcpListener(IPAddress.Loopback, 0);
            FDev.Start();
            // The listener is started before frmMain exists, so the program's connection attempt
            // waits in the listener's backlog until the accept below.
            Environment.SetEnvironmentVariable("ZENDAVO_SERIAL", "COM3=" + ((IPEndPoint)FDev.LocalEndpoint).Port + moreSerial);
            var shown = new ManualResetEvent(false);
            // Frm is assigned on the UI thread. The test thread reads it only after Shown has
            // fired, which the wait below ensures.
            FUi = new Thread(() => { Frm = new frmMain(); Frm.Shown += (s, e) => shown.Set(); Application.Run(Frm); });
            FUi.SetApartmentState(ApartmentState.STA);
            FUi.IsBackground = true;                        // a UI thread that does not end does not hold the test run
            FUi.Start();
            Assert.True(shown.WaitOne(60000), "frmMain was not shown");
            var accept = FDev.AcceptTcpClientAsync();
            Assert.True(accept.Wait(30000), "the host port was not opened");
            FS = accept.Result.GetStream();
            FS.ReadTimeout = 30000;
            // Answering the PC's opening query with 0xAA completes the handshake that every test
            // relies on.
            Expect(0x07);                                   // 询问通信代码
            Send(0xAA);
        }

        /// <summary>
        /// Invoke waits until the delegate has run on the UI thread, where the form's controls must
        /// be touched.
        /// </summary>
        public T Ui<T>(Func<T> f) { return (T)Frm.Invoke(f); }

        public void Send(params byte[] frame)
        {
            // Every frame to the PC ends with the 0xCD 0xCE trailer, so tests pass only the
            // command and its data. For example, Send(0x24, 12) writes 24 0C CD CE.
            byte[] b = frame.Concat(new byte[] { 0xCD, 0xCE }).ToArray();
            FS.Write(b, 0, b.Length);
        }

        // Reads what the PC sends from the last match on until `want` comes.
        public void Expect(params byte[] want)
        {
            byte[] buff = new byte[256];
            for (DateTime until = DateTime.Now.AddSeconds(60); ; Assert.True(DateTime.Now < until, "not received"))
            {
                // Searches the unread bytes for want as one contiguous run. On a match everything
                // up to its end is dropped, so bytes sent before the match cannot satisfy a later
                // Expect.
                for (int i = 0; i + want.Length <= FSeen.Count; i++)
                    if (FSeen.Skip(i).Take(want.Length).SequenceEqual(want)) { FSeen.RemoveRange(0, i + want.Length); return; }
                int len = FS.Read(buff, 0, buff.Length);
                // Read returns 0 only when the program has closed the connection.
                Assert.True(len > 0, "the port was closed");
                FSeen.AddRange(buff.Take(len));
            }
        }

        public void WaitFor(Func<bool> cond, string what)
        {
            // Up to 300 polls 100 ms apart, about 30 seconds. The condition runs on the UI thread
            // each time, and once more for the assertion.
            for (int i = 0; i < 300 && !Ui(cond); i++) Thread.Sleep(100);
            Assert.True(Ui(cond), what);
        }

        public object TalkLog(short etn, string col)
        {
            return Ui(() =>
            {
                // The column name is spliced into the SQL, so callers pass fixed names. Rows are
                // ordered newest first, so ExecuteScalar gives the latest call's value. It returns
                // DBNull when that column is empty and null when the extension has no row.
                using (var cmd = new SqlCeCommand("select " + col + " from TalkLog where EtnCode=@E order by StartTime desc", DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@E", etn);
                    return cmd.ExecuteScalar();
                }
            });
        }

        public void Dispose()
        {
            // When the form is already gone, as after the exit test, Invoke throws and the
            // exception is ignored.
            try { Frm.Invoke(new Action(Frm.Close)); } catch (Exception) { }
            // A UI thread still running after 10 seconds is left behind; it is a background
            // thread.
            FUi.Join(10000);
            FDev.Stop();
        }
    }

    static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    [Fact]
    public void Start_shows_caption_buttons_bed_list_and_links_the_host()
    {
        using (var run = new MainRun())
        {
            run.WaitFor(() => Field<ToolStripStatusLabel>(run.Frm, "tsslHostConn").Text == "主控机(COM3)已连接", "host link");
            run.Expect(0x01);                                // 复位主机 after the link
            Assert.Equal("ALVOFEN-916信息化医护管理通讯系统", run.Ui(() => run.Frm.Text));
            Assert.Equal(6, run.Ui(() => Field<Control>(run.Frm, "pnlCaption").Controls.OfType<WndCtrlLib.BaseButton>().Count()));
            var bp = GSysPara.SysPara.BedLayout;
            // Expects one tile per extension from Begin_BedNo to End_BedNo inclusive, in order.
            // For example, 1 and 40 give the 40 numbers starting at 1.
            Assert.Equal(Enumerable.Range(bp.Begin_BedNo, bp.End_BedNo - bp.Begin_BedNo + 1).Select(i => (short)i),
                run.Ui(() => Field<Control>(run.Frm.FBedList, "pnlBedList").Controls.OfType<BedCtrl>().Select(b => b.EtnCode).ToArray()));
            // The bed list must be the first control in the client panel.
            Assert.Same(run.Frm.FBedList, run.Ui(() => Field<Control>(run.Frm, "pnlClient").Controls[0]));
        }
    }

    [Fact]
    public void Bed_call_opens_talk_window_and_cancel_clears_it()
    {
        using (var run = new MainRun())
        {
            run.Send(0x24, 12);
            run.Expect(0x08);                                // 呼叫应答
            run.Expect(0x20, 12);                            // talk with the calling extension
            run.WaitFor(() => GFun.GetOpenForm(typeof(frmTalk)) is frmTalk t && t.EtnCode == 12, "talk window with bed 12");
            // The call's start is logged as soon as the talk window opens.
            Assert.IsType<DateTime>(run.TalkLog(12, "StartTime"));
            // The host's cancel for bed 12 ends the call: the PC clears the extension, closes the
            // talk window and writes ClearTime into the same log row.
            run.Send(0x25, 12);
            run.Expect(0x21, 12);                            // 清除分机
            run.WaitFor(() => GFun.GetOpenForm(typeof(frmTalk)) == null, "talk window closed");
            Assert.IsType<DateTime>(run.TalkLog(12, "ClearTime"));
        }
    }

    [Fact]
    public void Room_call_lists_the_room_and_lights_the_door_lamp_until_cancelled()
    {
        using (var run = new MainRun())
        {
            // Room 3 calls in. A room call goes to the toilet-call list, not to the talk window.
            run.Send(0x20, 3);
            run.Expect(0x08);
            run.Expect(0x24, 3);                             // door lamp, level-0 colour
            run.WaitFor(() => GFun.GetOpenForm(typeof(frmToiletCall)) is frmToiletCall f && f.IsRoomCallExist(3), "room 3 listed");
            run.Send(0x21, 3);
            run.Expect(0x27, 3);                             // door lamp cleared
            run.WaitFor(() => GFun.GetOpenForm(typeof(frmToiletCall)) == null, "room call list closed");
        }
    }

    [Fact]
    public void Pickup_then_click_on_a_bed_tile_dials_it()
    {
        using (var run = new MainRun())
        {
            run.Send(0x04);                                  // handset picked up
            run.WaitFor(() => GFun.GetOpenForm(typeof(frmTalk)) is frmTalk t && t.TalkState == TTalkState.Pickup, "idle talk window");
            run.Ui(() =>
            {
                // Extension 16 must lie in the configured bed range, or no tile exists for it.
                BedCtrl tile = Field<Control>(run.Frm.FBedList, "pnlBedList").Controls.OfType<BedCtrl>().First(b => b.EtnCode == 16);
                // OnMouseClick is protected, so it is reached by reflection. The click lands
                // inside the tile, centred horizontally and 5 pixels above its bottom edge.
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(tile, new object[] { new MouseEventArgs(MouseButtons.Left, 1, tile.Width / 2, tile.Height - 5, 0) });
                return 0;
            });
            run.Expect(0x2C, 16);                            // 主机呼叫分机
        }
    }

    [Fact]
    public void Picked_up_bed_call_is_recorded_under_its_start_time()
    {
        using (var run = new MainRun())
        {
            run.Send(0x24, 12);
            run.Expect(0x20, 12);
            run.Send(0x04);                                  // handset picked up: talking, recorded (TalkRecod)
            run.WaitFor(() => GFun.GetOpenForm(typeof(frmTalk)) is frmTalk t && t.TalkState == TTalkState.Talking, "talking with bed 12");
            // The expected file name is this call's StartTime, including milliseconds, inside the
            // program's recording folder.
            string file = GFun.GetRecordingDir() + ((DateTime)run.TalkLog(12, "StartTime")).ToString("yyyy-MM-dd HH.mm.ss fff") + ".mp3";
            run.WaitFor(() => System.IO.File.Exists(file), "recording file");
        }
    }

    [Fact]
    public void Unanswered_calls_queue_holds_nine_and_drops_the_oldest()
    {
        // Bed 11 gets a patient before start, so its tile can show the waiting state checked at
        // the end. The finally block removes the patient again.
        TPatData pat = TPatData.Create();
        pat.PatID = "ZY011"; pat.PatName = "候诊"; pat.EtnCode = 11;
        DbOprt.InsertPatInfo(pat);
        try
        {
            using (var run = new MainRun())
            {
                run.Send(0x24, 1);                               // rings in the talk window
                run.Expect(0x20, 1);
                // Beds 2 to 11 are ten more calls, and each is acknowledged. With nine places in
                // the queue, the first of them, bed 2, is dropped and gets a ClearTime, while beds
                // 3 and 11 stay open.
                for (byte b = 2; b <= 11; b++) { run.Send(0x24, b); run.Expect(0x08); }
                run.WaitFor(() => run.Frm.FPatCount.WaitCount == 9 && run.TalkLog(2, "ClearTime") is DateTime, "queue of nine");
                Assert.IsType<DBNull>(run.TalkLog(3, "ClearTime"));
                Assert.IsType<DBNull>(run.TalkLog(11, "ClearTime"));

                // the bed list laid out again (settings saved) keeps the waiting call on the patient's tile
                run.Ui(() => { run.Frm.FBedList.ShowBedList(); return 0; });
                Assert.Equal(BedCtrl.TCallState.Call, run.Ui(() =>
                    Field<Control>(run.Frm.FBedList, "pnlBedList").Controls.OfType<BedCtrl>().Single(b => b.EtnCode == 11).CallState));
            }
        }
        finally
        {
            // Removes the test's patient whether or not the run passed.
            using (var cmd = new SqlCeCommand("delete from Patient where PatID='ZY011'", DbOprt.Conn))
                cmd.ExecuteNonQuery();
        }
    }

    [Fact]
    public void Mic_broadcast_from_the_idle_talk_window_sets_its_volume_and_one_key_clear_ends_it()
    {
        using (var run = new MainRun())
        {
            run.Send(0x04);                                  // handset picked up: the idle talk window
            run.WaitFor(() => GFun.GetOpenForm(typeof(frmTalk)) is frmTalk t && t.TalkState == TTalkState.Pickup, "idle talk window");
            frmTalk talk = run.Ui(() => (frmTalk)GFun.GetOpenForm(typeof(frmTalk)));
            // Invokes a private instance method by name, looked up on the object's runtime type.
            Action<object, string, object[]> call = (o, name, args) => o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
            run.Ui(() => { call(talk, "btnPhoneBcst_Click", new object[] { null, EventArgs.Empty }); return 0; });
            run.Expect(0x05);                                // 开始紧急广播
            run.Ui(() =>
            {
                var bar = Field<WndCtrlLib.CTrackBar>(talk, "pbBcstVolume");
                Control knob = Field<Control>(bar, "btnCtrl");
                // Pressing the knob and dragging it 500 pixels to the left moves the slider to its
                // left end.
                call(bar, "btnCtrl_MouseDown", new object[] { knob, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                call(bar, "btnCtrl_MouseMove", new object[] { knob, new MouseEventArgs(MouseButtons.Left, 0, -500, 0, 0) });
                bar.Refresh();                               // the slider reports its new position when it paints
                return 0;
            });
            run.Expect(0x41, 0x01, 0xDF);                    // loudspeaker volume 1
            // The clear comes from the main window, not from the talk window, and it still ends
            // the broadcast.
            run.Ui(() => { call(run.Frm, "btnOneKeyClear_Click", new object[] { null, EventArgs.Empty }); return 0; });
            run.Expect(0x06);                                // 停止紧急广播
            run.Expect(0x41, 0x01, 0xE9);                    // back to the set volume 6
        }
    }
}

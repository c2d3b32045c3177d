/*
 * Builds the bed list and call record screens directly, and the patrol and call settings screens
 * through MainRun because they need a host line. Each screen is checked against the program's
 * database. The constructor and Dispose both clear Patient, EtnBed and EtnRoom and the TalkLog
 * rows of extensions below 10, so rows one test adds never reach the next. Dispose also restores
 * the settings captured at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZENDAVO.CBedList;
using ZENDAVO.CallRecord;
using ZENDAVO.CUseSet;
using ZENDAVO.DrameTia;
using ZENDAVO.LookOver;
using MainRun = MainProgramTests.MainRun;

// Screens: bed list (001), call records (002), extension patrol (004), call settings (016).
public class ScreensTests : IDisposable
{
    readonly GSysPara.TSysParaData FOldPara;

    public ScreensTests()
    {
        ProgramDir.Use();
        FOldPara = GSysPara.SysPara;
        Sql("delete from Patient"); Sql("delete from EtnBed"); Sql("delete from EtnRoom"); Sql("delete from TalkLog where EtnCode<10");
    }

    public void Dispose()
    {
        Sql("delete from Patient"); Sql("delete from EtnBed"); Sql("delete from EtnRoom"); Sql("delete from TalkLog where EtnCode<10");
        GSysPara.SysPara = FOldPara;
    }

    static object Sql(string sql, params object[] args)
    {
        using (SqlCeCommand cmd = new SqlCeCommand(sql, DbOprt.Conn))
        {
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
            // A statement that begins with select returns its single value; any other returns the
            // affected row count, boxed as int. Parameters are named @p0, @p1 and so on, in
            // argument order.
            return sql.StartsWith("select") ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
        }
    }

    static void AddPat(string id, string name, short etn, byte level)
    {
        // Sex and age are fixed; level is the nurse level the tiles show.
        Sql("insert into Patient (PatID, PatName, PatSex, PatAge, InTime, EtnCode, NurseLevel) values (@p0, @p1, '男', 40, @p2, @p3, @p4)",
            id, name, DateTime.Now, etn, level);
    }

    /// <summary>
    /// Walks the whole control tree depth-first, and also searches inside each match for nested
    /// matches.
    /// </summary>
    static IEnumerable<T> All<T>(Control root) where T : Control
    {
        foreach (Control c in root.Controls)
        {
            if (c is T) yield return (T)c;
            foreach (T t in All<T>(c)) yield return t;
        }
    }

    static T Field<T>(object o, string name)
    {
        // Unlike the Field helpers in the other test classes, this one looks up only non-public
        // fields.
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static void Call(object o, string name, params object[] args)
    {
        o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
    }

    static BedList NewBedList(short begin, short end)
    {
        GSysPara.TSysParaData p = GSysPara.SysPara;
        p.BedLayout.Begin_BedNo = begin;
        p.BedLayout.End_BedNo = end;
        GSysPara.SysPara = p;
        // The range is set through SysPara before construction, because the new BedList builds its
        // tiles from it.
        return new BedList(null);
    }

    static BedCtrl Tile(BedList list, short etn)
    {
        return All<BedCtrl>(list).Single(b => b.EtnCode == etn);
    }

    [Fact]
    public void Bed_grid_is_built_from_EtnBed_and_Patient_and_missing_beds_are_added_once()
    {
        Sql("insert into EtnBed (EtnCode, BedNo, RoomName) values (2, '02', '一病房')");
        AddPat("P1", "张三", 2, 1);

        // Range 1 to 4 with only bed 2 in EtnBed: beds 1, 3 and 4 are added, which gives four
        // rows.
        BedList list = NewBedList(1, 4);
        Assert.Equal(4, Sql("select count(*) from EtnBed"));
        BedCtrl t2 = Tile(list, 2);
        Assert.Equal("张三", t2.PatName);
        Assert.Equal("一病房", t2.RoomName);
        Assert.Equal((byte)1, t2.NurseLevel);
        // Only bed 2 has a patient, so the count is 1.
        Assert.Equal(1, list.GetPatCount());

        // A second build finds every bed in the table and shows them all again.
        BedList again = NewBedList(1, 4);
        Assert.Equal(4, All<BedCtrl>(again).Count());
        Assert.Equal(4, Sql("select count(*) from EtnBed"));
    }

    [Fact]
    public void Care_level_move_swap_discharge_and_patient_edit_change_database_and_tile()
    {
        AddPat("P1", "张三", 1, 3);
        AddPat("P2", "李四", 2, 3);
        BedList list = NewBedList(1, 3);
        BedCtrl t1 = Tile(list, 1), t2 = Tile(list, 2), t3 = Tile(list, 3);

        ContextMenuStrip cmsLevel = Field<ContextMenuStrip>(t1, "cmsLevel");
        // The first item of the level menu sets level 0 in the Patient row and on the tile.
        Call(t1, "ChangeLevelEventHander", cmsLevel.Items[0], EventArgs.Empty);
        Assert.Equal((byte)0, Sql("select NurseLevel from Patient where PatID='P1'"));
        Assert.Equal((byte)0, t1.NurseLevel);

        // Moving P1 from bed 1 to the empty bed 3 changes its EtnCode and moves the ID from one
        // tile to the other.
        list.DivertBed(t1, t3.BedNo);
        Assert.Equal((short)3, Sql("select EtnCode from Patient where PatID='P1'"));
        Assert.Equal("P1", t3.ID);
        Assert.Equal("", t1.ID);

        // Swaps bed 2, which holds P2, with bed 3, which holds P1 after the move. Their EtnCode
        // values are exchanged: P1 goes to 2 and P2 to 3.
        list.SwitchBed(t2, t3.BedNo);
        Assert.Equal((short)2, Sql("select EtnCode from Patient where PatID='P1'"));
        Assert.Equal((short)3, Sql("select EtnCode from Patient where PatID='P2'"));
        Assert.Equal("张三", t2.PatName);

        // Discharge deletes the Patient row, not only the patient's link to the bed.
        t2.ClearBed();
        Assert.Equal(0, Sql("select count(*) from Patient where PatID='P1'"));
        Assert.Equal("", t2.ID);

        using (frmEditPat frm = new frmEditPat(false, "P2", 3, t3.BedNo))
        {
            Assert.Equal("李四", Field<TextBox>(frm, "txtPatName").Text);
            Field<TextBox>(frm, "txtPatName").Text = "李四四";
            Field<ComboBox>(frm, "cbNurseLevel").SelectedIndex = 2;
            // Calling the OK handler directly saves to the database and sets DialogResult, without
            // showing the form.
            Call(frm, "btnOK_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            t3.UpdateUI(frm.GetData());
        }
        Assert.Equal("李四四", Sql("select PatName from Patient where PatID='P2'"));
        Assert.Equal((byte)2, Sql("select NurseLevel from Patient where PatID='P2'"));
        Assert.Equal("李四四", t3.PatName);
    }

    [Fact]
    public void Call_records_list_today_query_a_bed_over_a_time_span_and_export_to_a_file()
    {
        Sql("insert into EtnBed (EtnCode, BedNo, RoomName) values (1, '01', '一病房')");
        // Two calls from extension 1 at 08:00, one today and one yesterday, each picked up after 5
        // s and stopped after 140 s.
        DateTime today = DateTime.Today.AddHours(8), yesterday = today.AddDays(-1);
        foreach (DateTime t in new[] { today, yesterday })
            Sql("insert into TalkLog (EtnCode, CallFlag, EtnType, StartTime, PickupTime, StopTime) values (1, '分机呼叫主机', 0, @p0, @p1, @p2)",
                t, t.AddSeconds(5), t.AddSeconds(140));

        CCallRecord rec = new CCallRecord();
        DataGridView dgv = Field<DataGridView>(rec, "dgvRecording");
        // On opening, the screen lists only today's calls, so extension 1 has one row, joined with
        // its bed number.
        DataRow[] mine = ((DataTable)dgv.DataSource).Select("EtnCode=1");
        Assert.Single(mine);
        Assert.Equal("01", mine[0]["BedNo"]);

        // The bed query's dialog: bed 01, from yesterday until now.
        EventHandler fill = null;
        // btnBed_Click shows frmSelTime modally and blocks this thread, so the dialog is filled
        // from the Idle event of its own message loop. The handler unsubscribes itself first so it
        // runs only once, and setting DialogResult ends the modal loop.
        fill = (s, e) =>
        {
            frmSelTime sel = GFun.GetOpenForm(typeof(frmSelTime)) as frmSelTime;
            if (sel == null || !sel.Visible) return;
            Application.Idle -= fill;
            Field<ComboBox>(sel, "cbName").Text = "01";
            Field<CheckBox>(sel, "chkTimeSpan").Checked = true;
            Field<DateTimePicker>(sel, "dtpBegin").Value = DateTime.Today.AddDays(-1);
            Field<DateTimePicker>(sel, "dtpEnd").Value = DateTime.Today.AddDays(1);
            sel.DialogResult = DialogResult.OK;
        };
        Application.Idle += fill;
        Call(rec, "btnBed_Click", null, EventArgs.Empty);
        DataTable found = (DataTable)dgv.DataSource;
        // The span from yesterday to tomorrow covers both calls.
        Assert.Equal(2, found.Rows.Count);

        string file = Path.Combine(ProgramDir.Dir, "calls.xls");
        rec.DataSetToExcel(new BackgroundWorker { WorkerReportsProgress = true }, found, file);
        string[] lines = File.ReadAllLines(file);
        // The export is a header line plus one line per row, so two rows give three lines.
        Assert.Equal(3, lines.Length);
        Assert.StartsWith("呼叫标识\t分机类型\t分机号\t床位号", lines[0]);
        Assert.Equal(new[] { " 分机呼叫主机 ", " 床头分机 ", " 1 ", " 01 " }, lines[1].Split('\t').Take(4));
        // The last column is 02:15, the 135 seconds from pickup at +5 s to stop at +140 s.
        Assert.EndsWith("\t02:15", lines[1]);
    }

    [Fact]
    public void Patrol_shows_host_version_current_voltage_and_marks_the_units_that_answer()
    {
        // With three extensions, the patrol tests beds 1 to 3.
        GSysPara.TSysParaData p = GSysPara.SysPara;
        p.BedLayout.Begin_BedNo = 1;
        p.BedLayout.End_BedNo = 3;
        GSysPara.SysPara = p;
        using (MainRun run = new MainRun())
        {
            run.Ui(() => { Call(run.Frm, "tsmiLookOver_Click", null, EventArgs.Empty); return 0; });
            // Each host query is answered in turn with its report frame, and the labels checked
            // below show values taken from those frames.
            run.Expect(0x0A); run.Send(0x42, 1, 5);
            run.Expect(0x0E); run.Send(0x43, 0, 100);
            run.Expect(0x0D); run.Send(0x44, 0, 100);
            CLookHome home = run.Ui(() => All<CLookHome>(run.Frm).Single());
            run.WaitFor(() => Field<Label>(home, "lblHostSoftVer").Text.EndsWith("V1.5") && Field<Label>(home, "lblHostCurrent").Text.EndsWith("115mA")
                && Field<Label>(home, "lblHostVoltage").Text.EndsWith("V"), "host info");

            // The patrol calls the extensions in order. Bed 1 answers with a talk state and is
            // cleared before bed 2 is called; beds 2 and 3 never answer.
            run.Ui(() => { Call(home, "btnDetectEtn_Click", null, EventArgs.Empty); return 0; });
            run.Expect(0x2C, 1);
            run.Send(0x2E, (byte)TTalkState.向外病人回传);
            run.Expect(0x21, 1);
            run.Expect(0x2C, 2);
            run.Expect(0x2C, 3);
            Func<short, TEtnDetectState> state = etn => run.Ui(() => All<CEtn>(run.Frm).Single(t => t.EtnCode == etn).EtnState);
            // Waits until bed 2 has timed out. Bed 1's answer has already marked it as present.
            run.WaitFor(() => state(2) == TEtnDetectState.NotExist, "bed 2 not answering");
            Assert.Equal(TEtnDetectState.OneExist, state(1));
            // BedExist is written for each extension: true for bed 1, false for bed 2.
            Assert.Equal(true, run.Ui(() => Sql("select BedExist from EtnBed where EtnCode=1")));
            Assert.Equal(false, run.Ui(() => Sql("select BedExist from EtnBed where EtnCode=2")));
        }
    }

    [Fact]
    public void Call_settings_are_saved_and_the_volumes_sent_to_the_host()
    {
        using (MainRun run = new MainRun())
        {
            run.Ui(() => { Call(run.Frm, "btnCallSet_Click", null, EventArgs.Empty); return 0; });
            DrameTiaHome home = run.Ui(() => All<DrameTiaHome>(run.Frm).Single());
            run.Ui(() =>
            {
                // The positions are set in code. Save then stores them in SysPara and sends one
                // volume frame for each, in the order the Expect calls below require.
                Field<WndCtrlLib.CTrackBar>(home, "tBarEtn2HostVol").Position = 2;
                Field<WndCtrlLib.CTrackBar>(home, "tBarHost2EtnVol").Position = 4;
                Call(home, "btnSave_Click", null, EventArgs.Empty);
                return 0;
            });
            run.Expect(0x41, 0x01, 0xE1);
            run.Expect(0x41, 0x02, 0xE7);
            Assert.Equal((byte)2, GSysPara.SysPara.HostData.EtnLoudspeakerVolume);
            Assert.Equal((byte)4, GSysPara.SysPara.HostData.PhoneReceiverVolume);
        }
    }
}

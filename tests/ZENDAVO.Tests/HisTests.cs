/*
 * Drives the main window through MainRun. Private menu handlers are invoked by reflection,
 * settings controls are filled on the UI thread, and their buttons are clicked. The results are
 * then checked in the script files, in the local Patient table, in frmMain's settings and in the
 * bed tiles. The constructor saves the current system settings and installs HIS settings plus
 * three local beds. Dispose puts the settings back and empties Patient and EtnBed.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZENDAVO.CBedList;
using ZENDAVO.DrameTia;
using ZENDAVO.HIS;
using MainRun = MainProgramTests.MainRun;

// HIS settings and download (014) as the main program joins them: frmMain runs as Program.Main runs it (输入密码 off,
// beds 201-203 numbered 001-003), HIS设置 shows the settings screen in it, 保存 hands the connection to frmMain and
// HIS刷新 downloads. The HIS database is the PostgreSQL stand-in (stubs/his/start.sh starts it and prints the ODBC
// connection string; CI passes it in ZENDAVO_HIS_CONN).
public class HisTests : IDisposable
{
    /// <summary>
    /// The default connection string is used only when ZENDAVO_HIS_CONN is unset.
    /// </summary>
    static readonly string ConnStr = Environment.GetEnvironmentVariable("ZENDAVO_HIS_CONN")
        ?? "Driver={PostgreSQL Unicode};Server=127.0.0.1;Port=55432;Database=his;Uid=his;Pwd=his;";

    /// <summary>
    /// Settings from before the test, written back to GSysPara.SysPara in Dispose.
    /// </summary>
    readonly GSysPara.TSysParaData FOld;

    public HisTests()
    {
        ProgramDir.Use();
        FOld = GSysPara.SysPara;
        GSysPara.TSysParaData p = FOld;
        p.HostData.ShowPwd = false;
        // Three beds, 201 to 203, with bed numbers three characters long.
        p.BedLayout.Begin_BedNo = 201; p.BedLayout.End_BedNo = 203; p.BedLayout.BedLen = 3;
        p.HisConn.DataSource = 0; p.HisConn.ConnStr = ConnStr; p.HisConn.ReadFrequency = 1;
        GSysPara.SysPara = p;
        Sql(false, "delete from Patient"); Sql(false, "delete from EtnBed");    // no other bed may be numbered 001-003
        // The bed number is "00" + (etn − 200): 201 → "001", 203 → "003".
        for (short etn = 201; etn <= 203; etn++)
            Sql(false, "insert into EtnBed (EtnCode, BedNo) values (@E, @B)", "@E", etn, "@B", "00" + (etn - 200));
    }

    public void Dispose()
    {
        GSysPara.SysPara = FOld;
        Sql(false, "delete from Patient"); Sql(false, "delete from EtnBed");
    }

    /// <summary>
    /// With scalar set, returns ExecuteScalar's first value; otherwise returns ExecuteNonQuery's
    /// row count as a boxed int.
    /// </summary>
    static object Sql(bool scalar, string sql, params object[] nameValues)
    {
        using (SqlCeCommand cmd = new SqlCeCommand(sql, DbOprt.Conn))
        {
            for (int i = 0; i < nameValues.Length; i += 2)
                cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
            return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Calls a non-public instance handler by name with a null sender. A misspelt name makes
    /// GetMethod return null, and Invoke then throws.
    /// </summary>
    static void Click(object o, string handler)
    {
        o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
    }

    // HIS设置 in the main window: the mapping filled in as a user does, HIS on in bed or ID mode, then 保存.
    static void SaveSettings(MainRun run, bool bedMode)
    {
        // run.Ui runs the function on the UI thread and hands back its result, so actions with no
        // result return 0.
        run.Ui(() =>
        {
            Click(run.Frm, "tsmiHisSets_Click");
            // Single throws unless the settings screen put exactly one CHisContainer in pnlClient.
            Control cntr = run.Frm.Controls.Find("pnlClient", true)[0].Controls.OfType<CHisContainer>().Single();
            string[] map = { "tbPatID", "pat_id", "tbPatName", "pat_name", "tbPatSex", "sex", "tbPatAge", "birth_date",
                "tbNurseLevel", "care_level", "tbBedNo", "bed_no", "tbInTime", "admit_time", "tbDoctorName", "doctor",
                "tbNurseName", "nurse", "tbDiagnosis", "diagnosis", "tbTableName", "his_patient", "tbFilter", "ward='NK1'" };
            // map holds pairs of text box name and HIS column, so tbPatAge gets birth_date.
            for (int i = 0; i < map.Length; i += 2)
                cntr.Controls.Find(map[i], true)[0].Text = map[i + 1];
            ((CheckBox)cntr.Controls.Find("chkHis", true)[0]).Checked = true;
            ((ComboBox)cntr.Controls.Find("cmbBedMode", true)[0]).SelectedIndex = bedMode ? 1 : 0;
            ((Button)cntr.Controls.Find("btnSave", true)[0]).PerformClick();
            return 0;
        });
    }

    [Fact]
    public void Settings_screen_saves_mapping_and_scripts_and_shows_them_again()
    {
        using (MainRun run = new MainRun())
        {
            SaveSettings(run, true);
            string select = "select pat_id as PatID, pat_name as PatName, sex as PatSex, birth_date as PatAge, care_level as NurseLevel, "
                + "bed_no as BedNo, doctor as DoctorName, nurse as NurseName, diagnosis as Diagnosis, admit_time as InTime from his_patient ";
            // BedScript ends with the filter as typed. HisScript wraps the filter in parentheses
            // and ends with "pat_id=", ready for an ID to be appended.
            Assert.Equal(select + "where ward='NK1'", File.ReadAllText(GFun.GetDataDir() + "BedScript.txt"));
            Assert.Equal(select + "where (ward='NK1') and pat_id=", File.ReadAllText(GFun.GetDataDir() + "HisScript.txt"));
            Assert.True(HisData.FieldExist(HisData.Para, "DoctorName"));
            Assert.False(HisData.FieldExist(HisData.Para, "DietType"));
            // Checked on frmMain's own settings, which 保存 updated.
            Assert.True(run.Frm.SysInfo.HisConn.IsHis && run.Frm.SysInfo.HisConn.BedMode);
            Assert.Equal("birth_date", run.Ui(() =>
            {
                // A new container loads the saved mapping, so its age box shows birth_date again.
                using (CHisContainer again = new CHisContainer())
                    return again.Controls.Find("tbPatAge", true)[0].Text;
            }));
        }
    }

    [Fact]
    public void Download_puts_HIS_patients_on_local_beds_clears_the_bed_HIS_lacks_and_refreshes_by_id()
    {
        // Inserted before the main window starts, so bed 203's tile shows this patient from the
        // start.
        TPatData gone = TPatData.Create();
        gone.PatID = "ZY900"; gone.PatName = "出院"; gone.EtnCode = 203;
        DbOprt.InsertPatInfo(gone);
        using (MainRun run = new MainRun())
        {
            // Finds the tile for one extension. Single throws if no tile, or more than one, has
            // that code.
            Func<short, BedCtrl> tile = etn => run.Frm.FBedList.Controls.Find("pnlBedList", true)[0].Controls.OfType<BedCtrl>().Single(b => b.EtnCode == etn);
            Assert.Equal("ZY900", run.Ui(() => tile(203).ID));

            // bed mode: HIS beds "1" and "02" are 001 and 002 here; 05 is in another ward
            SaveSettings(run, true);
            run.Ui(() => { Click(run.Frm, "tsmiHisRefresh_Click"); return 0; });
            // Polls until bed 201 holds ZY001 and bed 203's tile is empty, because HIS has nobody
            // on that bed.
            run.WaitFor(() => "ZY001".Equals(Sql(true, "select PatID from Patient where EtnCode=201")) && tile(203).ID == "", "bed-mode download");
            Assert.Equal("李梅", run.Ui(() => Sql(true, "select PatName from Patient where EtnCode=202")));
            // Neither ZY003 nor the removed ZY900 may be stored locally after the download.
            Assert.Equal(0, run.Ui(() => Sql(true, "select count(*) from Patient where PatID='ZY003' or PatID='ZY900'")));
            Assert.Equal("张三", run.Ui(() => tile(201).PatName));

            // ID mode: each local patient read again from HIS by PatID
            run.Ui(() => Sql(false, "update Patient set PatName=@N where PatID=@P", "@N", "改名", "@P", "ZY001"));
            SaveSettings(run, false);
            run.Ui(() => { Click(run.Frm, "tsmiHisRefresh_Click"); return 0; });
            run.WaitFor(() => "张三".Equals(Sql(true, "select PatName from Patient where PatID='ZY001'")), "ID-mode download");
        }
    }

    [Fact]
    public void Sync_settings_are_saved_shown_again_and_upload_follows_the_switch()
    {
        using (MainRun run = new MainRun())
        {
            Func<Control, string, Control> find = (c, name) => c.Controls.Find(name, true)[0];
            run.Ui(() =>
            {
                Click(run.Frm, "tsmiSync_Click");                // 安装设置 > 同步服务器设置
                CSyncData sync = find(run.Frm, "pnlClient").Controls.OfType<CSyncData>().Single();
                ((CheckBox)find(sync, "chkOpenSync")).Checked = true;
                find(sync, "tbDeptID").Text = "NK1";
                ((Button)find(sync, "btnSave")).PerformClick();
                return 0;
            });
            // Read from the saved settings rather than from the screen, so these checks test what
            // 保存 stored.
            GSysPara.THisConn saved = GSysPara.SysPara.HisConn;  // read back from Data\SysPara.xml
            Assert.True(saved.OpenSync);
            Assert.Equal("NK1", saved.Nurse_Unit_Code);
            run.Ui(() =>
            {
                using (CSyncData again = new CSyncData())
                {
                    CheckBox open = (CheckBox)find(again, "chkOpenSync");
                    // A new screen shows the saved state. Upload is enabled only while chkOpenSync
                    // is checked, and unchecking it disables the button.
                    Assert.True(open.Checked && find(again, "btnUpload").Enabled);
                    Assert.Equal("NK1", find(again, "tbDeptID").Text);
                    open.Checked = false;
                    Assert.False(find(again, "btnUpload").Enabled);
                }
                return 0;
            });
        }
    }
}

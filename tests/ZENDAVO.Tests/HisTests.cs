using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZENDAVO.DrameTia;
using ZENDAVO.HIS;

// HIS settings screen and the HIS download job against the PostgreSQL stand-in (stubs/his/start.sh
// starts it and prints the ODBC connection string; CI passes it in ZENDAVO_HIS_CONN).
public class HisTests
{
    // The main window as the download job reaches it: GFun.ReflectionMain finds the open form named frmMain.
    class frmMain : Form
    {
        public readonly List<string> Cleared = new List<string>();
        public void His_ClearBed(string BedNo) { Cleared.Add(BedNo); }
        public void His_UpdateBedUI(TPatData info) { }
    }

    static readonly string ConnStr = Environment.GetEnvironmentVariable("ZENDAVO_HIS_CONN")
        ?? "Driver={PostgreSQL Unicode};Server=127.0.0.1;Port=55432;Database=his;Uid=his;Pwd=his;";

    public HisTests() { ProgramDir.Use(); }

    static object Sql(bool scalar, string sql, params object[] nameValues)
    {
        using (SqlCeCommand cmd = new SqlCeCommand(sql, DbOprt.Conn))
        {
            for (int i = 0; i < nameValues.Length; i += 2)
                cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
            return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
        }
    }

    // Fills the HIS settings screen's boxes as a user does and presses 保存.
    static void SaveMapping()
    {
        using (Form frm = new Form())
        {
            CHisContainer cntr = new CHisContainer();
            frm.Controls.Add(cntr);
            frm.Show();
            string[] map = { "tbPatID", "pat_id", "tbPatName", "pat_name", "tbPatSex", "sex", "tbPatAge", "birth_date",
                "tbNurseLevel", "care_level", "tbBedNo", "bed_no", "tbInTime", "admit_time", "tbDoctorName", "doctor",
                "tbNurseName", "nurse", "tbDiagnosis", "diagnosis", "tbTableName", "his_patient", "tbFilter", "ward='NK1'" };
            for (int i = 0; i < map.Length; i += 2)
                cntr.Controls.Find(map[i], true)[0].Text = map[i + 1];
            ((Button)cntr.Controls.Find("btnSave", true)[0]).PerformClick();
        }
    }

    [Fact]
    public void Settings_screen_saves_mapping_and_scripts_and_shows_them_again()
    {
        SaveMapping();
        string select = "select pat_id as PatID, pat_name as PatName, sex as PatSex, birth_date as PatAge, care_level as NurseLevel, "
            + "bed_no as BedNo, doctor as DoctorName, nurse as NurseName, diagnosis as Diagnosis, admit_time as InTime from his_patient ";
        Assert.Equal(select + "where ward='NK1'", File.ReadAllText(GFun.GetDataDir() + "BedScript.txt"));
        Assert.Equal(select + "where (ward='NK1') and pat_id=", File.ReadAllText(GFun.GetDataDir() + "HisScript.txt"));
        Assert.True(HisData.FieldExist(HisData.Para, "DoctorName"));
        Assert.False(HisData.FieldExist(HisData.Para, "DietType"));
        using (CHisContainer again = new CHisContainer())
            Assert.Equal("birth_date", again.Controls.Find("tbPatAge", true)[0].Text);
    }

    [Fact]
    public void Download_puts_HIS_patients_on_local_beds_clears_the_bed_HIS_lacks_and_refreshes_by_id()
    {
        SaveMapping();
        frmMain main = new frmMain();
        try
        {
            Sql(false, "delete from Patient"); Sql(false, "delete from EtnBed");    // no other bed may be numbered 001-003
            for (short etn = 201; etn <= 203; etn++)
                Sql(false, "insert into EtnBed (EtnCode, BedNo) values (@E, @B)", "@E", etn, "@B", "00" + (etn - 200));
            TPatData gone = TPatData.Create();
            gone.PatID = "ZY900"; gone.PatName = "出院"; gone.EtnCode = 203;
            DbOprt.InsertPatInfo(gone);
            main.Show();

            GSysPara.THisConn conn = GSysPara.SysPara.HisConn;
            conn.IsHis = true; conn.ReadFrequency = 1; conn.DataSource = 0; conn.ConnStr = ConnStr; conn.BedMode = true;
            using (CHisDownData down = new CHisDownData(conn, 3))
            {
                down.RefreshHIS();      // bed mode: HIS beds "1" and "02" are 001 and 002 here; 05 is in another ward
                Assert.Equal("ZY001", Sql(true, "select PatID from Patient where EtnCode=201"));
                Assert.Equal("李梅", Sql(true, "select PatName from Patient where EtnCode=202"));
                Assert.Equal(0, Sql(true, "select count(*) from Patient where PatID='ZY003'"));
                Assert.Contains("003", main.Cleared);
                Assert.DoesNotContain("001", main.Cleared);
                Assert.DoesNotContain("002", main.Cleared);

                Sql(false, "update Patient set PatName=@N where PatID=@P", "@N", "改名", "@P", "ZY001");
                conn.BedMode = false;
                down.HisInfo = conn;
                down.RefreshHIS();      // ID mode: each local patient read again from HIS by PatID
                Assert.Equal("张三", Sql(true, "select PatName from Patient where PatID='ZY001'"));
            }
        }
        finally
        {
            main.Close();
            Sql(false, "delete from Patient where EtnCode between 201 and 203");
            Sql(false, "delete from EtnBed where EtnCode between 201 and 203");
        }
    }
}

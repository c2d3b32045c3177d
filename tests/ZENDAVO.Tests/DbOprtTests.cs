using System;
using System.Data.SqlServerCe;
using System.IO;
using Xunit;
using ZENDAVO.DrameTia;

// The local database job (DbOprt over the SqlServerCe stand-in).
public class DbOprtTests : IDisposable
{
    /// <summary>
    /// Runs before any test touches DbOprt.Conn.
    /// </summary>
    public DbOprtTests() { ProgramDir.Use(); }

    public void Dispose()
    {
        // Deletes only the 100 to 1999 range that the tests write, so rows with other codes in
        // these tables are kept.
        foreach (string t in new[] { "TalkLog", "EtnBed", "Patient" })
            Scalar("delete from " + t + " where EtnCode between 100 and 1999");
    }

    static object Scalar(string sql, params object[] nameValues)
    {
        using (SqlCeCommand cmd = new SqlCeCommand(sql, DbOprt.Conn))
        {
            for (int i = 0; i < nameValues.Length; i += 2)
                cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
            return cmd.ExecuteScalar();
        }
    }

    /// <summary>
    /// Reads one TalkLog column for the given extension. If the code has several rows,
    /// ExecuteScalar returns the first one's value.
    /// </summary>
    static object Col(short etn, string col) { return Scalar("select " + col + " from TalkLog where EtnCode=@E", "@E", etn); }

    [Fact]
    public void New_LocDB_is_created_from_the_schema_with_the_default_LED_row()
    {
        Assert.NotNull(DbOprt.Conn);
        Assert.True(File.Exists(Path.Combine(ProgramDir.Dir, "Data", "LocDB.sdf")));
        // Compared as (byte)8 because a boxed int 8 would not equal the boxed byte the column
        // returns.
        Assert.Equal((byte)8, Scalar("select Width from LedPara where Addr=0"));
        Assert.IsType<int>(Scalar("select count(*) from EtnBed"));
    }

    [Fact]
    public void Call_is_logged_started_picked_up_stopped_and_a_bed_call_cleared()
    {
        Assert.True(DbOprt.RecordStart(101, false, DbOprt.TRecordType.CommEtn, "01", "一病房"));
        Assert.Equal("分机呼叫主机", Col(101, "CallFlag"));
        DateTime start = DateTime.MinValue;
        // GetStartTime is the pickup step: it fills start, and it also sets PickupTime, as the
        // next two checks show.
        Assert.True(DbOprt.GetStartTime(101, 0, ref start));
        Assert.Equal(start, Col(101, "StartTime"));
        Assert.IsType<DateTime>(Col(101, "PickupTime"));
        Assert.True(DbOprt.RecordStop(101, 0));
        Assert.IsType<DateTime>(Col(101, "StopTime"));
        // A second stop on the same call returns false.
        Assert.False(DbOprt.RecordStop(101, 0));

        Assert.True(DbOprt.RecordStart(102, false, DbOprt.TRecordType.CommEtn, "02", "一病房"));
        // An unanswered call is cleared rather than stopped: ClearTime is set and StopTime stays
        // null.
        Assert.True(DbOprt.Clear_Bed(102));
        Assert.IsType<DateTime>(Col(102, "ClearTime"));
        Assert.Equal(DBNull.Value, Col(102, "StopTime"));
        Assert.False(DbOprt.Clear_Bed(102));
    }

    [Fact]
    public void Restart_closes_open_calls_and_old_calls_are_deleted_after_180_days()
    {
        DateTime t = DateTime.MinValue;
        DbOprt.RecordStart(111, false, DbOprt.TRecordType.CommEtn, "11", "");   // picked up, never hung up
        DbOprt.GetStartTime(111, 0, ref t);
        DbOprt.RecordStart(112, false, DbOprt.TRecordType.CommEtn, "12", "");   // never answered
        DbOprt.RecordStart(113, false, DbOprt.TRecordType.CommEtn, "13", "");   // finished
        DbOprt.RecordStop(113, 0);
        // Expected outcome: 111, which was picked up, gets a StopTime; 112, never answered, gets a
        // ClearTime; 113, already stopped, is left alone.
        DbOprt.ResetUnexpectedRecord();
        Assert.IsType<DateTime>(Col(111, "StopTime"));
        Assert.Equal(DBNull.Value, Col(111, "ClearTime"));
        Assert.IsType<DateTime>(Col(112, "ClearTime"));
        Assert.Equal(DBNull.Value, Col(112, "StopTime"));
        Assert.Equal(DBNull.Value, Col(113, "ClearTime"));

        DateTime today = DateTime.Today;
        string ins = "insert into TalkLog (EtnCode,CallFlag,EtnType,StartTime) values (@E,'x',0,@T)";
        // today − 181 days + 23.9 h is six minutes before today − 180 days, so this row falls past
        // the cutoff and is deleted. The row at exactly today − 180 days is kept.
        Scalar(ins, "@E", (short)121, "@T", today.AddDays(-181).AddHours(23.9));
        Scalar(ins, "@E", (short)122, "@T", today.AddDays(-180));
        Assert.True(DbOprt.DeleteOver180Rec());
        Assert.Equal(0, Scalar("select count(*) from TalkLog where EtnCode=121"));
        Assert.Equal(1, Scalar("select count(*) from TalkLog where EtnCode=122"));
        Assert.Equal(1, Scalar("select count(*) from TalkLog where EtnCode=113"));
    }

    [Fact]
    public void Beds_reset_to_their_codes_and_a_patient_reads_back_with_a_packed_age()
    {
        Scalar("delete from EtnBed");        // SetBedToOri renumbers every bed: the program's own are added again at its next start
        Scalar("insert into EtnBed (EtnCode,BedNo) values (107,'x'),(1234,'y')");
        // The return value is the number of beds renumbered. Each code is padded to the given
        // width of 4: 107 → "0107", and 1234 stays "1234".
        Assert.Equal(Scalar("select count(*) from EtnBed"), DbOprt.SetBedToOri(4));
        Assert.Equal("0107", Scalar("select BedNo from EtnBed where EtnCode=107"));
        Assert.Equal("1234", Scalar("select BedNo from EtnBed where EtnCode=1234"));

        // The age value 30512 is expected to come back through GetPatInfo unchanged.
        Scalar("insert into Patient (PatID,PatName,PatAge,EtnCode,InTime,NurseLevel,Insurance) values ('P107','张三',30512,107,@T,1,'医保')", "@T", DateTime.Now);
        TPatData pat = DbOprt.GetPatInfo("P107");
        Assert.Equal(30512, pat.PatAge);
        Assert.Equal("医保", pat.Insurance);
    }
}

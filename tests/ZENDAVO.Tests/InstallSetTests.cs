using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CDevice.Host;
using Xunit;
using ZENDAVO.CInstallSet;
using ZENDAVO.DrameTia;
using InstallSetTestHost;

// The main window as the install-settings code reaches it by name (GFun.GetOpenForm("frmMain")):
// its host link FHost, and the two calls 017 makes into it (005's frmMain does the same with them).
namespace InstallSetTestHost
{
    public class frmMain : Form
    {
        public CHostComm FHost;
        public GSysPara.TSysParaData Saved;
        public void SaveInstallSetInfo(GSysPara.TSysParaData info) { Saved = info; }
        public void ShowSetCodeResult(TEtnType etnType, short code)
        {
            foreach (Control c in Controls) if (c is CInstallCntr) ((CInstallCntr)c).ShowSetCodeResult(etnType, code);
        }
    }
}

// Install settings (017) on a LocDB made by DbOprt; a TCP listener plays the host device on the
// CDevice.SerialPort stand-in's line (answers 07 with AA, records every byte CHostComm sends).
public class InstallSetTests : IDisposable
{
    readonly frmMain main;
    TcpListener host;
    readonly List<byte> got = new List<byte>();

    public InstallSetTests()
    {
        ProgramDir.Use();
        Q("delete from EtnBed"); Q("delete from EtnRoom");
        for (short i = 1; i <= 4; i++)
            Q("insert into EtnBed (EtnCode,BedNo) values (@E,@B)", "@E", i, "@B", i.ToString("00"));
        main = new frmMain();
        main.Show();
    }

    public void Dispose()
    {
        if (main.FHost != null) { main.FHost.Goto_Close(); main.FHost.Dispose(); }    // as frmMain closes it: no timer reconnects later
        if (host != null) host.Stop();
        Environment.SetEnvironmentVariable("ZENDAVO_SERIAL", null);
        main.Dispose();
        Q("delete from EtnBed"); Q("delete from EtnRoom"); Q("delete from LedPara where Addr<>0");
    }

    static object Q(string sql, params object[] p)
    {
        using (SqlCeCommand cmd = new SqlCeCommand(sql, DbOprt.Conn))
        {
            for (int i = 0; i < p.Length; i += 2) cmd.Parameters.AddWithValue((string)p[i], p[i + 1]);
            return cmd.ExecuteScalar();
        }
    }

    static T F<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static void Call(object o, string name, params object[] args)
    {
        foreach (MethodInfo m in o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance))
            if (m.Name == name && m.GetParameters().Length == args.Length) { m.Invoke(o, args); return; }
    }

    static void Click(object o, string handler) { Call(o, handler, null, EventArgs.Empty); }

    // Acts on a modal dialog of type T once it is open, from inside its message loop.
    static void OnDialog<T>(Action<T> act) where T : Form
    {
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
                if (f is T && f.Visible) { t.Stop(); t.Dispose(); act((T)f); return; }
        };
        t.Start();
    }

    static void Shown(Form f) { f.Show(); for (int i = 0; i < 5; i++) { Application.DoEvents(); Thread.Sleep(20); } }

    void StartHost()
    {
        host = new TcpListener(IPAddress.Loopback, 0);
        host.Start();
        Environment.SetEnvironmentVariable("ZENDAVO_SERIAL", "COM3=" + ((IPEndPoint)host.LocalEndpoint).Port);
        new Thread(() =>
        {
            try
            {
                while (true)
                    using (TcpClient c = host.AcceptTcpClient())
                    {
                        NetworkStream s = c.GetStream();
                        byte[] b = new byte[256];
                        int n;
                        while ((n = s.Read(b, 0, b.Length)) > 0)
                        {
                            lock (got) for (int i = 0; i < n; i++) got.Add(b[i]);
                            if (Array.IndexOf(b, (byte)0x07, 0, n) >= 0) s.Write(new byte[] { 0xAA, 0xCD, 0xCE }, 0, 3);
                        }
                    }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        main.FHost = new CHostComm(main);
        Assert.True(HostGot(0x07));
    }

    bool HostGot(params byte[] seq)
    {
        for (int t = 0; t < 200; t++)
        {
            lock (got)
                for (int i = 0; i + seq.Length <= got.Count; i++)
                {
                    int k = 0;
                    while (k < seq.Length && got[i + k] == seq[k]) k++;
                    if (k == seq.Length) { got.RemoveRange(0, i + k); return true; }
                }
            Application.DoEvents();
            Thread.Sleep(50);
        }
        return false;
    }

    CEtnSetCode SetCodePage()
    {
        CInstallCntr cntr = new CInstallCntr();
        main.Controls.Add(cntr);
        cntr.ShowEtnSetCode(TSetMode.CommEtn, new TLayoutBed { BedWidth = 100, BedHeight = 66, BedMargin = 2 }, 2);
        return (CEtnSetCode)cntr.Controls[0];
    }

    [Fact]
    public void Settings_page_is_saved_to_the_main_window_and_bed_numbers_refitted()
    {
        CInstallCntr cntr = new CInstallCntr();
        main.Controls.Add(cntr);
        CInstallHome home = (CInstallHome)cntr.Controls[0];
        F<TextBox>(home, "tbBegin_BedNo").Text = "1";
        F<TextBox>(home, "tbEnd_BedNo").Text = "120";
        F<ComboBox>(home, "cmbColumns").Text = "12";
        Click(home, "btnSave_Click");
        Assert.Equal(120, main.Saved.BedLayout.End_BedNo);
        Assert.Equal(12, main.Saved.BedLayout.Width);
        Assert.Equal(3, main.Saved.BedLayout.BedLen);
        Assert.Equal("001", Q("select BedNo from EtnBed where EtnCode=1"));
    }

    [Fact]
    public void Rooms_are_added_renumbered_with_their_beds_and_the_last_deleted()
    {
        using (frmRoomSet set = new frmRoomSet(TRoomSetMode.Room, 2, true, true))
        {
            Shown(set);
            OnDialog<frmRoomEdit>(d => { F<TextBox>(d, "tbRoomName").Text = "一病房"; Click(d, "btnOK_Click"); });
            Call(set, "AddRoom");
            OnDialog<frmRoomEdit>(d => { F<TextBox>(d, "tbRoomEtn").Text = "6"; F<TextBox>(d, "tbRoomName").Text = "六病房"; Click(d, "btnOK_Click"); });
            Call(set, "AddRoom");
            Assert.Equal("一病房", Q("select RoomName from EtnRoom where EtnCode=1"));
            Assert.Equal("六病房", Q("select RoomName from EtnRoom where EtnCode=6"));

            Q("update EtnBed set RoomEtn=1, RoomName='一病房' where EtnCode<=2");
            DataGridView g = F<DataGridView>(set, "dgvRoomInfo");
            g.ClearSelection(); g.Rows[0].Selected = true;
            OnDialog<frmRoomEdit>(d => { F<TextBox>(d, "tbRoomEtn").Text = "5"; F<TextBox>(d, "tbRoomName").Text = "五病房"; Click(d, "btnOK_Click"); });
            Call(set, "ModifyRoom");
            Assert.Equal(2, Q("select count(*) from EtnBed where RoomEtn=5 and RoomName='五病房'"));

            Call(set, "DelRoom");
            Assert.Equal(1, Q("select count(*) from EtnRoom"));
            Assert.Equal(1, Q("select count(*) from EtnRoom where EtnCode=5"));
        }
    }

    [Fact]
    public void Beds_are_linked_to_a_picked_room_and_cleared()
    {
        Q("insert into EtnRoom (EtnCode,RoomName) values (3,'三病房')");
        using (frmRoomRelated f = new frmRoomRelated())
        {
            Shown(f);
            DataGridView g = F<DataGridView>(f, "dgvRoomInfo");
            g.ClearSelection(); g.Rows[0].Selected = true; g.Rows[3].Selected = true;
            OnDialog<frmSelectRoom>(d => { Click(d, "btnOK_Click"); });
            Click(f, "btnRelated_Click");
            Assert.Equal(2, Q("select count(*) from EtnBed where RoomEtn=3 and RoomName='三病房'"));
            Assert.Equal(-1, Convert.ToInt32(Q("select RoomEtn from EtnBed where EtnCode=2")));

            // beds 02 and 03 were never linked: their room from the join is null
            g.SelectAll();
            Click(f, "btnClear_Click");
            Assert.Equal(0, Q("select count(*) from EtnBed where RoomEtn=3 or RoomName<>''"));
        }
    }

    [Fact]
    public void Bed_number_is_edited_and_a_bed_hidden()
    {
        using (frmResetBedNo f = new frmResetBedNo(2))
        {
            Shown(f);
            DataGridView g = F<DataGridView>(f, "dgvBedNo");
            g.ClearSelection(); g.Rows[1].Selected = true;
            OnDialog<frmInputBox>(d => { F<TextBox>(d, "tbInput").Text = "9"; Click(d, "btnOK_Click"); });
            Call(f, "ModifyBedNo");
            Assert.Equal("09", Q("select BedNo from EtnBed where EtnCode=2"));

            int col = 0;
            while (g.Columns[col].DataPropertyName != "ShowBed") col++;
            Call(f, "dgvBedNo_CellClick", null, new DataGridViewCellEventArgs(col, 1));
            Assert.Equal(false, Q("select ShowBed from EtnBed where EtnCode=2"));
            Assert.Equal(true, Q("select ShowBed from EtnBed where EtnCode=1"));
        }
    }

    [Fact]
    public void Set_code_page_lists_tiles_and_the_new_code_goes_to_the_host_and_marks_its_tile()
    {
        StartHost();
        CEtnSetCode page = SetCodePage();
        FlowLayoutPanel tiles = F<FlowLayoutPanel>(page, "pnlBedList");
        Assert.Equal(4, tiles.Controls.Count);
        Assert.False(((CEtn)tiles.Controls[2]).BedExist);

        using (frmNoSrnSetCode dlg = new frmNoSrnSetCode(9, TSetMode.CommEtn))
        {
            Shown(dlg);
            F<TextBox>(dlg, "tbEtnCode").Text = "3";
            Click(dlg, "btnSave_Click");
        }
        Assert.True(HostGot(0x2A, 3));
        Assert.True(((CEtn)tiles.Controls[2]).BedExist);
        Assert.Equal(true, Q("select BedExist from EtnBed where EtnCode=3"));
        Assert.Equal(false, Q("select BedExist from EtnBed where EtnCode=2"));
    }

    [Fact]
    public void Broadcast_flags_are_sent_to_the_host_and_saved()
    {
        StartHost();
        CEtnSetCode page = SetCodePage();
        CEtn tile = (CEtn)F<FlowLayoutPanel>(page, "pnlBedList").Controls[1];
        Click(tile, "tsmiSetToBcst_Click");
        Assert.True(HostGot(0x23, 2));
        Assert.Equal(true, Q("select BedBcstExist from EtnBed where EtnCode=2"));
        Click(tile, "tsmiSetToComm_Click");
        Assert.True(HostGot(0x22, 2));
        Assert.Equal(false, Q("select BedBcstExist from EtnBed where EtnCode=2"));

        Click(tile, "tsmiSetToBcst_Click");
        Click(page, "btnClearAllBcst_Click");
        Assert.True(HostGot(0x0B));
        Assert.Equal(0, Q("select count(*) from EtnBed where BedBcstExist=1"));
    }

    [Fact]
    public void Led_boards_are_added_and_changed_in_LedPara()
    {
        using (frmLedInfoSet f = new frmLedInfoSet())
        {
            Shown(f);
            F<ComboBox>(f, "cmbAddr").SelectedIndex = 7;
            F<ComboBox>(f, "cmbWidth").Text = "10";
            F<ComboBox>(f, "cmbHeight").Text = "1";
            Click(f, "btnAdd_Click");
            Assert.Equal((byte)10, Q("select Width from LedPara where Addr=7"));

            DataGridView g = F<DataGridView>(f, "dgvLed");
            g.ClearSelection(); g.Rows[1].Selected = true;
            F<ComboBox>(f, "cmbAddr").SelectedIndex = 9;
            F<ComboBox>(f, "cmbHeight").Text = "2";
            Click(f, "btnModify_Click");
            Assert.Equal(0, Q("select count(*) from LedPara where Addr=7"));
            Assert.Equal((byte)2, Q("select Height from LedPara where Addr=9"));
            Assert.Equal((byte)8, Q("select Width from LedPara where Addr=0"));
        }
    }
}

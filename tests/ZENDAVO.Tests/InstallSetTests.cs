/*
 * Exercises the install-settings screens end to end: it clicks their private handlers through
 * reflection, then checks the rows left in the SQL CE tables and the frames the runner's device
 * receives. The constructor gives each test a fixed layout of four beds, and Dispose undoes it.
 * Modal dialogs are handled by UI-thread timers that poll the open forms and act from inside the
 * dialog's own message loop. A click that opens a dialog therefore returns only after the timer's
 * action has closed it. Failures inside a dialog are carried out of the UI thread and rethrown on
 * the test thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZENDAVO.CInfoPanel.VarDefine;
using ZENDAVO.CInstallSet;
using ZENDAVO.DrameTia;
using MainRun = MainProgramTests.MainRun;

// Install settings (017) as the main program opens them: frmMain runs as Program.Main runs it (with 输入密码 off and
// beds 1-4), 系统设置 shows the page in it, and its buttons open the dialogs; the host is the runner's TCP device.
public class InstallSetTests : IDisposable
{
    /// <summary>
    /// Settings as they were before the test; Dispose puts them back, so later tests see the
    /// original layout and password option.
    /// </summary>
    readonly GSysPara.TSysParaData FOld;

    public InstallSetTests()
    {
        ProgramDir.Use();
        FOld = GSysPara.SysPara;
        GSysPara.TSysParaData p = FOld;
        p.HostData.ShowPwd = false;
        p.BedLayout.Begin_BedNo = 1;
        p.BedLayout.End_BedNo = 4;
        GSysPara.SysPara = p;
        Q("delete from EtnBed"); Q("delete from EtnRoom");
        // Beds 1 to 4 get the bed numbers 01 to 04 and no room; the grid row positions used below
        // rely on these rows.
        for (short i = 1; i <= 4; i++)
            Q("insert into EtnBed (EtnCode,BedNo) values (@E,@B)", "@E", i, "@B", i.ToString("00"));
    }

    public void Dispose()
    {
        GSysPara.SysPara = FOld;
        // LedPara rows with address 0 are kept, because the LED test expects that board to remain
        // with width 8.
        Q("delete from EtnBed"); Q("delete from EtnRoom"); Q("delete from LedPara where Addr<>0");
    }

    /// <summary>
    /// Parameters come in name/value pairs, so p must have an even length. ExecuteScalar returns
    /// the first column of the first row, so counts and single values compare directly, and null
    /// when no row comes back.
    /// </summary>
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
        // Reads a private instance field of the object's own type, which is how the tests reach
        // designer-created controls; a wrong name makes GetField return null and the call throw.
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static void Call(object o, string name, params object[] args)
    {
        // Takes the first method with the given name and argument count, public or not; when none
        // matches, nothing is called and no error is raised.
        foreach (MethodInfo m in o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
            if (m.Name == name && m.GetParameters().Length == args.Length) { m.Invoke(o, args); return; }
    }

    /// <summary>
    /// Handlers are called the way the designer wires them, with a null sender and empty event
    /// args.
    /// </summary>
    static void Click(object o, string handler) { Call(o, handler, null, EventArgs.Empty); }

    /// <summary>
    /// Depth-first: each control is checked before its children, and its children before its later
    /// siblings, so the first match in Controls order wins.
    /// </summary>
    static T Find<T>(Control root) where T : Control
    {
        foreach (Control c in root.Controls)
        {
            T t = c as T ?? Find<T>(c);
            if (t != null) return t;
        }
        return null;
    }

    // Acts on a modal dialog of type T once it is open, from inside its message loop.
    static void OnDialog<T>(Action<T> act) where T : Form { Watch(f => f is T, f => act((T)f)); }

    /// <summary>
    /// A WinForms timer ticks on the UI thread's message loop, which a modal dialog keeps running,
    /// so polling every 50 ms reaches a dialog that ShowDialog is blocked on.
    /// </summary>
    static Timer Watch(Func<Form, bool> which, Action<Form> act)
    {
        Timer t = new Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            // Only visible forms count. The timer is stopped and disposed before act runs, so act
            // runs once even if it opens another dialog.
            foreach (Form f in Application.OpenForms)
                if (which(f) && f.Visible) { t.Stop(); t.Dispose(); act(f); return; }
        };
        t.Start();
        return t;
    }

    // Clicks a button of the page that first asks whether to save changes (CheckSaveState), and answers 否.
    static void ClickPage(CInstallHome home, string handler)
    {
        // Disposing the watcher once the click returns means a page that asked nothing leaves no
        // timer behind to answer a later message box.
        using (Watch(f => f.GetType().Name == "MessageBoxForm", f => f.DialogResult = DialogResult.No))
            Click(home, handler);
    }

    // 系统设置 in the main window: the install page.
    static CInstallHome Home(MainRun run)
    {
        return run.Ui(() => { Click(run.Frm, "btnSysSet_Click"); return Find<CInstallHome>(run.Frm); });
    }

    // Clicks the page's button that opens dialog T and runs act in it; the dialog is closed after act.
    static void InDialog<T>(MainRun run, string handler, Action<T> act) where T : Form
    {
        CInstallHome home = Home(run);
        Exception err = run.Ui(() =>
        {
            Exception e = null;
            // An exception from act is kept rather than thrown out of the tick handler, and the
            // dialog is closed either way, so its modal loop ends and the click returns.
            OnDialog<T>(d => { try { act(d); } catch (Exception x) { e = x; } d.Close(); });
            ClickPage(home, handler);
            return e;
        });
        // Rethrown off the UI thread with the original as inner exception, so the failing assert
        // inside the dialog is reported.
        if (err != null) throw new Exception(err.Message, err);
    }

    // 分机设号: the main window enters bed set-code state and the page shows a tile a bed.
    static CEtnSetCode SetCodePage(MainRun run)
    {
        CInstallHome home = Home(run);
        return run.Ui(() => { ClickPage(home, "btnEtnSetCode_Click"); return Find<CEtnSetCode>(run.Frm); });
    }

    [Fact]
    public void Settings_page_is_saved_to_the_main_window_and_bed_numbers_refitted()
    {
        using (MainRun run = new MainRun())
        {
            CInstallHome home = Home(run);
            run.Ui(() =>
            {
                F<TextBox>(home, "tbBegin_BedNo").Text = "1";
                F<TextBox>(home, "tbEnd_BedNo").Text = "120";
                F<ComboBox>(home, "cmbColumns").Text = "12";
                Click(home, "btnSave_Click");
                return 0;
            });
            // Bed numbers 1 to 120 need three digits, so BedLen becomes 3 and bed 1, stored as 01,
            // is renumbered 001.
            Assert.Equal(120, run.Frm.SysInfo.BedLayout.End_BedNo);
            Assert.Equal(12, run.Frm.SysInfo.BedLayout.Width);
            Assert.Equal(3, run.Frm.SysInfo.BedLayout.BedLen);
            Assert.Equal("001", run.Ui(() => Q("select BedNo from EtnBed where EtnCode=1")));
        }
    }

    [Fact]
    public void Rooms_are_added_renumbered_with_their_beds_and_the_last_deleted()
    {
        using (MainRun run = new MainRun())
        {
            // The first AddRoom leaves the proposed code in place, and that comes out as 1; the
            // second sets code 6.
            InDialog<frmRoomSet>(run, "btnRoomSet_Click", set =>
            {
                OnDialog<frmRoomEdit>(d => { F<TextBox>(d, "tbRoomName").Text = "一病房"; Click(d, "btnOK_Click"); });
                Call(set, "AddRoom");
                OnDialog<frmRoomEdit>(d => { F<TextBox>(d, "tbRoomEtn").Text = "6"; F<TextBox>(d, "tbRoomName").Text = "六病房"; Click(d, "btnOK_Click"); });
                Call(set, "AddRoom");
                Assert.Equal("一病房", Q("select RoomName from EtnRoom where EtnCode=1"));
                Assert.Equal("六病房", Q("select RoomName from EtnRoom where EtnCode=6"));

                Q("update EtnBed set RoomEtn=1, RoomName='一病房' where EtnCode<=2");
                DataGridView g = F<DataGridView>(set, "dgvRoomInfo");
                g.Sort(g.Columns[1], ListSortDirection.Descending);        // by code, as a click on its header: 6, 1
                // Row 1 is then room 1, and both its beds take the new code 5 and the new name.
                g.ClearSelection(); g.Rows[1].Selected = true;
                OnDialog<frmRoomEdit>(d => { F<TextBox>(d, "tbRoomEtn").Text = "5"; F<TextBox>(d, "tbRoomName").Text = "五病房"; Click(d, "btnOK_Click"); });
                Call(set, "ModifyRoom");
                Assert.Equal(2, Q("select count(*) from EtnBed where RoomEtn=5 and RoomName='五病房'"));

                // Before this only rooms 5 and 6 exist, so leaving just room 5 means DelRoom
                // removed room 6.
                Call(set, "DelRoom");
                Assert.Equal(1, Q("select count(*) from EtnRoom"));
                Assert.Equal(1, Q("select count(*) from EtnRoom where EtnCode=5"));
            });
            // 255 rooms: the suggested code of a new one passes a byte; 添加 logs it and adds nothing
            for (int etn = 1; etn <= 255; etn++)
                if (etn != 5) Q("insert into EtnRoom (EtnCode,RoomName) values (@E,@N)", "@E", etn, "@N", "房" + etn);
            InDialog<frmRoomSet>(run, "btnRoomSet_Click", set => Click(set, "btnAdd_Click"));
            // The count stays at 255, so the click added no row.
            Assert.Equal(255, Q("select count(*) from EtnRoom"));
        }
    }

    [Fact]
    public void Beds_are_linked_to_a_picked_room_and_cleared()
    {
        Q("insert into EtnRoom (EtnCode,RoomName) values (3,'三病房')");
        using (MainRun run = new MainRun())
            InDialog<frmRoomRelated>(run, "btnRoomRlt_Click", f =>
            {
                DataGridView g = F<DataGridView>(f, "dgvRoomInfo");
                // After this sort, rows 0 and 2 are beds 04 and 02, the two beds that get linked.
                g.Sort(g.Columns[0], ListSortDirection.Descending);        // by bed number: 04, 03, 02, 01
                g.ClearSelection(); g.Rows[0].Selected = true; g.Rows[2].Selected = true;
                // The picker is confirmed as it opens; room 3 is the only row in EtnRoom, so it is
                // the one picked.
                OnDialog<frmSelectRoom>(d => { Click(d, "btnOK_Click"); });
                Click(f, "btnRelated_Click");
                Assert.Equal(2, Q("select count(*) from EtnBed where RoomEtn=3 and RoomName='三病房' and EtnCode in (2,4)"));
                // Bed 3 was not selected and keeps RoomEtn -1, the value a bed without a room has
                // here.
                Assert.Equal(-1, Convert.ToInt32(Q("select RoomEtn from EtnBed where EtnCode=3")));

                // beds 01 and 03 were never linked: their room from the join is null
                g.SelectAll();
                Click(f, "btnClear_Click");
                Assert.Equal(0, Q("select count(*) from EtnBed where RoomEtn=3 or RoomName<>''"));
            });
    }

    [Fact]
    public void Bed_number_is_edited_and_a_bed_hidden()
    {
        using (MainRun run = new MainRun())
        {
            // Bed 300 sorts after 01 to 04, so it becomes grid row 4.
            Q("insert into EtnBed (EtnCode,BedNo) values (300,'300')");     // a code above 255
            InDialog<frmResetBedNo>(run, "btnResetBedNO_Click", f =>
            {
                DataGridView g = F<DataGridView>(f, "dgvBedNo");
                g.ClearSelection(); g.Rows[1].Selected = true;
                // Entered as 9 and stored padded to two digits, 09.
                OnDialog<frmInputBox>(d => { F<TextBox>(d, "tbInput").Text = "9"; Click(d, "btnOK_Click"); });
                Call(f, "ModifyBedNo");
                Assert.Equal("09", Q("select BedNo from EtnBed where EtnCode=2"));
                g.ClearSelection(); g.Rows[4].Selected = true;
                OnDialog<frmInputBox>(d => { F<TextBox>(d, "tbInput").Text = "8"; Click(d, "btnOK_Click"); });
                Call(f, "ModifyBedNo");
                Assert.Equal("08", Q("select BedNo from EtnBed where EtnCode=300"));

                int col = 0;
                while (g.Columns[col].DataPropertyName != "ShowBed") col++;
                // The column is found by its bound property rather than a fixed index; a click in
                // that cell of row 1 hides bed 2 and leaves bed 1 shown.
                Call(f, "dgvBedNo_CellClick", null, new DataGridViewCellEventArgs(col, 1));
                Assert.Equal(false, Q("select ShowBed from EtnBed where EtnCode=2"));
                Assert.Equal(true, Q("select ShowBed from EtnBed where EtnCode=1"));
            });
        }
    }

    [Fact]
    public void Set_code_page_lists_tiles_and_the_new_code_goes_to_the_host_and_marks_its_tile()
    {
        using (MainRun run = new MainRun())
        {
            CEtnSetCode page = SetCodePage(run);
            FlowLayoutPanel tiles = F<FlowLayoutPanel>(page, "pnlBedList");
            Assert.Equal(4, run.Ui(() => tiles.Controls.Count));
            // Tile index 2 is bed 3, which has no code yet.
            Assert.False(run.Ui(() => ((CEtn)tiles.Controls[2]).BedExist));

            run.Send(0x26, 9);                                   // 病床分机编码状态: the extension asks for a code
            // The PC answers 0x2D to extension 9 before the set-code dialog is awaited.
            run.Expect(0x2D, 9);
            run.WaitFor(() => GFun.GetOpenForm(typeof(frmNoSrnSetCode)) != null, "set-code dialog");
            run.Ui(() =>
            {
                Form dlg = (Form)GFun.GetOpenForm(typeof(frmNoSrnSetCode));
                F<TextBox>(dlg, "tbEtnCode").Text = "3";
                Click(dlg, "btnSave_Click");
                return 0;
            });
            // Saving code 3 sends 0x2A with that code; after that, tile 3 and its EtnBed row are
            // marked as existing while bed 2 stays unmarked.
            run.Expect(0x2A, 3);
            run.WaitFor(() => ((CEtn)tiles.Controls[2]).BedExist, "tile 3 marked");
            Assert.Equal(true, run.Ui(() => Q("select BedExist from EtnBed where EtnCode=3")));
            Assert.Equal(false, run.Ui(() => Q("select BedExist from EtnBed where EtnCode=2")));
        }
    }

    [Fact]
    public void Broadcast_flags_are_sent_to_the_host_and_saved()
    {
        using (MainRun run = new MainRun())
        {
            CEtnSetCode page = SetCodePage(run);
            // Tile index 1 is bed 2. Its menu handlers send 0x23 to make it a broadcast bed and
            // 0x22 to make it an ordinary one, and each change is saved to BedBcstExist.
            CEtn tile = run.Ui(() => (CEtn)F<FlowLayoutPanel>(page, "pnlBedList").Controls[1]);
            run.Ui(() => { Click(tile, "tsmiSetToBcst_Click"); return 0; });
            run.Expect(0x23, 2);
            Assert.Equal(true, run.Ui(() => Q("select BedBcstExist from EtnBed where EtnCode=2")));
            run.Ui(() => { Click(tile, "tsmiSetToComm_Click"); return 0; });
            run.Expect(0x22, 2);
            Assert.Equal(false, run.Ui(() => Q("select BedBcstExist from EtnBed where EtnCode=2")));

            run.Ui(() => { Click(tile, "tsmiSetToBcst_Click"); Click(page, "btnClearAllBcst_Click"); return 0; });
            // Clearing all sends 0x0B with no bed number and resets the flag on every bed.
            run.Expect(0x0B);
            Assert.Equal(0, run.Ui(() => Q("select count(*) from EtnBed where BedBcstExist=1")));
        }
    }

    [Fact]
    public void Led_boards_are_added_and_changed_in_LedPara()
    {
        using (MainRun run = new MainRun())
            InDialog<frmLedInfoSet>(run, "btnMutiLedCtrl_Click", f =>
            {
                // The address box's index equals the address, as the row checked below has Addr 7.
                F<ComboBox>(f, "cmbAddr").SelectedIndex = 7;
                F<ComboBox>(f, "cmbWidth").Text = "10";
                F<ComboBox>(f, "cmbHeight").Text = "1";
                Click(f, "btnAdd_Click");
                Assert.Equal((byte)10, Q("select Width from LedPara where Addr=7"));

                DataGridView g = F<DataGridView>(f, "dgvLed");
                // Row 1 is the board just added; row 0 is the address-0 board, which the last
                // assert shows is untouched.
                g.ClearSelection(); g.Rows[1].Selected = true;
                F<ComboBox>(f, "cmbAddr").SelectedIndex = 9;
                F<ComboBox>(f, "cmbHeight").Text = "2";
                Click(f, "btnModify_Click");
                // Changing the address moves the row: nothing is left at 7, and address 9 holds
                // the new height.
                Assert.Equal(0, Q("select count(*) from LedPara where Addr=7"));
                Assert.Equal((byte)2, Q("select Height from LedPara where Addr=9"));
                Assert.Equal((byte)8, Q("select Width from LedPara where Addr=0"));
            });
    }

    [Fact]
    public void Reset_template_reaches_the_information_board_the_main_program_started()
    {
        GSysPara.TSysParaData p = GSysPara.SysPara;
        p.BedLayout.IsOpenInfopanel = true;
        GSysPara.SysPara = p;
        // The board runs as a separate process reading this data; because it starts one element
        // short, reaching the full length shows that the reset wrote the template.
        CBaseInfo.Data = TBaseInfo.GetDefault2.Skip(1).ToArray();      // an element taken out of Data\信息看板配置.xml
        try
        {
            using (MainRun run = new MainRun())
            {
                run.WaitFor(() => GFun.FindWindow(null, "信息看板") != IntPtr.Zero, "the board's window");
                CInstallHome home = Home(run);
                run.Ui(() => { Click(home, "btnResetTemplet2_Click"); return 0; });
                run.WaitFor(() => CBaseInfo.Data?.Length == TBaseInfo.GetDefault2.Length, "the full template in the board's file");
            }
        }
        finally
        {
            // Board processes are killed here whether or not the test passed, so none outlives the
            // test.
            foreach (Process board in GFun.GetProcessesByName("信息看板")) { board.Kill(); board.WaitForExit(10000); }
        }
    }
}

/*
 * Builds the board form directly on the test thread and reads its private element panel through
 * reflection, so each element is checked by its text, tag and bounds. The constructor removes the
 * saved layout, so each test starts from the default template. The edit test saves, disposes the
 * form and then builds a second one to see that the saved layout is read back. Each test calls
 * Stop before its form is disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZENDAVO.CInfoPanel;
using ZENDAVO.CInfoPanel.VarDefine;
using ZENDAVO.DrameTia;

// The information board 信息看板.exe (007): default template, element edits kept in Data\信息看板配置.xml, page flipping.
public class InfoPanelTests
{
    const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;

    public InfoPanelTests()
    {
        ProgramDir.Use();
        // Without the saved layout the form lays out the default template and writes the file
        // again, which the first test checks.
        File.Delete(Path.Combine(ProgramDir.Dir, "Data", "信息看板配置.xml"));
    }

    static CShowCtrl[] Elements(frmInfoPanel frm)
    {
        // Every child of pnlClient is cast to CShowCtrl, so any other control in that panel makes
        // this throw. The array keeps the panel's child order, and the edit test uses that order
        // as its index into the saved data.
        return ((Control)typeof(frmInfoPanel).GetField("pnlClient", Own).GetValue(frm)).Controls.Cast<CShowCtrl>().ToArray();
    }

    // The elements' scroll/clock timers Invoke onto this thread, which pumps no messages: stop them and run what they
    // queued, or their pool threads stay blocked and timers keep firing through the later tests.
    static void Stop(frmInfoPanel frm)
    {
        foreach (CShowCtrl c in Elements(frm)) c.SetStartScoll(false);
        Application.DoEvents();
    }

    [Fact]
    public void First_start_lays_out_the_default_template_and_flips_between_bed_and_info_page()
    {
        using (frmInfoPanel frm = new frmInfoPanel())
        {
            Assert.True(File.Exists(Path.Combine(ProgramDir.Dir, "Data", "信息看板配置.xml")));
            // The elements must come in the template's order, not just with the same texts.
            Assert.Equal(TBaseInfo.GetDefault2.Select(i => i.Text), Elements(frm).Select(c => c.Data.Text));
            Assert.Equal(TScrollPage.BedList, frm.ScrollPage);
            frm.BrowerNextPage();
            Assert.Equal(TScrollPage.InfoList, frm.ScrollPage);
            frm.BrowerNextPage();
            Assert.Equal(TScrollPage.BedList, frm.ScrollPage);
            Stop(frm);
        }
    }

    [Fact]
    public void Calling_list_from_the_main_program_fills_the_call_information_body()
    {
        using (frmInfoPanel frm = new frmInfoPanel())
        {
            frm.UpdateText(TUpdateInfoTag.UIT_CALLING_LIST, "12床呼叫");
            Assert.Equal(new System.Drawing.Point(650, 442), Elements(frm).Single(c => c.Data.Text == "12床呼叫").Location);
            Stop(frm);
        }
    }

    [Fact]
    public void Element_edited_moved_and_resized_is_saved_and_comes_back_after_restart()
    {
        int i;
        using (frmInfoPanel frm = new frmInfoPanel())
        {
            CShowCtrl[] all = Elements(frm);
            CShowCtrl ctrl = all.First(c => c.Data.UpdateInfoTag == 12);    // 输液人数
            i = Array.IndexOf(all, ctrl);
            using (frmEditBaseInfo fm = new frmEditBaseInfo(ctrl.Data, TEditMode.Modify))
            {
                ((CheckBox)typeof(frmEditBaseInfo).GetField("chkTopBorder", Own).GetValue(fm)).Checked = false;
                // Runs the OK handler directly, without showing the dialog modally, so the edited
                // copy is put in fm.Data.
                typeof(frmEditBaseInfo).GetMethod("btnOK_Click", Own).Invoke(fm, new object[] { null, EventArgs.Empty });
                ctrl.Data = fm.Data;
            }
            ctrl.Left += 20; ctrl.Width -= 30;
            frm.SaveEveryCtrl();
            Stop(frm);
        }
        TBaseInfo saved = CBaseInfo.Data[i];
        // Left 502 and width 128 mean the template put this element at 482 with width 158, before
        // the +20 and -30 above. The tag must survive the edit unchanged.
        Assert.Equal(new object[] { 502, 128, 15 - 2, (byte)12 }, new object[] { saved.Left, saved.Width, (int)saved.BorderMode, saved.UpdateInfoTag });
        using (frmInfoPanel frm = new frmInfoPanel())
        {
            // Top 526 and height 51 are not touched by the edit, so they come back as the template
            // had them.
            Assert.Equal(new System.Drawing.Rectangle(502, 526, 128, 51), Elements(frm)[i].Bounds);
            Stop(frm);
        }
    }
}

/*
 * Dialog that collects a room number and a room name, either to add a room or to edit one. The two
 * constructors choose the mode and seed the private TRoom_Data. btnOK_Click checks the text boxes
 * and asks the database whether the number or name is already taken. Only when every check passes
 * does it write the values back into that data and close with OK. Callers read the result through
 * Get_Data after ShowDialog returns OK. On Cancel the data still holds what the constructor
 * stored.
 */
using System;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CInstallSet
{
    /// <summary>
    /// 添加或修改一个房间：房间号（房间分机号）和房间名称
    /// </summary>
    public partial class frmRoomEdit : Form
    {
        /// <summary>
        /// Working copy of the room. In edit mode it holds the original number and name, which
        /// btnOK_Click compares against to decide whether the duplicate lookups run. It is
        /// overwritten with the new values only after every check passes.
        /// </summary>
        private TRoom_Data FData;
        /// <summary>
        /// True when the dialog was opened to add a room. Add mode always runs both duplicate
        /// lookups, even if the suggested number is left unchanged.
        /// </summary>
        private bool FAddMode;

        //添加房间，RoomEtn 为建议的房间号
        public frmRoomEdit(byte RoomEtn)
        {
            InitializeComponent();
            try
            {
                GFun.SetRedrawStyle(this);
                FAddMode = true;
                FData.Room_Etn = RoomEtn;
                FData.Room_Name = string.Empty;
                this.Text = "添加房间";
                tbRoomEtn.Text = RoomEtn.ToString();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //修改房间
        public frmRoomEdit(byte RoomEtn, string RoomName)
        {
            InitializeComponent();
            try
            {
                GFun.SetRedrawStyle(this);
                FAddMode = false;
                FData.Room_Etn = RoomEtn;
                FData.Room_Name = RoomName;
                this.Text = "修改房间";
                tbRoomEtn.Text = RoomEtn.ToString();
                tbRoomName.Text = RoomName;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Meaningful only after the dialog closed with OK; after Cancel it returns the values the
        /// constructor stored.
        /// </summary>
        public TRoom_Data Get_Data()
        {
            return FData;
        }

        private void frmRoomEdit_Paint(object sender, PaintEventArgs e)
        {
            GFun.DrawFormBakgrnd(e.Graphics, this);
        }

        private void tbRoomEtn_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keystroke filtering is left to GFun.InputNumber, but btnOK_Click still parses and
            // range-checks the text, so it does not depend on this filter.
            GFun.InputNumber(e);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                int RoomEtn;
                string RoomName = tbRoomName.Text.Trim();
                // The 1 to 255 range matches the byte kept in Room_Etn. For example, "300" parses
                // but is rejected here, so the later (byte) cast cannot change the value.
                if (!int.TryParse(tbRoomEtn.Text.Trim(), out RoomEtn) || RoomEtn < 1 || RoomEtn > 255)
                {
                    MessageBox.Show("房间号须在1到255之间", "YH-916系统提示");
                    return;
                }
                if (RoomName == string.Empty)
                {
                    MessageBox.Show("请输入房间名称", "YH-916系统提示");
                    return;
                }
                // In edit mode an unchanged number skips the lookup, so a room does not collide
                // with itself. Editing room 12 and keeping 12 passes; changing it to 15 checks
                // whether 15 already exists.
                if ((FAddMode || RoomEtn != FData.Room_Etn) && DbOprt.Room_Etn_Exist((short)RoomEtn))
                {
                    MessageBox.Show("该房间号已存在", "YH-916系统提示");
                    return;
                }
                // Same rule for the name. The comparison uses the trimmed text and ordinal string
                // equality.
                if ((FAddMode || RoomName != FData.Room_Name) && DbOprt.Room_Name_Exist(RoomName))
                {
                    MessageBox.Show("该房间名称已存在", "YH-916系统提示");
                    return;
                }

                FData.Room_Etn = (byte)RoomEtn;
                FData.Room_Name = RoomName;
                // Setting DialogResult closes the modal dialog. Every failed check above returns
                // before this line, and an exception is only logged, so in both cases the form
                // stays open.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}

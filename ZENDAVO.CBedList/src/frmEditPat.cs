/*
 * A dialog that creates or edits one patient record for a given bed, either by hand or from HIS
 * data looked up by the ID typed in the form. An empty incoming patient ID means a new record to
 * insert. Otherwise the existing record is loaded and later updated under its old ID. ShowData and
 * ReadData move a TPatData into and out of the controls, and the HIS pull lays the fetched values
 * over what ReadData collects. After OK saves successfully, GetData returns the saved record.
 */
using System;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CBedList
{
    /// <summary>
    /// 病员信息编辑（手工录入或从HIS提取）
    /// </summary>
    public partial class frmEditPat : Form
    {
        /// <summary>
        /// The original patient ID, never null. Empty selects insert mode; otherwise it is the key
        /// passed to UpdatePatInfo, even if the ID field has been edited.
        /// </summary>
        private string FOldPatID;
        /// <summary>
        /// EtnCode and BedNo come only from the constructor and are copied into every record that
        /// ReadData builds, since the form has no controls for them.
        /// </summary>
        private short FEtnCode;
        private string FBedNo;
        /// <summary>
        /// This starts as an empty record and is replaced only by a successful save, so GetData
        /// after Cancel or a failed save returns the empty record.
        /// </summary>
        private TPatData FData = TPatData.Create();

        public frmEditPat(bool IsHis, string PatID, short EtnCode, string BedNo)
        {
            InitializeComponent();

            try
            {
                FOldPatID = PatID ?? string.Empty;
                FEtnCode = EtnCode;
                FBedNo = BedNo;
                btnPullHis.Visible = IsHis;
                this.Text = "病员信息编辑 - " + BedNo + "床";

                // The insurance and diet choices are loaded before ShowData. These combo boxes
                // keep the default editable style, so a value that is not in the list still shows
                // as text.
                FillItems(cbInsurance, CDataItems.GetTypeItems(TPatDataType.MedicalInsrnc));
                FillItems(cbDietType, CDataItems.GetTypeItems(TPatDataType.DietType));

                if (FOldPatID != string.Empty)
                {
                    ShowData(DbOprt.GetPatInfo(FOldPatID));
                }
                else
                {
                    ShowData(TPatData.Create());
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 保存后的病员信息
        /// </summary>
        public TPatData GetData()
        {
            return FData;
        }

        private static void FillItems(ComboBox cb, string[] items)
        {
            if (items != null)
            {
                cb.Items.AddRange(items);
            }
        }

        private void ShowData(TPatData info)
        {
            txtPatID.Text = info.PatID;
            txtPatName.Text = info.PatName;
            cbPatSex.Text = info.PatSex;
            // NumericUpDown throws if Value is set outside its range, so the age is clamped to
            // 0..150: -3 shows as 0 and 200 as 150.
            nudPatAge.Value = Math.Min(Math.Max(info.PatAge, 0), (int)nudPatAge.Maximum);
            // The nurse level is capped at the last list index, 3, so a stored level of 7 selects
            // the fourth item.
            cbNurseLevel.SelectedIndex = Math.Min((int)info.NurseLevel, cbNurseLevel.Items.Count - 1);
            dtpInTime.Value = info.InTime;
            txtDoctorName.Text = info.DoctorName;
            txtNurseName.Text = info.NurseName;
            cbInsurance.Text = info.Insurance;
            cbDietType.Text = info.DietType;
            txtDiagnosis.Text = info.Diagnosis;
            txtDrugAllergy.Text = info.DrugAllergy;
            txtRemarks.Text = info.Remarks;
        }

        private TPatData ReadData()
        {
            TPatData info = TPatData.Create();
            info.PatID = txtPatID.Text.Trim();
            info.PatName = txtPatName.Text.Trim();
            info.PatSex = cbPatSex.Text;
            info.PatAge = (int)nudPatAge.Value;
            info.NurseLevel = (byte)cbNurseLevel.SelectedIndex;
            info.InTime = dtpInTime.Value;
            info.EtnCode = FEtnCode;
            info.BedNo = FBedNo;
            info.DoctorName = txtDoctorName.Text.Trim();
            info.NurseName = txtNurseName.Text.Trim();
            info.Insurance = cbInsurance.Text;
            info.DietType = cbDietType.Text;
            info.Diagnosis = txtDiagnosis.Text.Trim();
            info.DrugAllergy = txtDrugAllergy.Text.Trim();
            info.Remarks = txtRemarks.Text.Trim();
            return info;
        }

        //从HIS提取病员信息
        private void btnPullHis_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtPatID.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("请输入住院号", "ALVOFEN-916系统提示");
                    return;
                }
                THisPatData his = DbOprt.PullPatData(txtPatID.Text.Trim());
                // A null or empty PatID in the HIS result counts as not found, and the form is
                // left unchanged.
                if (his.PatID == null || his.PatID == string.Empty)
                {
                    MessageBox.Show("HIS中没有该病员信息", "ALVOFEN-916系统提示");
                    return;
                }
                // Building on ReadData keeps the fields HIS does not supply, such as remarks, bed
                // number and code, at their current form or constructor values.
                TPatData info = ReadData();
                info.PatID = his.PatID;
                info.PatName = his.PatName;
                info.PatSex = his.PatSex;
                info.PatAge = his.PatAge;
                info.NurseLevel = his.NurseLevel;
                info.InTime = his.InTime;
                info.Insurance = his.Insurance;
                info.DoctorName = his.DoctorName;
                info.NurseName = his.NurseName;
                info.Diagnosis = his.Diagnosis;
                info.DrugAllergy = his.DrugAllergy;
                info.DietType = his.DietType;
                ShowData(info);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //保存
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                TPatData info = ReadData();
                if (info.PatID == string.Empty)
                {
                    MessageBox.Show("住院号不能为空", "ALVOFEN-916系统提示");
                    return;
                }

                bool ret;
                // Insert or update is chosen by the ID the form was opened with, not by the ID now
                // in the text box.
                if (FOldPatID == string.Empty)
                {
                    ret = DbOprt.InsertPatInfo(info);
                }
                else
                {
                    ret = DbOprt.UpdatePatInfo(info, FOldPatID);
                }

                if (ret)
                {
                    FData = info;
                    // Setting DialogResult closes a form shown with ShowDialog. On failure the
                    // form stays open so the user can retry.
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show("保存病员信息出错", "ALVOFEN-916系统提示");
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
    }
}

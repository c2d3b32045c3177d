/*
 * Dialog for editing the recording settings. The constructor reads RecPara into FInfo. On Load,
 * the device, format and bit-rate lists are filled from the sound library, and entries whose text
 * equals the saved values are preselected. Changing the format rebuilds the bit-rate list, since
 * the valid rates depend on it. Save writes a changed record and asks whether to restart.
 */
namespace CDevice.Recording
{
    using Istrib.Sound;
    using Istrib.Sound.Formats;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ZENDAVO.DrameTia;

    public class frmRecConfig : Form
    {
        /// <summary>
        /// The settings as read at construction; Load preselects from them and Save compares
        /// against them.
        /// </summary>
        private CRecPara.RecParaData FInfo;
        private CRecPara.RecParaData FOldInfo;
        private IContainer components;
        private CheckBox chkAsyncStop;
        private ComboBox cmbBitRate;
        private Label label3;
        private CheckBox chkNormalize;
        private ComboBox cmbDevice;
        private Label label2;
        private ComboBox cmbFormat;
        private Label label1;
        private Button btnSave;

        /// <summary>
        /// Reading RecPara creates or completes RecPara.xml if needed; FOldInfo gets a separate
        /// copy because the record is a struct.
        /// </summary>
        public frmRecConfig()
        {
            this.InitializeComponent();
            this.FInfo = CRecPara.RecPara;
            this.FOldInfo = this.FInfo;
        }

        /// <summary>
        /// Starts from Create, so a field not reached before an exception keeps its default.
        /// </summary>
        private CRecPara.RecParaData GetNewData()
        {
            CRecPara.RecParaData frecpara = CRecPara.RecParaData.Create();
            try
            {
                frecpara.Mp3BitRate = Convert.ToString(this.cmbBitRate.Text);
                frecpara.NormalizeVolume = this.chkNormalize.Checked;
                frecpara.SoundCaptureDevice = this.cmbDevice.Text;
                frecpara.WaitOnStop = this.chkAsyncStop.Checked;
                frecpara.WaveFormat = Convert.ToString(this.cmbFormat.Text);
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
            return frecpara;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                CRecPara.RecParaData newData = this.GetNewData();
                // FInfo is not updated after saving, so pressing Save again with the same choices
                // writes and prompts again.
                if (!newData.IsEquals(this.FInfo))
                {
                    CRecPara.RecPara = newData;
                    // Yes calls GFun.SendAppRestart; No leaves the dialog open with the new values
                    // already saved.
                    if (MessageBox.Show("所作更改需要重启才能起效，您是否重启", "YH-916系统提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        GFun.SendAppRestart();
                    }
                    else
                    {
                        this.FOldInfo = newData;
                    }
                }
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        private void frmRecConfig_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (Istrib.Sound.SoundCaptureDevice device in Istrib.Sound.SoundCaptureDevice.AllAvailable)
                {
                    this.cmbDevice.Items.Add(device);
                    // Requires the whole display text to equal the saved name, which is stricter
                    // than the substring match in CRecording.Start.
                    if (this.FInfo.SoundCaptureDevice == device.ToString())
                    {
                        this.cmbDevice.SelectedItem = device;
                    }
                }
                // Formats must load first because the bit-rate list reads the selected format.
                // Selecting a format also raises SelectedIndexChanged, so the bit-rate list is
                // built once by that event and again by the next call.
                this.LoadAvailableFormats(Mp3SoundFormat.AllSourceFormats);
                this.LoadAvailableBitRates();
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        private void LoadAvailableFormats(IEnumerable<PcmSoundFormat> formats)
        {
            try
            {
                this.cmbFormat.Items.Clear();
                IEnumerator<PcmSoundFormat> enumerator = formats.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    PcmSoundFormat format = enumerator.Current;
                    this.cmbFormat.Items.Add(format);
                    if (format.ToString() == this.FInfo.WaveFormat)
                    {
                        this.cmbFormat.SelectedItem = format;
                    }
                }
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        private void LoadAvailableBitRates()
        {
            try
            {
                this.cmbBitRate.Items.Clear();
                // With no format selected the cast yields null and the next call throws; the
                // exception is logged and the list stays empty.
                PcmSoundFormat selectedItem = (PcmSoundFormat) this.cmbFormat.SelectedItem;
                IEnumerator<Mp3BitRate> enumerator = selectedItem.GetCompatibleMp3BitRates().GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Mp3BitRate current = enumerator.Current;
                    this.cmbBitRate.Items.Add(current);
                    // Preselects the saved rate, so after a format change no rate is selected
                    // unless the saved one is compatible.
                    if (current.ToString() == this.FInfo.Mp3BitRate)
                    {
                        this.cmbBitRate.SelectedItem = current;
                    }
                }
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        private void cmbFormats_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.LoadAvailableBitRates();
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the format combo's SelectedIndexChanged, the Save click and the form Load to the
        /// handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRecConfig));
            this.chkAsyncStop = new System.Windows.Forms.CheckBox();
            this.cmbBitRate = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.chkNormalize = new System.Windows.Forms.CheckBox();
            this.cmbDevice = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbFormat = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            base.SuspendLayout();
            this.chkAsyncStop.AutoSize = true;
            this.chkAsyncStop.Location = new System.Drawing.Point(98, 0x76);
            this.chkAsyncStop.Name = "chkAsyncStop";
            this.chkAsyncStop.Size = new System.Drawing.Size(0x30, 0x10);
            this.chkAsyncStop.TabIndex = 0x19;
            this.chkAsyncStop.Text = "异步";
            this.chkAsyncStop.UseVisualStyleBackColor = true;
            this.cmbBitRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBitRate.FormattingEnabled = true;
            this.cmbBitRate.Location = new System.Drawing.Point(0x4f, 0x4c);
            this.cmbBitRate.Name = "cmbBitRate";
            this.cmbBitRate.Size = new System.Drawing.Size(0xb2, 20);
            this.cmbBitRate.TabIndex = 20;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0x11, 0x4f);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0x3b, 12);
            this.label3.TabIndex = 0x18;
            this.label3.Text = "MP3位速：";
            this.chkNormalize.AutoSize = true;
            this.chkNormalize.Checked = true;
            this.chkNormalize.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNormalize.Location = new System.Drawing.Point(11, 0x76);
            this.chkNormalize.Name = "chkNormalize";
            this.chkNormalize.Size = new System.Drawing.Size(60, 0x10);
            this.chkNormalize.TabIndex = 0x17;
            this.chkNormalize.Text = "规范化";
            this.chkNormalize.UseVisualStyleBackColor = true;
            this.cmbDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDevice.FormattingEnabled = true;
            this.cmbDevice.Location = new System.Drawing.Point(0x4f, 0x19);
            this.cmbDevice.Name = "cmbDevice";
            this.cmbDevice.Size = new System.Drawing.Size(0xb2, 20);
            this.cmbDevice.TabIndex = 0x12;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 0x1c);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x41, 12);
            this.label2.TabIndex = 0x11;
            this.label2.Text = "录音设备：";
            this.cmbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormat.FormattingEnabled = true;
            this.cmbFormat.Location = new System.Drawing.Point(0x4f, 50);
            this.cmbFormat.Name = "cmbFormat";
            this.cmbFormat.Size = new System.Drawing.Size(0xb2, 20);
            this.cmbFormat.TabIndex = 0x13;
            this.cmbFormat.SelectedIndexChanged += new System.EventHandler(this.cmbFormats_SelectedIndexChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0x17, 0x35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x35, 12);
            this.label1.TabIndex = 15;
            this.label1.Text = "采样率：";
            this.btnSave.Location = new System.Drawing.Point(0xb5, 0x6f);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(0x4b, 0x1f);
            this.btnSave.TabIndex = 0x1a;
            this.btnSave.Text = "确 定";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x10d, 0xa1);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.chkAsyncStop);
            base.Controls.Add(this.cmbBitRate);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.chkNormalize);
            base.Controls.Add(this.cmbDevice);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.cmbFormat);
            base.Controls.Add(this.label1);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmRecConfig";
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            base.Text = "录音参数配置";
            base.Load += new System.EventHandler(this.frmRecConfig_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}

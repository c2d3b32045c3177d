/*
 * A fixed dialog that takes a new numeric code for a unit and sends it on through reflection calls
 * in GFun. The constructor fills the box with the current code and sets the title by mode; in
 * CommEtn mode it also starts a wav file playing in a loop on a DirectSound device chosen by its
 * description. Saving, by the button or by Enter, parses the text, calls the host's
 * "ChangeEtnCode", then calls "ShowSetCodeResult" with the type that matches the mode, and closes
 * the form. Closing calls "CloseHost" and then stops and releases the sound buffer and device.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZENDAVO.DrameTia;
using Microsoft.DirectX.DirectSound;

namespace ZENDAVO.CInstallSet
{
    public partial class frmNoSrnSetCode : Form
    {
        /// <summary>
        /// Kept for the life of the form so the looping sound keeps playing; CloseMusic releases
        /// them.
        /// </summary>
        private Device FDevice;
        private SecondaryBuffer FPlay;
        private BufferDescription FBuffDes;

        private short FEtnCode;
        /// <summary>
        /// The setter also refreshes the text box, while the constructor writes the field and the
        /// box directly.
        /// </summary>
        public short EtnCode
        {
            get { return FEtnCode; }
            set 
            { 
                FEtnCode = value;
                tbEtnCode.Text = FEtnCode.ToString();
            }
        }

        public TSetMode SetMode = TSetMode.Toilet;

        public frmNoSrnSetCode(Int16 EtnCode, TSetMode AMode)
        {
            InitializeComponent();
            try
            {
                GFun.SetRedrawStyle(this);
                FEtnCode = EtnCode;
                SetMode = AMode;
                tbEtnCode.Text = EtnCode.ToString();
                btnSave.Enabled = true;
                switch (this.SetMode)
                {
                    case TSetMode.CommEtn:
                        this.Text = "普通分机设号,通话结束前请不要关闭";
                        Play_Music();
                        break;
                    case TSetMode.Toilet:
                        this.Text = "卫生间分机设号";
                        break;
                    case TSetMode.DoorLamp:
                        this.Text = "门灯设号";
                        break;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Releases any earlier device and buffer first, so a repeated call does not leave one
        /// open. With no matching device nothing plays and no error is raised. The cooperative
        /// level is tied to the open "frmMain" form. GlobalFocus keeps the sound playing when focus
        /// moves away, and Volume 0 means no attenuation, which is full volume.
        /// </summary>
        private void Play_Music()
        {
            try
            {
                String fileName = GFun.GetVoiceDir() + "设号铃声" + ".wav";
                Dispose_Device();
                Guid _guid = Get_Dev_GUID();
                if (_guid != Guid.Empty)
                {
                    FDevice = new Microsoft.DirectX.DirectSound.Device(_guid);
                    FDevice.SetCooperativeLevel(GFun.GetOpenForm("frmMain").Handle, CooperativeLevel.Normal);

                    Dispose_Player();
                    if (FBuffDes == null)
                    {
                        FBuffDes = new BufferDescription();
                        FBuffDes.GlobalFocus = true;
                        FBuffDes.ControlVolume = true;
                    }
                    FPlay = new SecondaryBuffer(fileName, FBuffDes, FDevice);
                    FPlay.Volume = 0;
                    FPlay.Play(0, BufferPlayFlags.Looping);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        public void CloseMusic()
        {
            try
            {
                Dispose_Player();
                Dispose_Device();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Stops before disposing, then clears the field so later calls do nothing.
        /// </summary>
        private void Dispose_Player()
        {
            try
            {
                if (FPlay != null)
                {
                    FPlay.Stop();
                    FPlay.Dispose();
                    FPlay = null;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void Dispose_Device()
        {
            try
            {
                if (FDevice != null && FDevice != null)
                {
                    FDevice.Dispose();
                    FDevice = null;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Returns the driver GUID of the first device whose description contains "USB Audio
        /// Device", or Guid.Empty if none does.
        /// </summary>
        public Guid Get_Dev_GUID()
        {
            DevicesCollection _dc = new DevicesCollection();
            if (_dc.Count > 0)
            {
                foreach (DeviceInformation _dev in _dc)
                {
                    if (_dev.Description.Contains("USB Audio Device"))
                    {
                        Guid _guid = _dev.DriverGuid;
                        return _guid;
                    }
                }
            }
            return Guid.Empty;
        }

        private void frmToiletSetCode_Paint(object sender, PaintEventArgs e)
        {
            GFun.DrawFormBakgrnd(e.Graphics, this);
        }

        /// <summary>
        /// The key is passed to GFun.InputNumber first; Enter then runs the same save path as the
        /// button.
        /// </summary>
        private void tbEtnCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            GFun.InputNumber(e);
            if (e.KeyChar == '\r')
            {
                btnSave_Click(null, null);
            }
        }

        /// <summary>
        /// Empty text makes Convert.ToInt16 throw. The error is logged, no reflection call happens
        /// and the form stays open. MaxLength 3 keeps typed values within Int16.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                Int16 _code = Convert.ToInt16(tbEtnCode.Text);
                GFun.ReflectionHost("ChangeEtnCode", _code);
                switch (this.SetMode)
                {
                    case TSetMode.CommEtn:
                        GFun.ReflectionMain("ShowSetCodeResult", TEtnType.CommEtn, _code);
                        break;
                    case TSetMode.Toilet:
                        GFun.ReflectionMain("ShowSetCodeResult", TEtnType.Toilet, _code);
                        break;
                    case TSetMode.DoorLamp:
                        GFun.ReflectionMain("ShowSetCodeResult", TEtnType.DoorLamp, _code);
                        break;
                }
                this.Close();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }

        }

        /// <summary>
        /// "CloseHost" runs before the sound is released, and only the release step is inside the
        /// try.
        /// </summary>
        private void frmNoSrnSetCode_FormClosed(object sender, FormClosedEventArgs e)
        {
            GFun.ReflectionMain("CloseHost");
            try
            {
                CloseMusic();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
    }
}

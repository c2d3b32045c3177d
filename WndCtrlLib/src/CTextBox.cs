/*
 * A text box that limits its content by byte count in the system default encoding rather than by
 * character count, and can optionally pass key presses to GFun.InputNumber. KeyPress rejects a
 * typed character whose addition would push the byte count past InputLen. TextChanged trims text
 * that arrives by other routes, such as paste or a Text assignment, by dropping trailing
 * characters until it fits.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace WndCtrlLib
{
	/// <summary>
	/// 限制输入字节长度的文本框
	/// </summary>
	[DefaultEvent("Click")]
	public class CTextBox : TextBox
	{
		private int mInputLen = 32000;
		private bool mOnlyNumber = false;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CTextBox()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
		}
        #region Property/Event

        [Category("Appearance"), DefaultValue(32000), Description("输入数据长度")]
        public int InputLen
        {
            get { return this.mInputLen; }
            set { this.mInputLen = value; }
        }

        [Category("Appearance"), DefaultValue(false), Description("是否仅输入数字")]
        public bool OnlyNumber
        {
            get { return this.mOnlyNumber; }
            set { this.mOnlyNumber = value; }
        }

        #endregion

		#region 事件响应

		private void CTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{			try
			{				//退格键和回车键不拦截
				// Backspace (8) and Enter (13) add no characters, so they pass even when the box
				// is full.
				if (e.KeyChar == 8 || e.KeyChar == (char)13)
				{					return;
				}
				
				//如果只能输入数字
				if (mOnlyNumber == true)
				{					ZENDAVO.DrameTia.GFun.InputNumber(e);
				}

				// Selected text is replaced by the keystroke, so its bytes are subtracted below.
				// With one byte per ASCII character, Text "abcd", "b" selected and a limit of 4,
				// typing "e" gives 5 - 1 = 4 and is allowed; with nothing selected, 5 > 4 blocks
				// it.
				int lSelen = System.Text.Encoding.Default.GetByteCount(this.SelectedText);

				//根据不同输入法，统计字符串长度
				//更新文本框中字符串时，先取得新的字符串
				int lLen = System.Text.Encoding.Default.GetByteCount
					((Text+e.KeyChar.ToString()));
				
				//若总长度超出最大值，则停止信号传递
				if ((lLen-lSelen) >this.InputLen)
				{
					e.Handled = true;
				}				
			}
			catch(System.Exception lEx)
			{
				ZENDAVO.DrameTia.Excp.WriterExcp(lEx);
			}
		}
		
		/// <summary>
		/// 响应输入框的改变
		/// </summary>
		private void CTextBox_TextChanged(object sender, System.EventArgs e)
		{			try
			{
				string lInput = Text;

				//取得字符串原始长度
				int lLen = System.Text.Encoding.Default.GetByteCount(lInput);
				while ( mInputLen < System.Text.Encoding.Default.GetByteCount(lInput) )
				{
					//若当前长度超出则删除最后一个字符
					lInput = lInput.Substring(0, lInput.Length -1);
				}
				//若有改变，则更新输入框中字符串
				if (lLen > mInputLen)
				{
					// Assigning only when the original was too long avoids raising TextChanged
					// again for unchanged text. The reassignment does raise it once more, but that
					// pass finds the text within the limit and stops.
					this.Text = lInput;
				}
			}			catch(System.Exception lEx)
			{
				ZENDAVO.DrameTia.Excp.WriterExcp(lEx);
			}
		}

		#endregion

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// CTextBox
			// 
			this.SuspendLayout();
			this.TextChanged += new System.EventHandler(this.CTextBox_TextChanged);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CTextBox_KeyPress);
			this.ResumeLayout(false);
		}

		#endregion
    }
}

using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace WndCtrlLib
{
	partial class CTrackBar
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Panel btnCtrl;
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源,为 true;否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCtrl = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			this.btnCtrl.BackColor = System.Drawing.Color.Transparent;
			this.btnCtrl.Location = new System.Drawing.Point(13, 20);
			this.btnCtrl.Name = "btnCtrl";
			this.btnCtrl.Size = new System.Drawing.Size(23, 24);
			this.btnCtrl.TabIndex = 0;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.btnCtrl);
			this.DoubleBuffered = true;
			this.Name = "CTrackBar";
			this.Size = new System.Drawing.Size(284, 57);
			this.ResumeLayout(false);
		}

		#endregion
	}
}

/*
 * Starts backups into the backup path and restores a chosen backup, listing the subdirectories
 * found under that path. The backup path is read fresh from an XML settings file beside the
 * executable on every access, with a fixed default as fallback. The buttons call BackupAndReturn
 * synchronously and then report the outcome in the status label. Other code can also drive the
 * status text and the list refresh through custom window messages handled in WndProc.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace OneKeyBackup {
	/// <summary>
	/// 系统备份与还原：把程序目录备份到备份路径下的日期目录，或把所选备份还原回程序目录
	/// </summary>
	public partial class frmBakeup : Form {
		public frmBakeup() {
			InitializeComponent();
			BackupAndReturn.SetRedrawStyle(this);
			LoadBackupList();
		}

		/// <summary>
		/// 备份路径，取自程序目录下的备份参数.xml（主程序的自动备份设置）
		/// </summary>
		public static string BackupPath {
			get {
				// This default is returned when the settings file is missing or has no non-empty
				// Backup_Path node; any load or XPath error is logged and the default is still
				// returned.
				string path = @"D:\亚华软件备份\ALVOFEN-916";
				try {
					string file = Application.StartupPath + @"\备份参数.xml";
					if (File.Exists(file)) {
						XmlDocument doc = new XmlDocument();
						doc.Load(file);
						XmlNode node = doc.SelectSingleNode("//Backup_Path");
						if (node != null && node.InnerText != "")
							path = node.InnerText;
					}
				} catch (Exception ex) {
					Excp.WriterExcp(ex);
				}
				return path;
			}
		}

		/// <summary>
		/// 列出备份路径下的备份目录
		/// </summary>
		private void LoadBackupList() {
			try {
				string path = BackupPath;
				lblPath.Text = "备份路径：" + path;
				lstBackup.Items.Clear();
				if (Directory.Exists(path)) {
					string[] dirs = Directory.GetDirectories(path);
					// The folders are sorted by full path, so the list has a stable order whatever
					// order the file system returns.
					Array.Sort(dirs);
					foreach (string dir in dirs)
						lstBackup.Items.Add(Path.GetFileName(dir));
				}
			} catch (Exception ex) {
				Excp.WriterExcp(ex);
			}
		}

		private void btnBackup_Click(object sender, EventArgs e) {
			try {
				ShowBackupStart();
				bool IsTrue = true;
				// IsTrue starts true, and Backup reports failure by clearing it through the ref
				// parameter; the 1 or 0 that follows picks the status text and reloads the list.
				BackupAndReturn.Backup(BackupPath, ref IsTrue);
				ShowBackupResult(IsTrue ? 1 : 0);
			} catch (Exception ex) {
				Excp.WriterExcp(ex);
			}
		}

		private void btnResume_Click(object sender, EventArgs e) {
			try {
				if (lstBackup.SelectedItem == null) {
					lblState.Text = "请选择要还原的备份";
					return;
				}
				string name = lstBackup.SelectedItem.ToString();
				if (MessageBox.Show("确定把程序还原到 " + name + " 的备份吗？", "系统备份与还原", MessageBoxButtons.YesNo) != DialogResult.Yes)
					return;
				bool IsTrue = true;
				// The list entry holds only the folder name, so it is joined back onto the current
				// backup path.
				BackupAndReturn.Resume(Path.Combine(BackupPath, name), ref IsTrue);
				lblState.Text = IsTrue ? "还原成功：" + name : "还原失败";
			} catch (Exception ex) {
				Excp.WriterExcp(ex);
			}
		}

		private void ShowBackupStart() {
			lblState.Text = "正在备份，请稍候……";
			// The label is repainted at once, because the synchronous backup that follows keeps
			// the UI thread busy and would otherwise hide the waiting text.
			lblState.Refresh();
		}

		/// <param name="result">1 备份成功，0 备份失败，2 已删除过期备份</param>
		private void ShowBackupResult(int result) {
			if (result == 1)
				lblState.Text = "备份成功";
			else if (result == 2)
				lblState.Text = "已删除过期备份";
			else
				lblState.Text = "备份失败";
			LoadBackupList();
		}

		protected override void WndProc(ref Message m) {
			// WParam of WM_BackUpAndReturn carries the same 0/1/2 code that ShowBackupResult
			// takes. Every message, handled or not, still goes on to base.WndProc.
			switch ((TMsg)m.Msg) {
				case TMsg.WM_BackUpAndReturn:
					ShowBackupResult((int)m.WParam);
					break;
				case TMsg.WM_BackUpAndReturn_Start:
					ShowBackupStart();
					break;
				case TMsg.WM_Refreshself:
					LoadBackupList();
					break;
			}
			base.WndProc(ref m);
		}

		private void frmBakeup_Paint(object sender, PaintEventArgs e) {
			BackupAndReturn.DrawFormBakgrnd(e.Graphics, this, GSkin.Skin.FormBakGrnd);
		}
	}
}

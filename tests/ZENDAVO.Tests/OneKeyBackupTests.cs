/*
 * Writes the backup tool's settings with a fresh temporary target, backs up the prepared program
 * folder, changes a file and then restores the backup. The checks require the copy to hold Data
 * and the settings file but not the 日志 folder. The target folder is deleted in finally.
 */
using System.IO;
using OneKeyBackup;
using Xunit;

// The backup tool 系统备份与还原.exe backs the program folder up under 备份参数.xml's path and restores it.
public class OneKeyBackupTests
{
    public OneKeyBackupTests() { ProgramDir.Use(); }

    [Fact]
    public void BackupThenRestoreBringsTheFileBack()
    {
        string target = Path.Combine(Path.GetTempPath(), "ZENDAVO.Backup." + System.Guid.NewGuid().ToString("N"));
        File.WriteAllText(Path.Combine(ProgramDir.Dir, "备份参数.xml"), "<TBackup_Data><Backup_Path>" + target + "</Backup_Path></TBackup_Data>");
        Directory.CreateDirectory(Path.Combine(ProgramDir.Dir, "Data"));
        Directory.CreateDirectory(Path.Combine(ProgramDir.Dir, "日志"));
        string probe = Path.Combine(ProgramDir.Dir, "Data", "probe.txt");
        File.WriteAllText(probe, "before");
        try
        {
            // ok is passed by reference and must still be true after each call.
            bool ok = true;
            string folder = BackupAndReturn.Backup(frmBakeup.BackupPath, ref ok);
            Assert.True(ok);
            // The backup is created as a subfolder directly under the configured path.
            Assert.Equal(target, Path.GetDirectoryName(folder));
            Assert.True(File.Exists(Path.Combine(folder, "Data", "probe.txt")));
            Assert.True(File.Exists(Path.Combine(folder, "备份参数.xml")));
            Assert.False(Directory.Exists(Path.Combine(folder, "日志")));

            File.WriteAllText(probe, "after");
            BackupAndReturn.Resume(folder, ref ok);
            Assert.True(ok);
            Assert.Equal("before", File.ReadAllText(probe));
        }
        finally
        {
            Directory.Delete(target, true);
        }
    }
}

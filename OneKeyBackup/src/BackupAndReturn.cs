/*
 * Copies the program's own directory tree into a new time-named backup folder, and copies such a
 * folder back over it. It also holds small WinForms helpers for painting a gradient background,
 * turning on custom painting, picking a font and finding the data folder. Backup walks the startup
 * directory's subfolders through CopyDirectory and then its loose files through CopyFiles, and
 * Resume runs the same two copiers in the other direction. The copiers report trouble only by
 * clearing the shared ref flag and logging through Excp, so callers set the flag to true
 * beforehand and read it afterwards. Nothing is ever deleted, so files that are absent from the
 * source stay in place.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace OneKeyBackup {

    public class BackupAndReturn {

        /// <summary>
        /// 复制文件夹
        /// </summary>
        /// <param name="srcDir">源文件</param>
        /// <param name="tgtDir">目标文件</param>
        /// <param name="IsTrue"></param>
        private static void CopyDirectory(string srcDir, string tgtDir, ref bool IsTrue) {
            try {
                DirectoryInfo source = new DirectoryInfo(srcDir);
                DirectoryInfo target = new DirectoryInfo(tgtDir);
                // The test is a case-insensitive prefix match on full paths, so copying a
                // directory onto itself or into any folder beneath it is refused. Without it, a
                // backup root inside the startup directory would be copied into its own newest
                // backup below it, again and again.
                if (target.FullName.StartsWith(source.FullName, StringComparison.CurrentCultureIgnoreCase)) {
                    throw new Exception("源目录和目标目录相同");
                }
                // A missing source is not an error: nothing is copied and the flag keeps its
                // value.
                if (!source.Exists) {
                    return;
                }
                if (!target.Exists) {
                    target.Create();
                }
                FileInfo[] files = source.GetFiles();
                for (int i = 0; i < files.Length; i++) {
                    string src = files[i].FullName;
                    string name = files[i].Name;
                    string tgt = target.FullName + "\\" + name;
                    // Files whose full path contains either marker are skipped at every depth, and
                    // other files overwrite same-named files in the target.
                    if (!src.Contains("AutoUpdate") && !src.Contains("系统备份与还原"))
                        File.Copy(src, tgt, true);
                }
                // Each subdirectory recurses with its own try block, so a failure inside one child
                // is logged there and the loop moves on to the next sibling. A failure in this
                // directory's file loop, by contrast, abandons its remaining files and all of its
                // subdirectories.
                DirectoryInfo[] dirs = source.GetDirectories();
                for (int j = 0; j < dirs.Length; j++) {
                    string path = dirs[j].FullName;
                    string name = dirs[j].Name;
                    string str = target.FullName + "\\" + name;
                    CopyDirectory(path, str, ref IsTrue);
                }
            } catch (Exception ex) {
                // The flag is only ever cleared, never set back to true, so one failure anywhere
                // leaves it false for the whole operation.
                IsTrue = false;
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="srcFile">源文件</param>
        /// <param name="tgtFile">目标文件</param>
        /// <param name="IsTrue"></param>
        public static void CopyFiles(string srcFile, string tgtFile, ref bool IsTrue) {
            try {
                string fileName = srcFile;
                // The second argument is a directory, and the file keeps its name inside it:
                // C:\A\x.dll and D:\B give D:\B\x.dll, and any existing file there is overwritten.
                string newName = Path.Combine(tgtFile, Path.GetFileName(srcFile));
                File.Copy(fileName, newName, true);
            } catch (Exception ex) {
                IsTrue = false;
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 备份
        /// </summary>
        /// <param name="path"></param>
        /// <param name="IsTrue"></param>
        /// <returns></returns>
        public static string Backup(string path, ref bool IsTrue) {
            string newPath = string.Empty;
            try {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                string BackupPath = Application.StartupPath;
                // Each run gets a folder named from the local time to the second, with dots in
                // place of colons because Windows forbids colons in names. Two runs in the same
                // second share one folder.
                string BackupNowPath = path + "\\" + DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");
                if (!Directory.Exists(BackupNowPath))
                    Directory.CreateDirectory(BackupNowPath);

                string[] dirlist;
                string[] filelist;
                dirlist = Backup_List;
                foreach (string dir in dirlist) {
                    // Folders whose full path contains 日志 or 通话录音 are skipped; 日志 is the folder
                    // Excp writes its logs into.
                    if (!dir.Contains("日志") && !dir.Contains("通话录音")) {
                        CopyDirectory(dir, Path.Combine(BackupNowPath, Path.GetFileName(dir)), ref IsTrue);
                    }
                }

                /////备份软件包
                filelist = Directory.GetFiles(BackupPath);
                // Only the top-level files of the startup directory are copied here, with no name
                // filter.
                foreach (string file in filelist) {
                    CopyFiles(file, BackupNowPath, ref IsTrue);
                }

                // This is reached after every copy has been attempted, so the result is empty only
                // when creating or listing directories throws. Individual copy failures still
                // return the folder and show up only through the flag.
                newPath = BackupNowPath;

            } catch (Exception ex) {
                IsTrue = false;
                Excp.WriterExcp(ex);
            }
            return newPath;
        }

        /// <summary>
        /// 还原
        /// </summary>
        /// <param name="path"></param>
        /// <param name="IsTrue"></param>
        /// <returns></returns>
        public static string Resume(string path, ref bool IsTrue) {
            string newPath = string.Empty;
            try {
                if (Directory.Exists(path)) {
                    string Appath = Application.StartupPath;
                    string[] dirlist;
                    string[] filelist;
                    dirlist = Directory.GetDirectories(path);
                    foreach (string dir in dirlist) {
                        // Each backed-up subfolder goes back under the startup directory with the
                        // same name, and CopyDirectory's marker filters apply again.
                        CopyDirectory(dir, Path.Combine(Appath, Path.GetFileName(dir)), ref IsTrue);
                    }
                    filelist = Directory.GetFiles(path);
                    foreach (string file in filelist) {
                        if (!file.Contains("系统备份与还原"))
                            CopyFiles(file, Appath, ref IsTrue);
                    }
                }
            } catch (Exception ex) {
                IsTrue = false;
                Excp.WriterExcp(ex);
            }
            return newPath;
        }

        /// <summary>
        /// 备份列表
        /// </summary>
        private static string[] Backup_List {
            get {
                return Directory.GetDirectories(Application.StartupPath);
            }
        }

        /// <summary>
        /// 重绘窗体背景
        /// </summary>
        /// <param name="g"></param>
        /// <param name="Ctrl"></param>
        /// <param name="drawColor"></param>
        public static void DrawFormBakgrnd(Graphics g, Control Ctrl, Color drawColor) {
            try {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                Color edgeColor = Color.White;
                // The bottom 30 pixels are left unpainted. A control exactly 30 pixels tall gives
                // a zero-height rectangle, which the brush constructor rejects; the exception is
                // logged and nothing is drawn.
                Rectangle rt = new Rectangle(0, 0, Ctrl.Width, Ctrl.Height - 30);
                using (LinearGradientBrush brh = new LinearGradientBrush(rt, edgeColor, drawColor, LinearGradientMode.Vertical)) {
                    // Factors run from white (0) to drawColor (1) down the rectangle. It is white
                    // at the top, 40% toward drawColor at 30% height, strongest at 80% at 60%
                    // height, back to 50% at 75% height, and white again at the bottom edge.
                    float[] relativeIntensities = { 0.0f, 0.4f, 0.8f, 0.5f, 0.0f };
                    float[] relativePositions = { 0.0f, 0.3f, 0.6f, 0.75f, 1.0f };
                    Blend _relBlend = new Blend();
                    _relBlend.Factors = relativeIntensities;
                    _relBlend.Positions = relativePositions;
                    brh.Blend = _relBlend;
                    g.FillRectangle(brh, rt);
                }
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 设置重绘形式
        /// </summary>
        /// <param name="Ctrl"></param>
        public static void SetRedrawStyle(Control Ctrl) {
            try {
                object ctrl = Ctrl;
                // SetStyle and UpdateStyles are protected on Control, so they are reached through
                // reflection with non-public instance binding; UpdateStyles then applies the
                // changed style bits to the live window.
                System.Reflection.MethodInfo method = ctrl.GetType().GetMethod("SetStyle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (method != null) {
                    method.Invoke(ctrl, new object[] {
                        ControlStyles.UserPaint
                        | ControlStyles.ResizeRedraw
                        | ControlStyles.Selectable
                        | ControlStyles.SupportsTransparentBackColor
                        | ControlStyles.AllPaintingInWmPaint
                        | ControlStyles.DoubleBuffer,
                        true
                    });
                }
                method = ctrl.GetType().GetMethod("UpdateStyles", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (method != null) {
                    method.Invoke(ctrl, new object[] { });
                }
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 获取字体 For Vista
        /// </summary>
        /// <returns></returns>
        public static string Get997FontName() {
            string sFontName = "楷体_GB2312";
            try {
                if (BackupAndReturn.SystemNT6)
                    sFontName = "楷体";
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
            return sFontName;
        }

        /// <summary>
        /// 是否操作系统版本6
        /// </summary>
        public static bool SystemNT6 {
            get {
                bool os = false;
                OperatingSystem osVersition = Environment.OSVersion;
                // Only NT-family systems with a major version of 6 or more count, so version 5.1
                // gives false and 6.1 gives true.
                if ((osVersition.Platform == PlatformID.Win32NT) && (osVersition.Version.Major > 5))
                    os = true;
                return os;
            }
        }

        /// <summary>
        /// 获得数据目录
        /// </summary>
        /// <returns></returns>
        public static string GetDataDir() {
            // The trailing backslash lets callers append a bare file name, as GSkin does with
            // Skin.xml. If creating the folder fails, the path is still returned and the failure
            // is only logged.
            string dataBase = Application.StartupPath + "\\Data\\";
            try {
                if (!Directory.Exists(dataBase))
                    Directory.CreateDirectory(dataBase);
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
            return dataBase;
        }
    }
}

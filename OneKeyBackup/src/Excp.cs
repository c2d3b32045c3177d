/*
 * Writes append-only text logs under the application's base directory. Exception reports go to a
 * monthly file in 日志; byte traffic goes in hex either to monthly files under 日志\执行命令 or to daily
 * files under 命令日志; free-text test lines go to daily files under 测试数据. Every writer swallows its
 * own errors, because the rest of the program calls WriterExcp from inside its catch blocks and a
 * failing log must not throw again. Each path helper creates its folder on demand and returns an
 * empty string if that fails.
 */
using System;
using System.IO;

namespace OneKeyBackup {
    /// <summary>
    /// 异常处理
    /// </summary>
    public static class Excp {

        /// <summary>
        /// Returns the exception-log folder, creating it first; this is the same folder that
        /// BackupAndReturn.Backup's folder filter leaves out.
        /// </summary>
        public static string GetDsignPath() {
            string path = string.Empty;
            try {
                path = AppDomain.CurrentDomain.BaseDirectory;
                string Dsign_Path = path + "\\日志";
                if (!Directory.Exists(Dsign_Path))
                    Directory.CreateDirectory(Dsign_Path);
                return Dsign_Path;
            }
            catch (Exception ex) {
                ex.ToString();
            }
            return String.Empty;
        }

        /// <summary>
        /// 保存异常日志信息
        /// </summary>
        /// <param name="ex"></param>
        public static void WriterExcp(Exception ex) {
            try {
                // The month is not zero-padded, so March of year Y goes to Y-3.log and October to
                // Y-10.log, and one file collects a whole month.
                string LogName = string.Format("{0}-{1}", DateTime.Now.Year, DateTime.Now.Month);
                string Path = GetDsignPath();
                string FileFullName = string.Format("{0}\\{1}.log", Path, LogName);
                // An entry holds only the local time, the stack trace and the message. It already
                // ends in CRLF and WriteLine adds another, so entries are separated by a blank
                // line.
                string LogValue = "发生时间：\r\n   " + DateTime.Now.ToString() + "\r\n发生位置：\r\n" + ex.StackTrace + "\r\n发生原因：\r\n   " + ex.Message + "\r\n";
                StreamWriter fileLog = File.AppendText(FileFullName);
                fileLog.WriteLine(LogValue);
                fileLog.Close();
            } catch {
            }
        }

        /// <summary>
        /// 获得执行命令路径
        /// </summary>
        /// <returns></returns>
        private static string GetExeCmd() {
            string path = string.Empty;
            try {
                path = AppDomain.CurrentDomain.BaseDirectory;
                string Cmd_Path = path + "\\日志";
                if (!Directory.Exists(Cmd_Path))
                    Directory.CreateDirectory(Cmd_Path);
                Cmd_Path += "\\执行命令";
                if (!Directory.Exists(Cmd_Path))
                    Directory.CreateDirectory(Cmd_Path);
                return Cmd_Path;
            } catch (Exception ex) {
                ex.ToString();
            }
            return String.Empty;
        }

        /// <summary>
        /// 获取命令字节流
        /// </summary>
        /// <param name="buff"></param>
        /// <returns></returns>
        private static string GetStrByBytes(byte[] buff) {
            // The length is padded to at least two digits (5 gives 05, 300 stays 300), and each
            // byte then becomes two uppercase hex digits and a space. So {0x0A, 0xFF} gives "
            // 长度：02 数据 0A FF ". A null array throws at buff.Length, before the try, and
            // WriterExeCmd's empty catch absorbs it.
            string value = "  长度：" + buff.Length.ToString("D2") + " 数据 ";
            try {
                foreach (byte bty in buff) {
                    value += bty.ToString("X2") + " ";
                }
            } catch (Exception ex) {
                WriterExcp(ex);
            }
            return value;
        }

        /// <summary>
        /// 写发送命令日志
        /// </summary>
        /// <param name="buff"></param>
        /// <param name="IsRecv"></param>
        public static void WriterExeCmd(byte[] buff, bool IsRecv) {
            try {
                string LogName = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString();
                string Path = GetExeCmd();
                string FileFullName = Path + "\\" + LogName + ".log";
                string LogValue = string.Empty;
                // An entry is the direction word, then the time with milliseconds, then the length
                // and bytes, followed by a blank line.
                if (IsRecv)
                    LogValue = LogValue + "接收 ";
                else
                    LogValue = LogValue + "发送 ";
                LogValue += DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss fff");
                LogValue += GetStrByBytes(buff) + "\r\n";
                StreamWriter fileLog = File.AppendText(FileFullName);
                fileLog.WriteLine(LogValue);
                fileLog.Close();
            } catch {
            }
        }

        /// <summary>
        /// 记录命令
        /// </summary>
        /// <param name="buff"></param>
        /// <param name="OnRecv"></param>
        public static void CommandLog(byte[] buff, bool OnRecv) {
            try {
                string path = AppDomain.CurrentDomain.BaseDirectory;
                string SQL_Path = path + "\\命令日志";
                if (!Directory.Exists(SQL_Path))
                    Directory.CreateDirectory(SQL_Path);
                // Logs go to one file per day, named by date, inside the folder just ensured.
                string filename = path + "\\命令日志\\" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
                // GetBuffStr's trailing space is trimmed, and a lone carriage return is added
                // before WriteLine's own line break.
                string text = DateTime.Now.ToString("HH:mm:ss.fff") + "  " + Excp.GetBuffStr(buff).Trim() + "\r";
                if (OnRecv)
                    text = "收：" + text;
                else
                    text = "发：" + text;
                StreamWriter kk = File.AppendText(filename);
                kk.WriteLine(text);
                kk.Close();
            } catch {
            }
        }

        /// <summary>
        /// 获取命令字节流
        /// </summary>
        /// <param name="buff"></param>
        /// <returns></returns>
        public static string GetBuffStr(byte[] buff) {
            string text = String.Empty;
            try {
                string text2 = "";
                for (int i = 0; i < buff.Length; i++) {
                    // Each byte becomes 0x plus two uppercase hex digits and a space, so {0x0A,
                    // 0xFF} gives "0x0A 0xFF ". A null array is caught and logged, and the method
                    // returns an empty string.
                    text2 += "0x" + string.Format("{0:X2}", buff[i]) + " ";
                }
                text = text2;
            } catch (Exception ex) {
                WriterExcp(ex);
            }
            return text;
        }

        /// <summary>
        /// 获得测试路径
        /// </summary>
        /// <returns></returns>
        private static string GetTestPath() {
            string path = string.Empty;
            try {
                path = AppDomain.CurrentDomain.BaseDirectory;
                string W_path = path + "\\测试数据";
                if (!Directory.Exists(W_path))
                    Directory.CreateDirectory(W_path);
                return W_path;
            } catch (Exception ex) {
                ex.ToString();
            }
            return String.Empty;
        }

        /// <summary>
        /// 测试用
        /// </summary>
        /// <param name="txt"></param>
        public static void WriteTestText(string txt) {
            try {
                string LogName = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                string Path = GetTestPath();
                string FileFullName = Path + "\\" + LogName + ".log";
                StreamWriter fileLog = File.AppendText(FileFullName);
                // The timestamp is written directly before the text, with no separator.
                fileLog.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + txt);
                fileLog.Close();
            } catch {
            }
        }
    }
}

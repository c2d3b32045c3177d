/*
 * Appends diagnostic text to files in folders beside the executing assembly: exception records,
 * hex dumps of byte packets sent or received, and free test text. Each public writer gets its
 * folder from a helper (or inline code) that creates missing directories, names the file from the
 * current date, then opens the file with File.AppendText, writes one entry and closes it. Every
 * failure inside the writers is caught and dropped, so logging never throws to the caller. The
 * folder helpers return an empty string on error, and the writer then builds its file path from
 * that empty string.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace ZENDAVO.DrameTia
{
    /// <summary>
    /// 异常写入文件
    /// </summary>
    public static class Excp
    {
        /// <summary>
        /// 获取当前可执行程序目录下的日志目录
        /// </summary>
        /// <returns></returns>
        public static string GetDsignPath()
        {
            // Any failure in resolving the assembly location or creating the folder lands in the
            // catch below, and the method returns an empty string instead of throwing.
            try
            {
                string s_path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // Joined with a literal backslash, so the result always uses Windows separators.
                string s_r = s_path + "\\日志";

                // 如果没有记录日志的文件夾则创建之
                if (!Directory.Exists(s_r))
                {
                    Directory.CreateDirectory(s_r);
                }

                return s_r;
            }
            catch (Exception e)
            {
                // The exception is not recorded here; control falls through to the empty-string
                // return.
                e.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// 异常记录
        /// </summary>
        /// <param name="ex">异常类</param>
        public static void WriterExcp(Exception ex)
        {
            try
            {
                string s_file_name;
                string s_path;
                string s_file_name_path;
                string s_context;
                StreamWriter sw;

                // 保存日志的文件名
                s_file_name = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString();

                // The file name set above has an unpadded month, so May 2024 gives "2024-5", and
                // all exceptions of one month share one file.
                s_path = GetDsignPath();  // 日志存储的路徑

                //取文件路徑和
                s_file_name_path = s_path + "\\" + s_file_name + ".log";

                //创建要写到日志的內容
                s_context = "发生时间：\r\n   " + DateTime.Now.ToString() + "\r\n" +
                    "发生位置：\r\n" + ex.StackTrace + "\r\n" +
                    "发生原因：\r\n   " + ex.Message + "\r\n";

                // AppendText creates the file if it does not exist and otherwise appends to it;
                // Close flushes the entry to disk.
                sw = File.AppendText(s_file_name_path);
                sw.WriteLine(s_context);
                sw.Close();
            }
            catch //记录日志出错不让程序退出步处理任何事情
            { }
        }

        /// <summary>
        /// 获取执行命令日志存放的目录
        /// </summary>
        /// <returns></returns>
        private static string GetExeCmd()
        {
            // Builds the same log folder as GetDsignPath, plus a command subfolder inside it.
            try
            {
                // Same assembly-to-folder conversion as GetDsignPath; both must change together or
                // exception and command logs drift apart.
                string s_path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                string s_r = s_path + "\\日志";

                // 如果没有记录日志的文件夾则创建之
                if (!Directory.Exists(s_r))
                {
                    Directory.CreateDirectory(s_r);
                }

                // Command logs go one level deeper, into the 执行命令 subfolder, so they stay apart
                // from exception logs of the same month.
                s_r += "\\执行命令";
                if (!Directory.Exists(s_r))
                {
                    Directory.CreateDirectory(s_r);
                }

                return s_r;
            }
            catch (Exception e)
            {
                e.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// 通过比特数组获取数据内容
        /// </summary>
        /// <param name="buff">比特数组</param>
        /// <returns>数据内容</returns>
        private static string GetStrByBytes(byte[] buff)
        {
            // "D2" pads the length to at least two digits, so a 5-byte buffer gives "05" and a
            // 300-byte buffer gives "300". A null buffer throws here, outside the try, so the
            // exception goes to the caller's catch.
            string s_r = "  长度：" + buff.Length.ToString("D2") + " 数据 ";

            try
            {
                foreach (byte b in buff)
                {
                    // Each byte becomes two uppercase hex digits and a space, e.g. {0x0A, 0xFF}
                    // gives "0A FF ".
                    s_r += b.ToString("X2") + " ";
                }
            }
            catch (Exception e)
            {
                // On failure the exception is logged and the partly built string is still
                // returned.
                WriterExcp(e);
            }

            return s_r;
        }

        /// <summary>
        /// 执行命令记录
        /// </summary>
        /// <param name="buff">数据包</param>
        /// <param name="IsRecv">为真时表示接收</param>
        public static void WriterExeCmd(byte[] buff, bool IsRecv)
        {
            try
            {
                string s_file_name;
                string s_path;
                string s_file_name_path;
                string s_context;
                StreamWriter sw;

                // 保存日志的文件名
                s_file_name = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString();

                s_path = GetExeCmd();  // 日志存储的路徑

                //取文件路徑和
                s_file_name_path = s_path + "\\" + s_file_name + ".log";

                s_context = string.Empty;
                //创建要写到日志的內容
                if (IsRecv)
                {
                    s_context += "接收 ";
                }
                else
                {
                    s_context += "发送 ";
                }

                // Dots separate the time fields, e.g. "2024-05-03 14.07.09 123".
                s_context += DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss fff");
                // The entry ends with "\r\n" and WriteLine adds another line break, so a blank
                // line separates entries.
                s_context += GetStrByBytes(buff) + "\r\n";

                sw = File.AppendText(s_file_name_path);
                sw.WriteLine(s_context);
                sw.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 命令记录
        /// </summary>
        /// <param name="buff"></param>
        public static void CommandLog(byte[] buff, bool OnRecv)
        {
            try
            {
                // Uses its own 命令日志 folder and daily .txt files, independent of GetExeCmd.
                string s_path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                string s_sPath = s_path + "\\命令日志";

                // 如果没有记录日志的文件夾则创建之
                if (!Directory.Exists(s_sPath))
                {
                    Directory.CreateDirectory(s_sPath);
                }

                string s_sFilePath = s_path + "\\命令日志\\" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
                // Trim drops the trailing space left by GetBuffStr. If the buffer is null,
                // GetBuffStr logs the exception and returns empty, so the entry holds only the
                // timestamp.
                string s_sContent = DateTime.Now.ToString("HH:mm:ss.fff") + "  " + GetBuffStr(buff).Trim() + "\r";

                if (OnRecv)
                {
                    // The direction prefix goes in front of the timestamp: 收 for received data, 发
                    // for sent data.
                    s_sContent = "收：" + s_sContent;
                }
                else
                {
                    s_sContent = "发：" + s_sContent;
                }

                StreamWriter sw = File.AppendText(s_sFilePath);
                sw.WriteLine(s_sContent);
                sw.Close();
            }
            catch { }
        }

        /// <summary>
        /// 取得字节数组的字符描述
        /// </summary>
        /// <param name="buff">数组</param>
        /// <returns>返回字符描述</returns>
        public static string GetBuffStr(byte[] buff)
        {
            string s_r = string.Empty;
            try
            {
                string s = "";
                // Each byte becomes "0x", two uppercase hex digits and a space, e.g. {0x01, 0xAB}
                // gives "0x01 0xAB ".
                for (int i = 0; i < buff.Length; i++)
                {
                    s += "0x" + String.Format("{0:X2}", buff[i]) + " ";
                }

                s_r = s;
            }
            catch (Exception e)
            {
                // s_r is assigned only after the loop finishes, so any failure, including a null
                // array, returns an empty string after the exception is recorded.
                WriterExcp(e);
            }

            return s_r;
        }

        /// <summary>
        /// 获取测试数据路径
        /// </summary>
        /// <returns></returns>
        private static string GetTestPath()
        {
            // Same create-if-missing pattern, for the 测试数据 folder.
            try
            {
                string s_path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                string s_r = s_path + "\\测试数据";

                // 如果没有记录日志的文件夾则创建之
                if (!Directory.Exists(s_r))
                {
                    Directory.CreateDirectory(s_r);
                }

                return s_r;
            }
            catch (Exception e)
            {
                e.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// 测试数据记录
        /// </summary>
        /// <param name="txt">测试数据</param>
        public static void WriteTestText(string txt)
        {
            try
            {
                string s_file_name;
                string s_path;
                string s_file_name_path;
                StreamWriter sw;

                // 保存日志的文件名
                s_file_name = DateTime.Now.ToString("yyyy-MM-dd");

                // Test files are named per day, e.g. "2024-05-03.log", unlike the monthly
                // exception and command files.
                s_path = GetTestPath();  // 日志存储的路徑

                //取文件路徑和
                s_file_name_path = s_path + "\\" + s_file_name + ".log";

                sw = File.AppendText(s_file_name_path);
                // Each entry is a timestamp line followed by the text on the next line.
                sw.WriteLine(
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n" + txt
                    );
                sw.Close();
            }
            catch
            {

            }
        }

    }
}

/*
 * Builds one WAV file, Voice.wav in the application start folder, by joining the audio data of
 * voice clips named in a comma-separated list. MergeVoice assembles a fixed 56-byte header with
 * the MergeBuff helpers, writes it, and then appends each clip's data section, reading that
 * section's length with Get_DataLen. Three length slots in the header are written as zero or
 * placeholder bytes first. They are patched with Get_DataLen_Buff once the total size is known, so
 * the header is written before the clips and patched after them.
 */
using System;
using ZENDAVO.DrameTia;
using System.IO;
namespace ZENDAVO
{
    public class CMergeVoice
    {
        /// <summary>
        /// 文件合并
        /// </summary>
        /// <param name="sourBuff">源文件</param>
        /// <param name="newBuff">待合并的文件</param>
        /// <returns>文件合并的结果</returns>
        private static byte[] MergeBuff(byte[] sourBuff, byte[] newBuff)
        {
            // A null source returns newBuff itself rather than a copy.
            if (sourBuff == null)
                return newBuff;
            // The result is the source bytes followed by the new bytes; for example, {1,2} and {3}
            // give {1,2,3}.
            byte[] buff = new byte[sourBuff.Length + newBuff.Length];
            System.Buffer.BlockCopy(sourBuff, 0, buff, 0, sourBuff.Length);
            System.Buffer.BlockCopy(newBuff, 0, buff, sourBuff.Length, newBuff.Length);
            return buff;
        }
        /// <summary>
        /// 文件合并
        /// </summary>
        /// <param name="First_Buff">源文件</param>
        /// <param name="Second_Byte">追加的文件</param>
        /// <returns>文件合并的结果</returns>
        private static byte[] MergeBuff(byte[] First_Buff, byte Second_Byte)
        {
            // Wraps the single byte so the array overload can append it after First_Buff.
            byte[] buff = new byte[] { Second_Byte };
            if (First_Buff == null)
                return buff;
            return MergeBuff(First_Buff, buff);
        }
        /// <summary>
        /// 文件合并
        /// </summary>
        /// <param name="First_Byte">源文件</param>
        /// <param name="Second_Buff">待追加的文件</param>
        /// <returns>文件合并的结果</returns>
        private static byte[] MergeBuff(byte First_Byte, byte[] Second_Buff)
        {
            // Wraps the single byte so it ends up in front of Second_Buff.
            byte[] buff = new byte[] { First_Byte };
            if (Second_Buff == null)
                return buff;
            return MergeBuff(buff, Second_Buff);
        }
        /// <summary>
        /// 文件合并
        /// </summary>
        /// <param name="First_Byte">源文件</param>
        /// <param name="Second_Byte">待追加的文件</param>
        /// <returns>文件合并的结果</returns>
        private byte[] MergeBuff(byte First_Byte, byte Second_Byte)
        {
            return new byte[] { First_Byte, Second_Byte };
        }
        /// <summary>
        /// 获取Wav文件数据的长度
        /// </summary>
        /// <param name="buff">Wav文件数据</param>
        /// <returns>数据长度</returns>
        public static long Get_DataLen(byte[] buff)
        {
            // Reads four bytes as a little-endian count; for example, {0x10,0x27,0,0} gives
            // 0x27*0x100+0x10 = 10000.
            return buff[3] * 0x1000000 + buff[2] * 0x10000 + buff[1] * 0x100 + buff[0];
        }
        /// <summary>
        /// 获取Wav文件的长度
        /// </summary>
        /// <param name="len">长度</param>
        /// <returns>转换后的结果</returns>
        public static byte[] Get_DataLen_Buff(long len)
        {
            // This is the inverse of Get_DataLen: it divides off the highest byte, keeps the
            // remainder and repeats, so 10000 gives {0x10,0x27,0,0}; the byte casts drop anything
            // above 32 bits.
            byte[] buff = new byte[4];
            buff[3] = (byte)(len / 0x1000000);
            len %= 0x1000000;
            buff[2] = (byte)(len / 0x010000);
            len %= 0x010000;
            buff[1] = (byte)(len / 0x0100);
            len %= 0x0100;
            buff[0] = (byte)(len);
            return buff;
        }
        /// <summary>
        /// 合并语音文件
        /// </summary>
        public static void MergeVoice(string VoicePath, ref long nPlayMSec)
        {
            try
            {
                // Each entry is a file name relative to GFun.GetVoiceDir(), and the list order
                // becomes the order of the audio in the output.
                string[] lstv = VoicePath.Split(',');
                string dstFilePath = GFun.AppStartPath() + @"\Voice.wav";
                byte[] RIFF = new byte[] { 0x52, 0x49, 0x46, 0x46 };
                byte[] buff = RIFF;

                // Placeholder at offsets 4–7, overwritten after all clips are written.
                byte[] buff11 = new byte[] { 0, 0, 0, 0 };
                buff = MergeBuff(RIFF, buff11);
                buff = MergeBuff(buff, new byte[] { 0x57, 0x41, 0x56, 0x45 });
                buff = MergeBuff(buff, new byte[] { 0x66, 0x6d, 0x74, 0x20 });
                buff = MergeBuff(buff, new byte[] { 0x10, 0x00, 0x00, 0x00 });
                buff = MergeBuff(buff, new byte[] { 0x01, 0x00 });
                buff = MergeBuff(buff, new byte[] { 0x01, 0x00 });
                buff = MergeBuff(buff, new byte[] { 0x80, 0x3e, 0x00, 0x00 });
                buff = MergeBuff(buff, new byte[] { 0x00, 0x7d, 0x00, 0x00 });
                buff = MergeBuff(buff, new byte[] { 0x02, 0x00 });
                buff = MergeBuff(buff, new byte[] { 0x10, 0x00 });
                buff = MergeBuff(buff, new byte[] { 0x66, 0x61, 0x63, 0x74 });
                buff = MergeBuff(buff, new byte[] { 0x04, 0x00, 0x00, 0x00 });
                // Occupies offsets 44–47 and is overwritten at the end with half the data byte
                // count.
                buff = MergeBuff(buff, new byte[] { 0x3b, 0x20, 0x00, 0x00 });
                buff = MergeBuff(buff, new byte[] { 0x64, 0x61, 0x74, 0x61 });
                // Data-length slot at offsets 52–55; the header totals 56 bytes, which matches the
                // starting value of nLen.
                buff = MergeBuff(buff, new byte[] { 0, 0, 0, 0 });
                using (FileStream fs = new FileStream(dstFilePath, FileMode.OpenOrCreate))
                using (BinaryWriter writer = new BinaryWriter(fs))
                {
                    // Running file size: the header plus each copied clip's data bytes.
                    long nLen = 56;
                    writer.Write(buff);
                    //整合所有的语言
                    foreach (var n in lstv)
                    {
                        //文件的路径
                        var srcFile = GFun.GetVoiceDir() + n;
                        //文件存在就合并
                        if (File.Exists(srcFile))
                        {
                            using (FileStream fs1 = new FileStream(srcFile, FileMode.Open))
                            using (BinaryReader br = new BinaryReader(fs1))
                            {
                                byte[] buff1 = new byte[fs1.Length];
                                br.Read(buff1, 0, buff1.Length);
                                br.Close();
                                //声音长度
                                byte[] nLen1 = new byte[4];
                                // Each clip is read with this same layout, taking its data length
                                // from offset 52 and its samples from offset 56; a file shorter
                                // than that, or a length past its end, makes BlockCopy throw, and
                                // the whole merge ends in the catch below.
                                System.Buffer.BlockCopy(buff1, 52, nLen1, 0, 4);
                                long n1 = Get_DataLen(nLen1);
                                nLen = nLen + n1;
                                byte[] nbuff = new byte[n1];
                                System.Buffer.BlockCopy(buff1, 56, nbuff, 0, nbuff.Length);
                                writer.Write(nbuff);
                            }

                        }
                    }
                    // Patches the three slots. For example, two clips of 16000 data bytes give
                    // nLen 32056, so offset 4 gets 32048, offset 44 gets 16000 and offset 52 gets
                    // 32000.
                    writer.Seek(4, SeekOrigin.Begin);
                    writer.Write(Get_DataLen_Buff(nLen - 8));
                    writer.Seek(44, SeekOrigin.Begin);
                    writer.Write(Get_DataLen_Buff((nLen - 56) / 2));
                    writer.Seek(52, SeekOrigin.Begin);
                    writer.Write(Get_DataLen_Buff(nLen - 56));
                    writer.Close();
                    // Duration in milliseconds at 32000 data bytes per second; the example above
                    // gives 1000.
                    nPlayMSec = (nLen - 56) * 1000 / 32000;
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, and nPlayMSec keeps the caller's value if the
                // failure comes before it is set.
                Excp.WriterExcp(e);
            }
        }
    }
}

/*
 * Saves and loads a settings object as an XML file with XmlSerializer, using the runtime type of
 * the value given. Errors in either direction are logged rather than thrown. On a failed read,
 * GetData falls back to the default it was handed.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace ZENDAVO.DrameTia
{
    public class GFunVar
    {
        /// <summary>
        /// 以XML文件保存一个参数结构（XmlSerializer，按值的类型）。
        /// </summary>
        public class GToXml
        {
            /// <summary>读取参数；文件不存在或读取失败时返回默认值。</summary>
            public static object GetData(string path, object deflt)
            {
                try
                {
                    // Deserializes as deflt's type, and the caller casts the result back. A null
                    // deflt throws inside the try; the exception is logged and null is returned.
                    if (File.Exists(path))
                        using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                            return new XmlSerializer(deflt.GetType()).Deserialize(fs);
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
                return deflt;
            }

            public static void SetData(string path, object v)
            {
                try
                {
                    // FileMode.Create replaces any existing file at path with the newly serialized
                    // content.
                    using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                        new XmlSerializer(v.GetType()).Serialize(fs, v);
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }
        }
    }
}

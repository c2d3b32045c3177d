/*
 * Keeps the four info panel settings of TInfoPanel in an XML file, one element per public field
 * under a Config root. Both the Data getter and setter first call CheckData, which creates the
 * directory and file if needed and then, through IniData and AddNode, adds an element for each
 * field that is missing, so the later lookups can expect every element to exist. The getter
 * converts each element's text back by field type; the setter rewrites only elements whose text
 * changed and saves only then. Failures are logged through Excp.WriterExcp rather than thrown.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace ZENDAVO.DrameTia
{
    //信息看板属性配置
    public class GInfoPanelConfig
    {
        //信息看板属性
        [Serializable]
        public struct TInfoPanel
        {
            /// <summary>
            /// Field names double as XML element names, so a renamed field finds no stored value
            /// and gets its default written under the new name.
            /// </summary>
            public bool OpenInfoPanel;       //打开工具条
            public byte TempletIndex;   //运行公告栏模板索引
            public Color BackColor;     //背景色
            public Color BorderColor;   //边框色
            //创建默认参数
            public static TInfoPanel Create()
            {
                TInfoPanel info;
                info.OpenInfoPanel = true;
                info.TempletIndex = 0;
                info.BackColor = Color.SkyBlue;
                info.BorderColor = Color.Black;
                return info;
            }
            //成员相等比较器
            public bool Equal(TInfoPanel info)
            {
                // Compares each public field by name through reflection and boxed Equals; for
                // Color this also compares whether the color is a named known color, so
                // Color.SkyBlue and an ARGB color of the same value count as different.
                foreach (FieldInfo fld in info.GetType().GetFields())
                {
                    if (!fld.GetValue(info).Equals(this.GetType().GetField(fld.Name).GetValue(this)))
                        return false;
                }
                return true;
            }
        }

        //信息看板属性数据
        public static TInfoPanel Data
        {
            // Each access reads or writes the file, and nothing is cached.
            get { return GetParaInfo(); }
            set { SetParaInfo(value); }
        }

        #region 工具类函数
        //添加结点
        static XmlNode AddElement(XmlDocument doc, XmlNode root, string NodeName, ref bool Changed)
        {
            XmlNode nd = null;
            try
            {
                // Returns the existing child with that name, or creates and appends one and sets
                // Changed; Changed is never reset to false, so one flag can gather changes over
                // several calls.
                XmlNode p = root.SelectSingleNode(NodeName);
                if (p == null)
                {
                    p = doc.CreateElement(NodeName);

                    root.AppendChild(p);
                    nd = p;
                    Changed = true;
                }
                nd = p;
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
            return nd;
        }
        //添加信息
        static void AddNode(XmlDocument doc, XmlNode root, string NodeName, string NodeValue, ref bool Changed)
        {
            try
            {
                // Only missing elements are added; an existing element keeps its text even when
                // NodeValue differs, which is how stored settings survive IniData.
                XmlNode p = root.SelectSingleNode(NodeName);
                if (p == null)
                {
                    p = doc.CreateElement(NodeName);
                    p.AppendChild(doc.CreateTextNode(NodeValue)); ;
                    root.AppendChild(p);
                    Changed = true;
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        //初始化文件信息
        static void IniData(string path, GInfoPanelConfig.TInfoPanel info)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path);
                XmlNode root = xmlDoc.DocumentElement;
                bool blChg = false;
                // info supplies the text for missing elements: the Create defaults when reading,
                // the new values when writing.
                foreach (FieldInfo fld in info.GetType().GetFields())
                {
                    string strVal;
                    object obj = fld.GetValue(info);
                    if (typeof(Color) == obj.GetType())
                    {
                        strVal = GFun.ColorString((Color)obj);
                    }
                    else
                    {
                        strVal = obj.ToString();
                    }
                    AddNode(xmlDoc, root, fld.Name, strVal, ref blChg);
                }
                if (blChg)
                {
                    // Saved only when an element was added.
                    xmlDoc.Save(path);
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        //数据文件不存在时创建文件，存在时初始化参数
        static string CheckData(GInfoPanelConfig.TInfoPanel info)
        {
            string strPath=GFun.GetDataDir();
            try
            {
                //创建目录
                if (!Directory.Exists(strPath))
                {
                    Directory.CreateDirectory(strPath);
                }
                strPath = strPath + "信息看板参数.xml";
                if (!File.Exists(strPath))
                {
                    XmlTextWriter xtw = new XmlTextWriter(strPath, Encoding.Unicode);
                    try
                    {
                        xtw.Formatting = Formatting.Indented;
                        xtw.WriteStartDocument();
                        xtw.WriteStartElement("Config");
                        xtw.WriteEndElement();
                        xtw.WriteEndDocument();
                    }
                    catch (Exception e)
                    {
                        Excp.WriterExcp(e);
                    }
                    finally
                    {
                        if (xtw != null) { xtw.Flush(); }
                        xtw.Close();
                    }
                }
                // Runs for new and existing files alike, so a file lacking some fields is
                // completed before it is read.
                IniData(strPath, info);
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
            return strPath;
        }
        //获取参数值
        static TInfoPanel GetParaInfo()
        {
            // info keeps these defaults if anything below fails, because the parsed values are
            // only copied back after the loop.
            TInfoPanel info = TInfoPanel.Create();

            try
            {
                string f = CheckData(info);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(f);
                XmlNode root = xmlDoc.DocumentElement;
                // SetValue on a struct needs a boxed copy; changes to obj do not show in info
                // until it is unboxed after the loop.
                object obj = info;
                foreach (FieldInfo fld in info.GetType().GetFields())
                {
                    // Relies on CheckData having added every element; a missing one throws here,
                    // and the defaults are returned.
                    string strval = root.SelectSingleNode(fld.Name).InnerText;
                    // Independent type checks, e.g. TempletIndex text "3" becomes byte 3 and
                    // OpenInfoPanel text "True" becomes true.
                    if (fld.FieldType == typeof(bool))
                    {
                        fld.SetValue(obj, Convert.ToBoolean(strval));
                    }
                    if (fld.FieldType == typeof(byte))
                    {
                        fld.SetValue(obj, Convert.ToByte(strval));
                    }
                    if (fld.FieldType == typeof(Int16))
                    {
                        fld.SetValue(obj, Convert.ToInt16(strval));
                    }
                    if (fld.FieldType == typeof(UInt16))
                    {
                        fld.SetValue(obj, Convert.ToUInt16(strval));
                    }
                    if (fld.FieldType == typeof(int))
                    {
                        fld.SetValue(obj, Convert.ToInt32(strval));
                    }
                    if (fld.FieldType == typeof(string))
                    {
                        fld.SetValue(obj, strval);
                    }
                    if (fld.FieldType == typeof(Color))
                    {
                        fld.SetValue(obj, GFun.GetColor(strval));
                    }
                }
                info = (TInfoPanel)obj;
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }

            return info;
        }
        //设置结点值
        static void SetNodeValue(XmlNode root, string NodeName, string NodeValue, ref bool Changed)
        {
            try
            {
                XmlNode p = root.SelectSingleNode(NodeName);
                // A missing element is skipped, and equal text does not set Changed, so an
                // unchanged setting causes no save.
                if (p != null && (p.InnerText != NodeValue))
                {
                    p.InnerText = NodeValue;
                    Changed = true;
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        //设置参数值
        static void SetParaInfo(GInfoPanelConfig.TInfoPanel info)
        {
            try
            {
                // Passing the new info means fields absent from the file are added with the new
                // values already, and SetNodeValue then finds them equal.
                string f = CheckData(info);

                //更新参数
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(f);
                XmlNode root = xmlDoc.DocumentElement;
                bool blChg = false;
                foreach (FieldInfo fld in info.GetType().GetFields())
                {
                    string strVal;
                    object obj = fld.GetValue(info);
                    if (typeof(Color) == obj.GetType())
                    {
                        strVal = GFun.ColorString((Color)obj);
                    }
                    else
                    {
                        strVal = obj.ToString();
                    }
                    SetNodeValue(root, fld.Name, strVal, ref blChg);
                }
                if (blChg)
                {
                    xmlDoc.Save(f);
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        #endregion
    }
}

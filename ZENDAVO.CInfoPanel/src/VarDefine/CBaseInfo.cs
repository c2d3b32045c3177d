/*
 * Stores an array of run settings records in an XML file in the data directory, with one child
 * element per record and one sub-element per public field of TBaseInfo. Reading Data calls
 * CheckData to make sure the file exists, and on first use CheckData seeds the file with
 * TBaseInfo.GetDefault2 through SetData. Each element is then mapped back onto a fresh TBaseInfo
 * by reflection, using the converters at the end for enum and color text. Writing Data replaces
 * the whole file content. Nothing is cached between calls, and errors are logged through
 * Excp.WriterExcp instead of thrown.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.IO;
using System.Reflection;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CInfoPanel.VarDefine
{
    //运行基本信息
    public class CBaseInfo
    {
        //运行基本信息数据
        public static TBaseInfo[] Data
        {
            // Each read parses the file again and returns a new array, so changes to a returned
            // element are not stored until the whole array is assigned back.
            get { return GetData(); }
            set { SetData(value); }
        }
        //从配置文件获取运行基本信息数据
        static TBaseInfo[] GetData()
        {
            // Stays null when the root has no child nodes or the load fails before the array is
            // made, so callers can get null rather than an empty array.
            TBaseInfo[] BaseInfos=null;
            try
            {
                string f = CheckData();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(f);
                XmlNode root = xmlDoc.DocumentElement;
                XmlNodeList nds = root.ChildNodes;
                // Each child node of the root counts as one record, in document order; element
                // names are not checked, although SetData writes them as "Item".
                if (nds.Count > 0)
                {
                    BaseInfos = new TBaseInfo[nds.Count];
                    bool blChg = false;
                    for (int i = 0; i < nds.Count; i++)
                    {
                        XmlNode nd = nds[i];
                        // Fields start from the values Create gives, so a field whose element is
                        // missing, or whose type none of the checks below handles, keeps that
                        // default.
                        TBaseInfo info = TBaseInfo.Create();
                        object obj = info;
                        foreach (FieldInfo fld in obj.GetType().GetFields())
                        {
                            XmlNode xNode = nd.SelectSingleNode(fld.Name);
                            // A missing element is filled with the default and appended to the
                            // record, and blChg makes the file get saved once after all records
                            // are read, so the file gains the new field.
                            if (xNode == null)
                            {
                                //参数值不存在情况
                                blChg = true;
                                xNode = xmlDoc.CreateElement(fld.Name);
                                // Colors go through IInfoPanel.ColorString so the text is what
                                // IInfoPanel.GetColor reads back; other values use ToString, e.g.
                                // an int 12 becomes "12" and a bool becomes "True".
                                if (typeof(Color) == fld.GetValue(info).GetType())
                                {
                                    xNode.InnerText = IInfoPanel.ColorString((Color)(fld.GetValue(info)));
                                }
                                else
                                {
                                    xNode.InnerText = fld.GetValue(info).ToString();
                                }
                                nd.AppendChild(xNode);
                            }
                            else
                            {
                                // These are independent checks, and at most one matches a field's
                                // type. Bad text such as "abc" for an int makes Convert throw,
                                // which ends the whole read in the catch below; records already
                                // filled stay in the array and later slots are left unset.
                                if (fld.FieldType == typeof(bool))
                                {
                                    fld.SetValue(obj, Convert.ToBoolean(xNode.InnerText));
                                }
                                if (fld.FieldType == typeof(int))
                                {
                                    fld.SetValue(obj, Convert.ToInt32(xNode.InnerText));
                                }
                                if (fld.FieldType == typeof(byte))
                                {
                                    fld.SetValue(obj, Convert.ToByte(xNode.InnerText));
                                }
                                if (fld.FieldType == typeof(float))
                                {
                                    fld.SetValue(obj, Convert.ToSingle(xNode.InnerText));
                                }
                                if (fld.FieldType == typeof(FontStyle))
                                {
                                    // Enum text is matched by name through the helpers below, and
                                    // an unknown name falls back to each helper's default.
                                    fld.SetValue(obj, GetFontStyle(xNode.InnerText));
                                }
                                if (fld.FieldType == typeof(ContentAlignment))
                                {
                                    fld.SetValue(obj, GetTextAlign(xNode.InnerText));
                                }
                                if (fld.FieldType == typeof(ImageLayout))
                                {
                                    fld.SetValue(obj, GetImageLayout(xNode.InnerText));
                                }
                                if (fld.FieldType == typeof(Color))
                                {
                                    fld.SetValue(obj, IInfoPanel.GetColor(xNode.InnerText));
                                }
                                if (fld.FieldType == typeof(string))
                                {
                                    fld.SetValue(obj, xNode.InnerText);
                                }
                            }
                        }
                        // The value is read back from obj because SetValue changed the object held
                        // there, which for a value type is a boxed copy separate from info.
                        BaseInfos[i] = (TBaseInfo)obj;
                    }
                    if (blChg)
                    {
                        // Saved only when at least one field was added, so reading a complete file
                        // leaves it untouched.
                        xmlDoc.Save(f);
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
            return BaseInfos;
        }
        //修改运行基本信息数据
        static void SetData(TBaseInfo[] infos)
        {
            try
            {
                // For a new file CheckData itself calls SetData with the defaults; that inner call
                // finds the file present and goes no deeper.
                string f = CheckData();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(f);
                XmlNode root = xmlDoc.DocumentElement;
                // RemoveAll drops every existing record, so afterwards the file holds exactly the
                // records in infos. A null infos throws in the loop and is logged before Save, so
                // the file keeps its old content.
                root.RemoveAll();
                foreach (TBaseInfo info in infos)
                {
                    XmlNode nd = xmlDoc.CreateElement("Item");
                    foreach (FieldInfo fld in ((object)info).GetType().GetFields())
                    {
                        XmlNode ct_nd = xmlDoc.CreateElement(fld.Name);
                        // Same value-to-text rules as when GetData fills a missing field, so a
                        // written file reads back to the same values.
                        if (typeof(Color) == fld.GetValue(info).GetType())
                        {
                            ct_nd.InnerText = IInfoPanel.ColorString((Color)(fld.GetValue(info)));
                        }
                        else
                        {
                            ct_nd.InnerText = fld.GetValue(info).ToString();
                        }
                        nd.AppendChild(ct_nd);
                    }
                    root.AppendChild(nd);
                }
                xmlDoc.Save(f);
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        //检查运行基本信息数据是否存在
        static string CheckData()
        {
            string strPath = IInfoPanel.GetDataDir();
            try
            {
                // The file name is appended to the directory string with no separator added, and
                // unlike GInfoPanelConfig.CheckData this does not create the directory.
                strPath = strPath + "信息看板配置.xml";
                if (!File.Exists(strPath))
                {
                    // A new file gets only an empty Config root in UTF-16 and is filled with
                    // records just after.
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
                    // SetData calls back into CheckData, which now sees the file and only returns
                    // the path.
                    SetData(TBaseInfo.GetDefault2);
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
            // The path is returned even if creating the file failed, so the caller's Load throws
            // and the caller logs it.
            return strPath;
        }

        #region 格式转换
        //返回文本对齐方式
        static ContentAlignment GetTextAlign(string txt)
        {
            // Matching uses the exact, case-sensitive enum name as ToString gives it, e.g.
            // "MiddleCenter"; any other text, including empty, gives MiddleLeft.
            ContentAlignment[] value = {ContentAlignment.TopLeft,ContentAlignment.TopCenter,ContentAlignment.TopRight,
                ContentAlignment.MiddleLeft,ContentAlignment.MiddleCenter,ContentAlignment.MiddleRight,
                ContentAlignment.BottomLeft,ContentAlignment.BottomCenter,ContentAlignment.BottomRight };
            try
            {
                foreach (ContentAlignment v in value)
                {
                    if (txt == v.ToString())
                        return v;
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
            return ContentAlignment.MiddleLeft;
        }
        //返回样式
        static FontStyle GetFontStyle(string txt)
        {
            // Only single styles match; a combined value, which ToString writes as "Bold, Italic",
            // matches none and reads back as Regular.
            FontStyle[] value = { FontStyle.Regular, FontStyle.Bold, FontStyle.Italic, 
                                    FontStyle.Underline ,FontStyle.Strikeout};
            try
            {
                foreach (FontStyle v in value)
                {
                    if (txt == v.ToString())
                        return v;
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
            return FontStyle.Regular;
        }
        //返回布局
        static ImageLayout GetImageLayout(string txt)
        {
            // All five ImageLayout names are listed; unknown text gives None.
            ImageLayout[] value = { ImageLayout.None, ImageLayout.Tile,  
                                    ImageLayout.Center ,ImageLayout.Stretch,ImageLayout.Zoom};
            try
            {
                foreach (ImageLayout v in value)
                {
                    if (txt == v.ToString())
                        return v;
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
            return ImageLayout.None;
        }
        #endregion
    }
}

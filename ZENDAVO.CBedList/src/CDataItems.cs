/*
 * Supplies pick-list values for patient data types from DataItems.xml in the application data
 * folder. CheckData makes sure the folder and file exist: a new file is written with default items
 * for MedicalInsrnc and DietType, and an existing file gets an empty element for either type it
 * lacks. GetTypeItems calls it on every request, then returns the text of each Item under the
 * element named after the requested type. Errors are logged, not thrown.
 */
using System;
using System.Data.SqlServerCe;
using System.Xml;
using System.IO;

namespace ZENDAVO.CBedList
{
	///	<summary>
	///	 业务数据类型
	/// </summary>
	public class CDataItems
	{
		#region GetTypeItems   业务数据项
        /// <summary>
        /// Returns the file path even when a later step failed; if creating the folder throws, the
        /// folder path itself comes back, File.Exists on it is false, and GetTypeItems returns
        /// null.
        /// </summary>
        private static string CheckData()
        {
            string fPath = DrameTia.GFun.GetDataDir();

            try
            {
                if(!Directory.Exists(fPath))
                {
                    Directory.CreateDirectory(fPath);
                }

                fPath = fPath + @"\DataItems.xml";

                if (!File.Exists(fPath))
                {
                    // The new file is UTF-16 and indented: root Config holds one element per data
                    // type, each with Item children.
                    XmlTextWriter textWriter = new XmlTextWriter(fPath, System.Text.Encoding.Unicode);
                    try
                    {
                        textWriter.Formatting = System.Xml.Formatting.Indented;
                        textWriter.WriteStartDocument();
                        textWriter.WriteStartElement("Config");//写入根节点       

                        textWriter.WriteStartElement(   // 医疗费用情况
                            TPatDataType.MedicalInsrnc.ToString());
                        textWriter.WriteElementString("Item", "是");
                        textWriter.WriteElementString("Item", "否"); //写入元素值结束
                        textWriter.WriteEndElement();//关闭医疗费用情况节点

                        textWriter.WriteStartElement(   // 营养膳食状况
                            TPatDataType.DietType.ToString());
                        textWriter.WriteElementString("Item", "流食");
                        textWriter.WriteElementString("Item", "半流食");
                        textWriter.WriteElementString("Item", "非流食"); //写入元素值结束
                        textWriter.WriteEndElement();//关闭营养膳食状况节点

                        textWriter.WriteEndElement();//关闭根节点
                        textWriter.WriteEndDocument();//关闭document                          
                    }
                    catch (Exception exp)
                    {
                        DrameTia.Excp.WriterExcp(exp);
                    }
                    finally
                    {
                        // Flush and Close run even after a write error, so a new file may be left
                        // partly written.
                        if (textWriter != null)
                        {
                            textWriter.Flush();
                        }
                        textWriter.Close();
                    }                   
                }
                else
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(fPath);
                    XmlNode root = doc.DocumentElement;

                    // An existing file only gains missing type elements, without items; existing
                    // items are never changed, and the file is saved again on every call even when
                    // nothing was added.
                    XmlNode node = root.SelectSingleNode(TPatDataType.MedicalInsrnc.ToString());
                    if (node == null)
                    {
                        node = doc.CreateElement(TPatDataType.MedicalInsrnc.ToString());
                        root.AppendChild(node);
                    }

                    node = root.SelectSingleNode(TPatDataType.DietType.ToString());
					if (node == null)
					{
                        node = doc.CreateElement(TPatDataType.DietType.ToString());
						root.AppendChild(node);
					}
                    
                    doc.Save(fPath);
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }

            return fPath;
        }

		/// <summary>
		/// Returns one string per Item, an empty array for a type with no items, and null only when
		/// the file is missing or an error is logged.
		/// </summary>
		public static string[] GetTypeItems(TPatDataType fpType)
		{
			string[] result = null;
            try
            {
                string fPath = CheckData();
                if (File.Exists(fPath))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(fPath);
                    XmlNode root = doc.DocumentElement;

                    // The "//" steps search at any depth, so any element with this type name
                    // anywhere in the file contributes all of its Item descendants.
                    XmlNodeList lstItems = root.SelectNodes("//" + fpType.ToString()+"//Item");
                    if (lstItems != null)
                    {
                        result = new string[lstItems.Count];
                        for (int i = 0; i < lstItems.Count; i++)
                        {
                            result[i] = lstItems[i].InnerText;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
            
			return result;
		}
        #endregion
	}
}

/*
 * Holds the application's colour palette and keeps it in step with Data\Skin.xml under the startup
 * directory. TColor is a struct of eleven Color fields with four preset palettes. Every load and
 * save walks its public fields by reflection, using each field name as an XML element that holds
 * the colour's ARGB value as a decimal integer. The static mNuance is loaded through GetColor when
 * the class is first used, and assigning Skin stores a palette in memory and then writes it
 * through SetColor. Both directions go through CheckData first, which creates the file with an
 * empty Config root if needed and fills in any missing element.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Drawing;
using System.Reflection;

namespace OneKeyBackup {

    public class GSkin {

        /// <summary>
        /// Adding a field here adds an XML element automatically, because IniColor, GetColor,
        /// SetColor and Equal all enumerate fields by reflection. Every field must be a Color, or
        /// the casts in IniColor and SetColor fail.
        /// </summary>
        public struct TColor {
            public Color Base;
            public Color OutLine;
            public Color BedEnter;
            public Color BedLeave;
            public Color NoPatEnter;
            public Color NoPatLeave;
            public Color FormBakGrnd;
            public Color CntrSideBak;
            public Color SetBakMid;
            public Color SetBakEdge;
            public Color Caption;

            /// <summary>
            /// This is the default palette: GetColor starts from it, and through CheckData it
            /// supplies any element missing from the file.
            /// </summary>
            public static TColor Create() {
                TColor result;
                result.Base = Color.FromArgb(236, 244, 255);
                result.OutLine = Color.FromArgb(57, 142, 207);
                result.FormBakGrnd = Color.FromArgb(85, 197, 233);
                result.BedEnter = Color.FromArgb(37, 155, 239);
                result.BedLeave = Color.FromArgb(37, 180, 239);
                result.NoPatEnter = Color.FromArgb(130, 130, 130);
                result.NoPatLeave = Color.FromArgb(200, 200, 200);
                result.CntrSideBak = Color.FromArgb(162, 194, 234);
                result.SetBakMid = Color.FromArgb(86, 125, 176);
                result.SetBakEdge = Color.FromArgb(141, 189, 255);
                result.Caption = Color.FromArgb(37, 180, 239);
                return result;
            }

            public static TColor SpringGrassGreen() {
                TColor result;
                result.Base = Color.FromArgb(236, 255, 244);
                result.OutLine = Color.FromArgb(45, 215, 22);
                result.FormBakGrnd = Color.FromArgb(142, 244, 67);
                result.BedEnter = Color.FromArgb(62, 218, 125);
                result.BedLeave = Color.FromArgb(98, 239, 178);
                result.NoPatEnter = Color.FromArgb(130, 130, 130);
                result.NoPatLeave = Color.FromArgb(200, 200, 200);
                result.CntrSideBak = Color.FromArgb(143, 245, 143);
                result.SetBakMid = Color.FromArgb(66, 206, 66);
                result.SetBakEdge = Color.FromArgb(165, 246, 165);
                result.Caption = Color.FromArgb(101, 240, 64);
                return result;
            }

            public static TColor RoseRed() {
                TColor result;
                result.Base = Color.FromArgb(253, 235, 253);
                result.OutLine = Color.FromArgb(248, 2, 100);
                result.FormBakGrnd = Color.FromArgb(247, 63, 206);
                result.BedEnter = Color.FromArgb(228, 26, 145);
                result.BedLeave = Color.FromArgb(241, 82, 176);
                result.NoPatEnter = Color.FromArgb(130, 130, 130);
                result.NoPatLeave = Color.FromArgb(200, 200, 200);
                result.CntrSideBak = Color.FromArgb(249, 114, 247);
                result.SetBakMid = Color.FromArgb(250, 114, 249);
                result.SetBakEdge = Color.FromArgb(254, 227, 253);
                result.Caption = Color.FromArgb(240, 25, 232);
                return result;
            }

            public static TColor EnergyYellow() {
                TColor result;
                result.Base = Color.FromArgb(254, 253, 224);
                result.OutLine = Color.FromArgb(210, 142, 0);
                // Color.Wheat is a named colour, unlike the FromArgb values, and that matters for
                // Equal.
                result.FormBakGrnd = Color.Wheat;
                result.BedEnter = Color.FromArgb(255, 150, 0);
                result.BedLeave = Color.FromArgb(255, 180, 0);
                result.NoPatEnter = Color.FromArgb(130, 130, 130);
                result.NoPatLeave = Color.FromArgb(200, 200, 200);
                result.CntrSideBak = Color.FromArgb(250, 175, 36);
                result.SetBakMid = Color.FromArgb(244, 170, 0);
                result.SetBakEdge = Color.FromArgb(243, 222, 116);
                result.Caption = Color.FromArgb(255, 200, 0);
                return result;
            }

            /// <summary>
            /// Fields are compared with Color.Equals, which also compares known-colour identity,
            /// not just ARGB. After a round trip through Skin.xml, EnergyYellow's Wheat comes back
            /// unnamed with the same ARGB, so Equal against a fresh EnergyYellow() returns false.
            /// </summary>
            public bool Equal(TColor info) {
                foreach (FieldInfo FInfo in info.GetType().GetFields()) {
                    if (!FInfo.GetValue(info).Equals(GetType().GetField(FInfo.Name).GetValue(this))) {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// This runs at type initialisation, so the first touch of GSkin reads the skin file,
        /// creating it if needed.
        /// </summary>
        public static TColor mNuance = GetColor();

        /// <summary>
        /// Assigning the public mNuance field directly is not written to the file, so this reload
        /// replaces such a value with the saved palette.
        /// </summary>
        public static void mNuance_InfoSkin() {
            try {
                mNuance = GetColor();
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }

        public static TColor Skin {
            get {
                return mNuance;
            }
            set {
                // The in-memory value changes first, so if writing the file fails the failure is
                // only logged, and memory and file disagree until the next successful save or
                // reload.
                mNuance = value;
                SetColor(value);
            }
        }

        /// <summary>
        /// 添加新节点
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="root"></param>
        /// <param name="NodeName"></param>
        /// <param name="Changed"></param>
        /// <returns></returns>
        private static XmlNode AddElement(XmlDocument doc, XmlNode root, string NodeName, ref bool Changed) {
            XmlNode pNode = null;
            try {
                // Returns the existing child of that name or a newly appended empty one, and sets
                // Changed only when it creates one; on failure it logs and returns null.
                XmlNode pTemp = root.SelectSingleNode(NodeName);
                if (pTemp == null) {
                    pTemp = doc.CreateElement(NodeName);
                    root.AppendChild(pTemp);
                    pNode = pTemp;
                    Changed = true;
                }
                pNode = pTemp;
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
            return pNode;
        }

        /// <summary>
        /// 添加节点信息
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="root"></param>
        /// <param name="NodeName"></param>
        /// <param name="NodeValue"></param>
        /// <param name="Changed"></param>
        private static void AddNode(XmlDocument doc, XmlNode root, string NodeName, string NodeValue, ref bool Changed) {
            try {
                // Only missing elements are created, with the given text; existing values are
                // never overwritten, so saved colours survive while newly added fields get their
                // defaults.
                XmlNode pTemp = root.SelectSingleNode(NodeName);
                if (pTemp == null) {
                    pTemp = doc.CreateElement(NodeName);
                    pTemp.AppendChild(doc.CreateTextNode(NodeValue));
                    root.AppendChild(pTemp);
                    Changed = true;
                }
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 读取颜色信息
        /// </summary>
        /// <param name="path"></param>
        /// <param name="info"></param>
        private static void IniColor(string path, TColor info) {
            try {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlNode root = doc.DocumentElement;
                Boolean Changed = false;
                FieldInfo[] Finfo = info.GetType().GetFields();
                foreach (FieldInfo fi in Finfo) {
                    Color value = (Color)fi.GetValue(info);
                    // Values are stored as ToArgb integers in decimal. Opaque colours have alpha
                    // 255 in the top byte and so come out negative: (236, 244, 255) is 0xFFECF4FF,
                    // written as -1248001.
                    string tempValue = value.ToArgb().ToString();
                    AddNode(doc, root, fi.Name, tempValue, ref Changed);
                }
                if (Changed) {
                    doc.Save(path);
                }
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 检查颜色数据
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private static string CheckData(TColor info) {
            // If the file is missing, a UTF-16 document with an empty Config root is written
            // first, and IniColor then fills it from info.
            string dataBase = BackupAndReturn.GetDataDir();
            try {
                dataBase = dataBase + "Skin.xml";
                if (!File.Exists(dataBase)) {
                    XmlTextWriter writer = new XmlTextWriter(dataBase, Encoding.Unicode);
                    try {
                        writer.Formatting = Formatting.Indented;
                        writer.WriteStartDocument();
                        writer.WriteStartElement("Config");
                        writer.WriteEndElement();
                        writer.WriteEndDocument();
                    } catch (Exception ex) {
                        Excp.WriterExcp(ex);
                    } finally {
                        if (writer != null) {
                            writer.Flush();
                        }
                        writer.Close();
                    }
                }
                // This runs for existing files too, so a file lacking some elements is completed
                // before any reader looks them up.
                IniColor(dataBase, info);
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
            return dataBase;
        }

        /// <summary>
        /// 获取颜色信息
        /// </summary>
        /// <returns></returns>
        public static TColor GetColor() {
            TColor info = TColor.Create();
            try {
                String path = CheckData(info);
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlNode root = doc.DocumentElement;
                // Reflection SetValue on a struct needs a boxed copy; setting fields of info
                // directly would change a temporary copy and be lost, so the box is updated and
                // then unboxed after the loop.
                Object _info = info;
                foreach (FieldInfo fi in info.GetType().GetFields()) {
                    XmlNode pNode = root.SelectSingleNode(fi.Name);
                    // A missing element leaves pNode null, and non-numeric text makes Convert
                    // throw. Either way the catch logs it, and because info is reassigned only
                    // after the loop, the whole default palette is returned rather than a partial
                    // one.
                    int tempInfoValue = Convert.ToInt32(pNode.InnerText);
                    Color value = Color.FromArgb(tempInfoValue);
                    fi.SetValue(_info, value);
                }
                info = (TColor)_info;
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
            return info;
        }

        /// <summary>
        /// 设置节点信息
        /// </summary>
        /// <param name="pNode"></param>
        /// <param name="NodeValue"></param>
        /// <param name="Changed"></param>
        private static void SetNodeValue(XmlNode pNode, string NodeValue, ref bool Changed) {
            try {
                // Writes and sets Changed only when the text differs. A null node throws, which is
                // logged and leaves Changed as it was.
                if (pNode.InnerText != NodeValue) {
                    pNode.InnerText = NodeValue;
                    Changed = true;
                }
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 设置颜色信息
        /// </summary>
        /// <param name="info"></param>
        private static void SetColor(TColor info) {
            try {
                // The new palette goes to CheckData, so any element missing from the file is
                // created with the new value and saved before the loop compares the rest.
                string path = CheckData(info);

                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlNode root = doc.DocumentElement;
                FieldInfo[] Finfo = info.GetType().GetFields();
                Boolean Changed = false;
                foreach (FieldInfo fi in Finfo) {
                    XmlNode pNode = root.SelectSingleNode(fi.Name);
                    Color value = (Color)fi.GetValue(info);
                    String tempValue = value.ToArgb().ToString();
                    SetNodeValue(pNode, tempValue, ref Changed);
                }
                // The file is rewritten only when at least one value differed, so assigning an
                // unchanged palette leaves it untouched.
                if (Changed) {
                    doc.Save(path);
                }
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }
    }
}

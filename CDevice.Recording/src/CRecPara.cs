/*
 * Stores the recording settings as child elements of a Config root in RecPara.xml, in the data
 * directory. The RecPara getter and setter both run CheckData first. CheckData creates the file if
 * it is absent and adds any missing element with the caller's values, so later reads and writes
 * can count on all five elements. The getter starts from the Create defaults and overwrites each
 * field found in the file. The setter rewrites each element's text. XML and file errors go to
 * Excp.WriterExcp and are not rethrown.
 */
namespace CDevice.Recording
{
    using System;
    using System.Xml;

    public class CRecPara
    {
        /// <summary>
        /// Adds an element holding NodeValue only when root has no such child yet, so an existing
        /// value is never overwritten. SelectSingleNode reads NodeName as an XPath relative to
        /// root.
        /// </summary>
        private static void AddNode(XmlDocument doc, XmlNode root, string NodeName, string NodeValue)
        {
            try
            {
                XmlNode newChild = root.SelectSingleNode(NodeName);
                if (newChild == null)
                {
                    newChild = doc.CreateElement(NodeName);
                    newChild.AppendChild(doc.CreateTextNode(NodeValue));
                    root.AppendChild(newChild);
                }
            }
            catch (Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Returns the full path of RecPara.xml after making sure it holds all five elements.
        /// Values from info land only in elements that were missing. For GetParaInfo they therefore
        /// act as defaults; for SetParaInfo, SetNode afterwards overwrites the elements that
        /// already existed.
        /// </summary>
        private static string CheckData(RecParaData info)
        {
            string dataDir = ZENDAVO.DrameTia.GFun.GetDataDir();
            try
            {
                XmlNode root;
                dataDir = dataDir + "RecPara.xml";
                if (!System.IO.File.Exists(dataDir))
                {
                    // A new file gets only an empty Config root, written in UTF-16; AddNode below
                    // fills in the elements.
                    XmlTextWriter w = new XmlTextWriter(dataDir, System.Text.Encoding.Unicode);
                    try
                    {
                        w.Formatting = Formatting.Indented;
                        w.WriteStartDocument();
                        w.WriteStartElement("Config");
                        w.WriteEndElement();
                        w.WriteEndDocument();
                    }
                    catch (Exception exception)
                    {
                        ZENDAVO.DrameTia.Excp.WriterExcp(exception);
                    }
                    finally
                    {
                        if (w != null)
                        {
                            w.Flush();
                        }
                        w.Close();
                    }
                }
                XmlDocument doc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities.
                doc.XmlResolver = null;
                doc.Load(dataDir);
                root = doc.DocumentElement;
                AddNode(doc, root, "Mp3BitRate", info.Mp3BitRate.ToString());
                AddNode(doc, root, "NormalizeVolume", info.NormalizeVolume.ToString());
                AddNode(doc, root, "WaveFormat", info.WaveFormat.ToString());
                AddNode(doc, root, "WaitOnStop", info.WaitOnStop.ToString());
                AddNode(doc, root, "SoundCaptureDevice", info.SoundCaptureDevice.ToString());
                // Saved even when nothing was added, so the file is rewritten on every read and
                // every write of RecPara.
                doc.Save(dataDir);
            }
            catch (Exception exception2)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception2);
            }
            return dataDir;
        }

        /// <summary>
        /// Reads fields in the order Mp3BitRate, NormalizeVolume, SoundCaptureDevice, WaitOnStop,
        /// WaveFormat inside one try. If NormalizeVolume holds text that Convert.ToBoolean rejects,
        /// the exception is logged and that field and the three after it keep their Create
        /// defaults.
        /// </summary>
        private static RecParaData GetParaInfo()
        {
            RecParaData data = RecParaData.Create();
            try
            {
                string path = CheckData(data);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);
                XmlNode xnode = doc.DocumentElement;
                XmlNode node2 = xnode.SelectSingleNode("Mp3BitRate");
                if (node2 != null)
                {
                    data.Mp3BitRate = Convert.ToString(node2.InnerText);
                }
                node2 = xnode.SelectSingleNode("NormalizeVolume");
                if (node2 != null)
                {
                    // bool.ToString writes True or False, and Convert.ToBoolean reads either back
                    // without regard to case.
                    data.NormalizeVolume = Convert.ToBoolean(node2.InnerText);
                }
                node2 = xnode.SelectSingleNode("SoundCaptureDevice");
                if (node2 != null)
                {
                    data.SoundCaptureDevice = node2.InnerText;
                }
                node2 = xnode.SelectSingleNode("WaitOnStop");
                if (node2 != null)
                {
                    data.WaitOnStop = Convert.ToBoolean(node2.InnerText);
                }
                node2 = xnode.SelectSingleNode("WaveFormat");
                if (node2 != null)
                {
                    data.WaveFormat = Convert.ToString(node2.InnerText);
                }
            }
            catch (Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }
            return data;
        }

        /// <summary>
        /// Does nothing when the element is absent; CheckData adds missing elements before
        /// SetParaInfo calls this.
        /// </summary>
        private static void SetNode(XmlNode root, string NodeName, string NodeValue)
        {
            try
            {
                XmlNode node = root.SelectSingleNode(NodeName);
                if (node != null)
                {
                    node.InnerText = NodeValue;
                }
            }
            catch (Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }
        }

        private static void SetParaInfo(RecParaData info)
        {
            try
            {
                string path = CheckData(info);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);
                XmlNode root = doc.DocumentElement;
                SetNode(root, "Mp3BitRate", info.Mp3BitRate.ToString());
                SetNode(root, "NormalizeVolume", info.NormalizeVolume.ToString());
                SetNode(root, "SoundCaptureDevice", info.SoundCaptureDevice.ToString());
                SetNode(root, "WaitOnStop", info.WaitOnStop.ToString());
                SetNode(root, "WaveFormat", info.WaveFormat.ToString());
                doc.Save(path);
            }
            catch (Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Every get loads the file and every set saves it at once; nothing is cached between
        /// calls.
        /// </summary>
        public static RecParaData RecPara
        {
            get
            {
                return GetParaInfo();
            }
            set
            {
                SetParaInfo(value);
            }
        }

        /// <summary>
        /// A value type: assignment copies all five fields, so an edited copy reaches the file only
        /// when assigned back to RecPara.
        /// </summary>
        public struct RecParaData
        {
            public string SoundCaptureDevice;
            public bool NormalizeVolume;
            public string WaveFormat;
            public string Mp3BitRate;
            public bool WaitOnStop;
            /// <summary>
            /// Defaults for a missing file or element. CRecording.Start finds the format and bit
            /// rate only if these strings equal the sound library's ToString text exactly.
            /// </summary>
            public static CRecPara.RecParaData Create()
            {
                CRecPara.RecParaData info = new CRecPara.RecParaData {
                    SoundCaptureDevice = ZENDAVO.DrameTia.GFun.Get_Record_Dev(),
                    NormalizeVolume = true,
                    WaveFormat = "22050 Hz, 16 bit, Mono",
                    Mp3BitRate = "56 kbit/sec",
                    WaitOnStop = true
                };
                return info;
            }

            /// <summary>
            /// Compares field by field; string comparison is ordinal and case-sensitive.
            /// </summary>
            public bool IsEquals(CRecPara.RecParaData info)
            {
                if (this.SoundCaptureDevice != info.SoundCaptureDevice)
                {
                    return false;
                }
                if (!this.NormalizeVolume.Equals(info.NormalizeVolume))
                {
                    return false;
                }
                if (this.WaveFormat != info.WaveFormat)
                {
                    return false;
                }
                if (this.Mp3BitRate != info.Mp3BitRate)
                {
                    return false;
                }
                if (!this.WaitOnStop.Equals(info.WaitOnStop))
                {
                    return false;
                }
                return true;
            }
        }
    }
}

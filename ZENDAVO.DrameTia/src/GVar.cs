/*
 * Holds the program's shared constants and its patient, LED, time and voice record structs, and
 * persists the HIS conversion settings to XML. GHisConvert keeps a THisConvert in HisConvert.xml
 * under the data directory, with one element per member struct and one child element per field,
 * read and written by reflection. Every read or write of the Data property first runs CheckData,
 * which creates the directory, the file and any missing nodes (filled with Create() defaults)
 * before the values are loaded or updated. GetPath and SetPath separately read and write single
 * values in Data\SysPara.xml beside the executable.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
using System.Text;

namespace ZENDAVO.DrameTia
{
    /// <summary>
    /// Application-wide constants: dialog captions, the main and talk form names, folder names, a
    /// font name, a bed number separator, display colours and layout sizes.
    /// </summary>
    public class GVar
    {
        //CCMonitor
        public const string MSG_CAPTION = "ALVOFEN-916系统提示";

        #region 系统变量
        public const string APP_TITLE = "ALVOFEN-916信息化医护管理通讯系统";		//应用程序的标题条
        public const string AppName = "ALVOFEN-916";			//应用程序名称

        public const string NOT_SAVE_TIP = "您已经对设置做了修改，是否保存？";

        public const string MAIN_FORM = "frmMain";		//主窗体
        public const string TALK_FORM = "frmTalk";      //通话界面
        #endregion

        #region 录音路径
        /// <summary>
        /// The folder constants begin and end with a backslash, so they join directly between a
        /// base path and a file name, e.g. base + IMAGES_DIR + name.
        /// </summary>
        public const string IMAGES_DIR = "\\Images\\";
        //疾病类型图片
        public const string DIETTYPE_DIR = "\\DietType\\";

        public const string RECORDING_DIR = "\\通话录音\\";

        public const string DATA_DIR = "\\Data\\";
        public const string VOICE_DIR = "\\Voice\\";
        #endregion

        public const string msyh = "微软雅黑";		//Font

        public const string DECOLLATOR_CHAR = "、";			//BednoList内的床号间的分隔符    
        public const string DataBackAndReturn = "系统备份与还原";        //CACTOOL帮助标题

        #region 颜色变量
        //LedNixView INTERVAL_LINE_CLR系数
        public static Color Leve0_Red_Color = Color.FromArgb(255,100,100);
        //彩色视图背景颜色及蓝色背景上字体颜色
        public static Color Leve0_Green_Color = Color.FromArgb(0, 192, 192);
        //彩色视图中等级为0字体颜色、
        public static Color Leve2_Yellow_Color = Color.FromArgb(255, 255, 128);
        #endregion

        #region 常量相关
        public const int SLEEP_TIME = 50;				//SLEEP时间
        //frmMain最小高度
        public const int CLIENT_CNTR_HEIGHT = 620;              //正常布局下 Client高度 
        public const int CAPTION_HEIGHT = 60;                   //状态栏 高度
        #endregion
    }

    #region 数据结构相关
    /// <summary>
    /// The fields follow the order and 16-bit widths of the Win32 SYSTEMTIME structure.
    /// </summary>
    public struct SystemTime
    {
        public short wYear;
        public short wMonth;
        public short wDayOfWeek;
        public short wDay;
        public short wHour;
        public short wMinute;
        public short wSecond;
        public short wMilliseconds;

        //创建默认结构
        public static SystemTime Create()
        {
            // Defaults to midnight on 2000-01-01, with wDayOfWeek set to 1.
            SystemTime info = new SystemTime();
            info.wYear = 2000;
            info.wMonth = 1;
            info.wDayOfWeek = 1;            //星期一
            info.wDay = 1;
            info.wHour = 0;
            info.wMinute = 0;
            info.wSecond = 0;
            info.wMilliseconds = 0;

            return info;
        }
    }
    public struct TLedData
    {
        public byte Addr;
        public byte Width;
        public byte Height;

        /// <summary>
        /// Defaults: address 1, width 10, height 2.
        /// </summary>
        public static TLedData Create()
        {
            TLedData info = new TLedData();
            info.Addr = (byte)1;
            info.Width = (byte)10;
            info.Height = (byte)2;

            return info;
        }
    }
    /// <summary>
    /// Holds the same patient fields as TPatData except EtnCode and Remarks.
    /// </summary>
    public struct THisPatData
    {

        //病人编码
        public string PatID;
        //姓名
        public string PatName;
        //性别
        public string PatSex;
        //年龄
        public int PatAge;
        //护理级别
        public byte NurseLevel;
        //入院时间
        public DateTime InTime;
        //保险结构
        public string Insurance;
        //医生
        public string DoctorName;
        //护士
        public string NurseName;
        //床位号
        public string BedNo;
        //诊断
        public string Diagnosis;
        //药物过敏
        public string DrugAllergy;
        //疾病类别
        public string DietType;

        //创建默认结构
        public static THisPatData Create()
        {
            THisPatData info = new THisPatData();
            info.PatID = string.Empty;
            info.PatName = string.Empty;
            info.PatSex = string.Empty;
            info.PatAge = 0;
            info.NurseLevel = (byte)3;
            info.InTime = System.DateTime.Now;
            info.Insurance = string.Empty;
            info.DoctorName = string.Empty;
            info.NurseName = string.Empty;
            info.BedNo = string.Empty;
            info.Diagnosis = string.Empty;
            info.DrugAllergy = string.Empty;
            info.DietType = string.Empty;

            return info;
        }
        /// <summary>
        /// Compares each public field of this struct with the same-named field of the given
        /// TPatData, so the TPatData-only fields EtnCode and Remarks play no part; the first
        /// mismatch returns false.
        /// </summary>
        public bool Equal(TPatData info)
        {
            FieldInfo[] fields = GetType().GetFields();
            foreach (FieldInfo field in fields)
            {
                if (!field.GetValue(this).Equals(info.GetType().GetField(field.Name).GetValue(info)))
                    return false;
            }
            return true;
        }
    }
    //病人信息
    public struct TPatData
    {
        //病人编码
        public string PatID;
        //姓名
        public string PatName;
        //性别
        public string PatSex;
        //年龄
        public int PatAge;
        //入院时间
        public DateTime InTime;
        //分机号
        public short EtnCode;

        //护理级别
        public byte NurseLevel;
        //医生
        public string DoctorName;
        //护士
        public string NurseName;
        //保险类别
        public string Insurance;
        //备注
        public string Remarks;

        //床位号
        public string BedNo;
        //诊断
        public string Diagnosis;
        //药物过敏
        public string DrugAllergy;
        //疾病类别
        public string DietType;
        
        //创建默认结构
        public static TPatData Create()
        {
            // InTime takes the current time, so two structs made by Create at different moments
            // differ in InTime and are not Equal.
            TPatData info = new TPatData();
            info.PatID = string.Empty;
            info.PatName = string.Empty;
            info.PatSex = string.Empty;
            info.PatAge = 0;
            info.InTime = System.DateTime.Now;
            info.EtnCode = 0;
            info.NurseLevel = (byte)3;
            info.DoctorName = string.Empty;
            info.NurseName = string.Empty;
            info.Insurance = string.Empty;
            info.Remarks = string.Empty;
            info.BedNo = string.Empty;
            info.Diagnosis = string.Empty;
            info.DrugAllergy = string.Empty;
            info.DietType = string.Empty;

            return info;
        }
        /// <summary>
        /// Walks every public field of the argument and compares it by Equals with the same field
        /// of this struct: strings by content, DateTime by ticks, numbers by value.
        /// </summary>
        public bool Equal(TPatData info)
        {
            FieldInfo[] fields = info.GetType().GetFields();
            foreach (FieldInfo field in fields)
            {
                if (!field.GetValue(info).Equals(GetType().GetField(field.Name).GetValue(this)))
                    return false;
            }
            return true;
        }
    }
    //TVoidData不仅是考虑到MU与LED之间的关系， 还需要对CC主机提供支持
    public struct TVoiceData
    {
        //获取通话类型
        public TTalkType VoiceType;
        //定位 or  对讲 分机号  or MU 床位号
        public short EtnCode;
        //路径
        public string Path;
        //CC病区序号
        public string NixNo;
        //通话时间 For OldFlash
        public byte Time;
        //正常关闭
        //通话大于指定时间的均置为TRUE
        public bool NormalStop;
        
        /// <summary>
        /// NormalStop always starts as true; callers change it afterwards if needed.
        /// </summary>
        public TVoiceData(TTalkType voiceType, short etnCode, string path,string nixNo, byte time)
        {
            VoiceType = voiceType;
            EtnCode = etnCode;
            Path = path;
            Time = time;
            NixNo = nixNo;
            NormalStop = true;
        }
    }
    #endregion

    /// <summary>
    /// Maps THisConvert to HisConvert.xml: the root element holds one element per THisConvert field
    /// (SexConvert, NurseLevelConvert, BedNoConvert), each holding one text element per field of
    /// that struct.
    /// </summary>
    public class GHisConvert
    {
        #region 代码公用
        /// <summary>
        /// Returns the child element named NodeName, creating and appending it if absent; Changed
        /// becomes true only when an element is created, so callers know whether to save. On an
        /// exception it logs and returns null.
        /// </summary>
        static XmlNode AddElement(XmlDocument doc, XmlNode root, string NodeName,ref bool Changed)
        {
            XmlNode temp = null;
            try
            {
                XmlNode node = root.SelectSingleNode(NodeName);
                if (node == null)
                {
                    node = doc.CreateElement(NodeName);
                    root.AppendChild(node);
                    temp = node;
                    Changed = true;
                }
                temp = node;
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
            return temp;
        }
        /// <summary>
        /// Adds a text element only when the name is missing; an existing element keeps its stored
        /// value, so values already in the file survive a later defaults pass.
        /// </summary>
        static void AddNode(XmlDocument doc, XmlNode root, string NodeName, string NodeValue,ref bool Changed)
        {
            try
            {
                XmlNode node = root.SelectSingleNode(NodeName);//选择单个节点
                if (node == null)
                {
                    node = doc.CreateElement(NodeName);
                    node.AppendChild(doc.CreateTextNode(NodeValue));
                    root.AppendChild(node);
                    Changed = true;
                }
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Fills in any element the file lacks, using the values in info (the Create() defaults
        /// when called from CheckData), and saves only if something was added.
        /// </summary>
        static void IniData(string path,THisConvert info)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);

                XmlNode root = doc.DocumentElement;     //取得Document的根结点
                bool Changed = false;
                FieldInfo[] infos = info.GetType().GetFields();
                foreach(FieldInfo fInfo in infos)
                {
                    XmlNode node1;
                    node1 = AddElement(doc, root, fInfo.Name,ref Changed);
                    object item = fInfo.GetValue(info);
                    // The second level: each field of the member struct becomes a child element
                    // whose text is the field value, e.g. SexConvert.Man gives
                    // <SexConvert><Man>男</Man>...</SexConvert>.
                    FieldInfo[] fInfos = item.GetType().GetFields();
                    foreach (FieldInfo fInfo_item in fInfos)
                    {
                        object value = fInfo_item.GetValue(item);
                        string temp;
                        // Colors are written through GFun.ColorString so GetData can read them
                        // back with GFun.GetColor; all other values use ToString, e.g. bool true
                        // becomes "True", which Convert.ToBoolean accepts.
                        if (typeof(Color) == value.GetType())
                            temp = GFun.ColorString((Color)value);
                        else
                            temp = value.ToString();
                        AddNode(doc, node1,fInfo_item.Name, temp,ref Changed);                        
                    }
                }
                if(Changed)
                    doc.Save(path);
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Ensures the directory and HisConvert.xml exist, creating an empty Config root if needed,
        /// then adds any missing nodes, and returns the file path.
        /// </summary>
        static string CheckData(THisConvert info)
        {
            string path = GFun.GetDataDir();
            try
            {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                // The file name is appended with no separator added, so the directory string must
                // already end in one for the file to land inside it.
                path += "HisConvert.xml";
                if (!File.Exists(path))
                {
                    // A new file is written as UTF-16 with only an empty Config root element;
                    // IniData then fills it.
                    XmlTextWriter xmlWriter = new XmlTextWriter(path, Encoding.Unicode);
                    try
                    {
                        xmlWriter.Formatting = Formatting.Indented;
                        xmlWriter.WriteStartDocument();
                        xmlWriter.WriteStartElement("Config");
                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndDocument();
                    }
                    catch (Exception exp)
                    {
                        Excp.WriterExcp(exp);
                    }
                    finally
                    {
                        if (xmlWriter != null)
                            xmlWriter.Flush();
                        xmlWriter.Close();
                    }
                }
                IniData(path,info);
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
            return path;
        }
        /// <summary>
        /// Starts from the defaults, makes sure the file has every node, then overwrites each field
        /// with the text stored in the file.
        /// </summary>
        static THisConvert GetData()
        {
            THisConvert info = THisConvert.Create();
            try
            {
                string path = CheckData(info);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);
                XmlNode root = doc.DocumentElement;
                // The struct is boxed because FieldInfo.SetValue on a value type only changes a
                // boxed copy; setting fields on info directly would change temporary copies and
                // lose the values.
                object item = (object)info;
                FieldInfo[] infos = info.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
                foreach (FieldInfo fInfo in infos)
                {
                    XmlNode node = root.SelectSingleNode(fInfo.Name);
                    object var = fInfo.GetValue(info);
                    // var is the boxed inner struct; its fields are set in place and the box is
                    // then stored back into item.
                    FieldInfo[] fInfos = var.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
                    foreach (FieldInfo fInfo_Item in fInfos)
                    {
                        // If a child element is missing, this line throws; the catch below logs it
                        // and, since info is only replaced after the whole loop, the full default
                        // set is returned.
                        string value = node.SelectSingleNode(fInfo_Item.Name).InnerText;
                        // Only bool, byte, short, ushort, int, string and Color fields are read; a
                        // field of any other type keeps its default.
                        if (fInfo_Item.FieldType == typeof(bool))
                            fInfo_Item.SetValue(var, Convert.ToBoolean(value));
                        if (fInfo_Item.FieldType == typeof(byte))
                            fInfo_Item.SetValue(var, Convert.ToByte(value));
                        if (fInfo_Item.FieldType == typeof(short))
                            fInfo_Item.SetValue(var, Convert.ToInt16(value));
                        if (fInfo_Item.FieldType == typeof(ushort))
                            fInfo_Item.SetValue(var, Convert.ToUInt16(value));
                        if (fInfo_Item.FieldType == typeof(int))
                            fInfo_Item.SetValue(var, Convert.ToInt32(value));
                        if (fInfo_Item.FieldType == typeof(string))
                            fInfo_Item.SetValue(var, value);
                        if (fInfo_Item.FieldType == typeof(Color))
                            fInfo_Item.SetValue(var, GFun.GetColor(value));
                    }
                    // Stores the updated inner struct back into the boxed THisConvert.
                    fInfo.SetValue(item, var);
                }
                // Unboxes the fully read result; reached only when every field parsed.
                info = (THisConvert)item;
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
            return info;
        }
        /// <summary>
        /// Sets the text only when the node exists and differs, flagging Changed so the file is
        /// saved only on real edits.
        /// </summary>
        static void SetNodeValue(XmlNode root, string NodeName, string NodeValue, ref bool Changed)
        {
            try
            {
                XmlNode node = root.SelectSingleNode(NodeName);//选择单个节点
                if (node != null && node.InnerText != NodeValue)
                {
                    node.InnerText = NodeValue;
                    Changed = true;
                }
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Writes every field of info into its existing node and saves only if at least one value
        /// differed.
        /// </summary>
        static void SetData(THisConvert info)
        {
            try
            {
                // CheckData runs first so every node exists; SetNodeValue ignores names it cannot
                // find.
                string path = CheckData(info);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);
                XmlNode root = doc.DocumentElement;
                FieldInfo[] infos = info.GetType().GetFields();
                bool Changed = false;
                foreach (FieldInfo fInfo in infos)
                {
                    XmlNode node = root.SelectSingleNode(fInfo.Name);
                    object item = fInfo.GetValue(info);
                    FieldInfo[] fInfos = item.GetType().GetFields();
                    foreach (FieldInfo fInfo_item in fInfos)
                    {
                        object value = fInfo_item.GetValue(item);
                        string temp;
                        if (typeof(Color) == value.GetType())
                            temp = GFun.ColorString((Color)value);
                        else
                            temp = value.ToString();
                        // Values go through the same text conversion as in IniData, so the stored
                        // form matches what GetData parses.
                        SetNodeValue(node, fInfo_item.Name, temp,ref Changed);
                    }
                }
                if (Changed)
                    doc.Save(path);
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        #endregion

        #region 实际调用
        //提供一个数据结构， 以及与之对应的XML文件
        //作为主机交互实体的WARDSYS可以据此进行查找
        /// <summary>
        /// 作为主机交互实体的WARDSYS可以据此进行查找、
        /// </summary>
        public static THisConvert Data
        {
            // No value is cached: each set writes the file and each get reads it again, so change
            // a copy from get and assign it back to persist it.
            set
            {
                SetData(value);
            }
            get
            {
                return GetData();
            }
        }
        //获取路径
        public static string GetPath(string DataNode, string ItemNode)
        {
            // Returns the empty string when SysPara.xml is absent, the node is not found, or
            // loading fails.
            string path = string.Empty;

            try
            {
                string filename = GFun.AppStartPath() + "\\Data\\SysPara.xml";
                if (File.Exists(filename))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;

                    doc.Load(filename);
                    XmlNode root = doc.DocumentElement;



                    // The XPath "//" + DataNode + "//" + ItemNode finds the first ItemNode at any
                    // depth under any DataNode anywhere in the document, e.g. ("A","B") gives
                    // //A//B.
                    XmlNode node = root.SelectSingleNode("//" + DataNode + "//" + ItemNode);//选择单个节点
                    if (node != null)
                        path = node.InnerText;
                }
            }
            catch (Exception exp)
            {
                #region
                Excp.WriterExcp(exp);
                #endregion
            }
            return path;
        }
        /// <summary>
        /// Does nothing when SysPara.xml is absent; errors are logged, not thrown.
        /// </summary>
        public static void SetPath(string DataNode, string ItemNode, string Value)
        {
            try
            {
                string filename = GFun.AppStartPath() + "\\Data\\SysPara.xml";
                if (File.Exists(filename))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;

                    doc.Load(filename);
                    XmlNode root = doc.DocumentElement;
                    XmlNode node = root.SelectSingleNode("//" + DataNode + "//" + ItemNode);//选择单个节点
                    if (node != null)
                    {
                        node.InnerText = Value;
                    }
                    // The file is saved even when the node was not found, writing back the loaded
                    // document.
                    doc.Save(filename);
                }
            }
            catch (Exception exp)
            {
                #region
                Excp.WriterExcp(exp);
                #endregion
            }            

        }
        #endregion

        #region 数据结构
        //性别
        /// <summary>
        /// HIS中性别转换器
        /// </summary>
        public struct TSexConvert
        {
            /// <summary>
            /// Hold the text that stands for each sex, defaulting to 男 and 女.
            /// </summary>
            public string Man;
            public string Woman;
            public static TSexConvert Create()
            {
                TSexConvert info = new TSexConvert();
                info.Man = "男";
                info.Woman = "女";
                return info;
            }
            /// <summary>
            /// Compares each field of the argument with the same field of this struct; these Equal
            /// methods share the same reflection pattern.
            /// </summary>
            public bool Equal(TSexConvert info)
            {
                FieldInfo[] fields = info.GetType().GetFields();
                foreach (FieldInfo field in fields)
                {
                    if (!field.GetValue(info).Equals(GetType().GetField(field.Name).GetValue(this)))
                        return false;
                }
                return true;
            }
        }
        //护理级别
        /// <summary>
        /// HIS中护理级别转换器
        /// </summary>
        public struct TNurseLevelConvert
        {
            /// <summary>
            /// Each field holds the text for one nursing level 0 to 3, by default the digit itself.
            /// </summary>
            public string Level_0;
            public string Level_1;
            public string Level_2;
            public string Level_3;

            public static TNurseLevelConvert Create()
            {
                TNurseLevelConvert info = new TNurseLevelConvert();
                info.Level_0 = "0";
                info.Level_1 = "1";
                info.Level_2 = "2";
                info.Level_3 = "3";
                return info;
            }            
            public bool Equal(TNurseLevelConvert info)
            {
                FieldInfo[] fields = info.GetType().GetFields();
                foreach (FieldInfo field in fields)
                {
                    if (!field.GetValue(info).Equals(GetType().GetField(field.Name).GetValue(this)))
                        return false;
                }
                return true;
            }
        }
        //床号格式
        /// <summary>
        /// HIS中床号格式
        /// </summary>
        public struct TBedNoConvert
        {
            /// <summary>
            /// Defaults: AllText true, Start 0, TextLen 2; Start and TextLen are bytes, so each is
            /// limited to 0 to 255.
            /// </summary>
            public bool AllText;
            public byte Start;
            public byte TextLen;

            public static TBedNoConvert Create()
            {
                TBedNoConvert info = new TBedNoConvert();
                info.AllText = true;
                info.Start = 0;
                info.TextLen = 2;
                return info;
            }
            public bool Equal(TBedNoConvert info)
            {
                FieldInfo[] fields = info.GetType().GetFields();
                foreach (FieldInfo field in fields)
                {
                    if (!field.GetValue(info).Equals(GetType().GetField(field.Name).GetValue(this)))
                        return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Each field is a nested struct; GHisConvert treats every field as one XML element whose
        /// own fields become its children.
        /// </summary>
        public struct THisConvert
        {
            //性别转换
            public TSexConvert SexConvert;
            //护理级别转换
            public TNurseLevelConvert NurseLevelConvert;
            //床号转换
            public TBedNoConvert BedNoConvert;
            public static THisConvert Create()
            {
                THisConvert info = new THisConvert();
                info.SexConvert = TSexConvert.Create();
                info.NurseLevelConvert = TNurseLevelConvert.Create();
                info.BedNoConvert = TBedNoConvert.Create();
                return info;
            }
            public bool Equal(THisConvert info)
            {
                // Nested structs are compared with ValueType.Equals, which compares their fields
                // one by one.
                FieldInfo[] fields = info.GetType().GetFields();
                foreach (FieldInfo field in fields)
                {
                    if (!field.GetValue(info).Equals(GetType().GetField(field.Name).GetValue(this)))
                        return false;
                }
                return true;
            }
        }
        #endregion
    }
}

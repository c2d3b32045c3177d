/*
 * Keeps the program's system parameters in nested structs and stores them by reflection in
 * SysPara.xml under GFun.GetDataDir. Both directions first run CheckData, which creates the file
 * with an empty Config root if needed and adds any missing element, one per struct field and one
 * leaf per sub-field, holding the value passed in. Reading SysPara then parses each leaf back into
 * a default-filled struct. Writing SysPara overwrites only leaf texts that differ and saves when
 * one did. Nothing is cached, so every get and set loads the file again; exceptions go to
 * Excp.WriterExcp and are not rethrown.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

namespace ZENDAVO.DrameTia
{
	public class GSysPara
	{
		#region 第一次运行软件时创建文件
		/// <summary>
		/// Returns the child of root named NodeName, first creating and appending an empty element
		/// when none exists and setting Changed to true. Changed is never reset here, so one flag
		/// collects additions over a whole pass. The result is null only when an exception was
		/// logged. NodeName is used as an XPath expression, so it must be a plain element name,
		/// which holds for the C# field names passed in.
		/// </summary>
		private static XmlNode AddElement(XmlDocument doc,XmlNode root,string NodeName,ref bool Changed)
		{
			XmlNode result = null;
			try
			{	
				XmlNode node = root.SelectSingleNode(NodeName); 
				if(node == null)
				{
					node = doc.CreateElement(NodeName);
					root.AppendChild(node);
					
					result = node;
					Changed = true;
				}

				result = node;
			}
			catch(Exception ex) { Excp.WriterExcp(ex); }

			return result;
		}	

		/// <summary>
		/// Adds a leaf element holding NodeValue only when no child of that name exists. An
		/// existing element keeps its text, so values already in the file are never replaced here,
		/// and only missing leaves receive the value passed in.
		/// </summary>
		private static void AddNode(XmlDocument doc,XmlNode root,string NodeName,string NodeValue,ref bool Changed)
		{
			try
			{	
				XmlNode node = root.SelectSingleNode(NodeName); 
				if(node == null)
				{
					node = doc.CreateElement(NodeName);
					node.AppendChild(doc.CreateTextNode(NodeValue));
					root.AppendChild(node);
					Changed = true;
				}
			}
			catch(Exception ex) { Excp.WriterExcp(ex); }
		}

		/// <summary>
		/// Walks every field of TSysParaData and makes sure an element of that name exists under
		/// the document root. It then makes sure each field of that sub-struct has a leaf under
		/// that element holding the value from info. Because AddNode skips existing leaves, values
		/// from info reach the file only for leaves that were absent.
		/// </summary>
		private static void IniData(string path,TSysParaData info)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(path);
				XmlNode root = doc.DocumentElement;
								
				bool Changed = false;
								
				//创建节点
				System.Reflection.FieldInfo[] fi1 = info.GetType().GetFields();
				// Elements are appended in the order reflection returns the fields, so a new file
				// follows that order.
				foreach(System.Reflection.FieldInfo item1 in fi1)
				{
					//获取结构体
					XmlNode newroot = AddElement(doc,root,item1.Name,ref Changed);//结构子节点
			
					// GetValue on a struct field returns a boxed copy; it is only read here, so
					// nothing is written back into info.
					object o = item1.GetValue(info);
					System.Reflection.FieldInfo[] fi2 = o.GetType().GetFields();

					foreach(System.Reflection.FieldInfo item2 in fi2)
					{
						//Color颜色转为字符串
						object o1 = item2.GetValue(o);
						string value;

						// Colors go through GFun.ColorString so that GetParaInfo can turn the text
						// back with GFun.GetColor. Every other type is written with ToString; for
						// example, a bool becomes "True", which Convert.ToBoolean accepts when the
						// file is read.
						if (typeof(Color) == o1.GetType())
						{
							value = GFun.ColorString((Color)o1);
						}
						else
						{
							value = o1.ToString();
						}
						AddNode(doc,newroot,item2.Name,value,ref Changed);
					}
				}


				// Saving only when an element was added keeps an already complete file from being
				// rewritten on every read.
				if(Changed)
				{
					doc.Save(path);
				}

			}
			catch(Exception ex) { Excp.WriterExcp(ex); }
		}

		//用于创建配置文件参数
		private static string CheckData(TSysParaData info)
		{
			// Builds the path by appending "SysPara.xml" to GFun.GetDataDir() with no separator in
			// between, so that directory string has to end with one. The path is returned even
			// when a later step failed and was logged, so callers go on to load it and meet the
			// same failure inside their own try.
			string filepath = GFun.GetDataDir();

			try
			{
				if(!System.IO.Directory.Exists(filepath))
				{
					System.IO.Directory.CreateDirectory(filepath);
				}

				//不存在，则要创建
				filepath += "SysPara.xml";
				// A new file holds only the XML declaration and an empty Config root, written as
				// UTF-16 through Encoding.Unicode; IniData fills it in right after.
				if(!System.IO.File.Exists(filepath))
				{					
					XmlTextWriter writer = new XmlTextWriter(filepath, Encoding.Unicode);

					try
					{
						writer.Formatting = Formatting.Indented;
						writer.WriteStartDocument();
						// Later code reaches the root through DocumentElement, so the name Config
						// is not checked when the file is read again.
						writer.WriteStartElement("Config");
						writer.WriteEndElement();
						writer.WriteEndDocument();
					}

					catch(Exception ex) { Excp.WriterExcp(ex); }

					finally
					{
						//用来将缓冲区中的数据写入底层流
						if(writer != null)
						{
							writer.Flush();
						}
						// Closing here releases the file before IniData opens it with
						// XmlDocument.Load.
						writer.Close();
					} 
				}

				// Runs for an existing file too, so any element missing from it is added with the
				// value carried by info.
				IniData(filepath,info);//创建操作方面的参数
			}
			catch(Exception ex) { Excp.WriterExcp(ex); }

			return filepath;
		}
		#endregion

		#region 从配置文件中获取参数
		/// <summary>
		/// Starts from the defaults of TSysParaData.Create and, once CheckData has made sure every
		/// element exists, replaces each field with the parsed text of its element. Parsed values
		/// go into a boxed copy and reach info only at the end. So any failure, such as "abc" or
		/// "300" in a byte element throwing in Convert.ToByte, returns the full set of defaults
		/// rather than a mix.
		/// </summary>
		private static TSysParaData GetParaInfo()
		{
			TSysParaData info = TSysParaData.Create();			

			try
			{
				string path = CheckData(info);

				XmlDocument doc = new XmlDocument();
				doc.Load(path);

				XmlNode oRootNode = doc.DocumentElement;

				// FieldInfo.SetValue on an unboxed struct would change a temporary copy; writing
				// into the boxed object o keeps the changes.
				object o = (object)info;
				info.GetType();

				// Public instance fields only; the structs here have no other public fields, so
				// this yields the same list that IniData and SetParaInfo get from GetFields().
				System.Reflection.FieldInfo[] fi1 = info.GetType().GetFields(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.Instance);

				foreach(System.Reflection.FieldInfo item1 in fi1)
				{
					XmlNode newroot = oRootNode.SelectSingleNode(item1.Name);
					// o1 is a boxed copy of the sub-struct; the SetValue calls below change it in
					// place, and it is copied back into o once all its fields are set.
					object o1 = item1.GetValue(info);
					
					System.Reflection.FieldInfo[] fi2 = o1.GetType().GetFields(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.Instance);
					
					foreach(System.Reflection.FieldInfo item2 in fi2)
					{
						// Relies on CheckData having created the element. A field whose type is
						// none of those tested below keeps its default value, since no branch
						// assigns it.
						string value = newroot.SelectSingleNode(item2.Name).InnerText;

						if(typeof(bool) == item2.FieldType)
						{
							item2.SetValue(o1,Convert.ToBoolean(value));
						}

						if(typeof(byte) == item2.FieldType)
						{
							item2.SetValue(o1,Convert.ToByte(value));
						}

						if(typeof(short) == item2.FieldType)
						{
							item2.SetValue(o1,Convert.ToInt16(value));
						}

						if(typeof(ushort) == item2.FieldType)
						{
							item2.SetValue(o1,Convert.ToUInt16(value));
						}

						if(typeof(int) == item2.FieldType)
						{
							item2.SetValue(o1,Convert.ToInt32(value));
						}
	
						if(typeof(string) == item2.FieldType)
						{
							item2.SetValue(o1,value);
						}

						// Parses the text written by GFun.ColorString.
						if(typeof(Color) == item2.FieldType)//转换字符串为颜色值
						{
							item2.SetValue(o1,GFun.GetColor(value));
						}

					}
					item1.SetValue(o,o1);
				}
				// Unboxes the filled copy; reached only when no exception was thrown above.
				info = (TSysParaData)o;
			}
			catch(Exception ex) { Excp.WriterExcp(ex); }

			return info;
		}
		#endregion

		#region 向配置文件中更新参数
		/// <summary>
		/// Changes the text of an existing child only when it differs from NodeValue, so Changed
		/// stays false for an unchanged value. A missing child is left missing.
		/// </summary>
		private static void SetNodeValue(XmlNode root,string NodeName,string NodeValue,ref bool Changed)
		{
			try
			{	
				XmlNode node = root.SelectSingleNode(NodeName); 

				if(node != null && node.InnerText != NodeValue)
				{
					node.InnerText = NodeValue;
					Changed = true;
				}
			}
			catch(Exception ex) { Excp.WriterExcp(ex); }
		}
		
		/// <summary>
		/// Writes every scalar field of info into its element and saves the file only if at least
		/// one text changed. CheckData runs first so that every element exists. An element it has
		/// to create is filled from info itself rather than from defaults, so SetNodeValue then
		/// finds nothing to change for it.
		/// </summary>
		private static void SetParaInfo(TSysParaData info)
		{
			try
			{
				string path = CheckData(info);

				XmlDocument doc = new XmlDocument();
				doc.Load(path);

				XmlNode root = doc.DocumentElement;

				object o = (object)info;
				System.Reflection.FieldInfo[] fi1 = info.GetType().GetFields();
				bool Changed = false;//判断是否被改变

				foreach(System.Reflection.FieldInfo item1 in fi1)
				{
					XmlNode newroot = root.SelectSingleNode(item1.Name);//获取结构体信息

					object o1 = item1.GetValue(o);
					System.Reflection.FieldInfo[] fi2 = o1.GetType().GetFields();
					
					foreach(System.Reflection.FieldInfo item2 in fi2)
					{
						//Color颜色转为字符串
						object o2 = item2.GetValue(o1);	
						string value;

						if (typeof(Color) == o2.GetType())
						{
							value = GFun.ColorString((Color)o2);
						}
						else
						{
							value = o2.ToString();
						}
						SetNodeValue(newroot,item2.Name,value,ref Changed);
					}
				}

				if(Changed)
				{
					doc.Save(path);
				}

			}
			catch(Exception ex) { Excp.WriterExcp(ex); }
		}
		#endregion

		#region 核心代码

		#region 读写结构体
		/// <summary>
		/// 获取或设置系统参数
		/// </summary>
		public static TSysParaData SysPara
		{
			// Each read loads, may complete, and parses the file again, and returns a new struct
			// copy. A change made to the returned value therefore affects nothing until it is
			// assigned back through the setter.
			get 
			{
				return GetParaInfo();
			}

			// Typical use is reading SysPara into a local, changing fields and assigning the local
			// back here.
			set
			{
				SetParaInfo(value);
			}
		}

		/// <summary>
		/// Each field becomes a leaf element under HostData, named after the field, so renaming one
		/// loses its saved value.
		/// </summary>
		public struct THostData
		{
            
			#region 声音设置相关变量

			/// <summary>
			/// 外放机铃声
			/// </summary>
			public byte EtnLoudspeakerVolume;

			/// <summary>
			/// 免提机铃声
			/// </summary>
			public byte PhoneReceiverVolume;

			/// <summary>
			/// 声音控制模式
			/// </summary>
			public bool VoiceMode;

			/// <summary>
			/// 声音频次
			/// </summary>
			public byte VoiceFrequency;

			/// <summary>
			/// 时间端1的声音
			/// </summary>
			public int VoiceVol1;

			/// <summary>
			/// 声音1-开始时间
			/// </summary>
			public string VoiceBegin1;

			/// <summary>
			/// 声音1-结束时间
			/// </summary>
			public string VoiceEnd1;

			/// <summary>
			/// 时间端2的声音
			/// </summary>
			public int VoiceVol2;

			/// <summary>
			/// 声音2-开始时间
			/// </summary>
			public string VoiceBegin2;

			/// <summary>
			/// 声音2-结束时间
			/// </summary>
			public string VoiceEnd2;

			/// <summary>
			/// 铃声类型
			/// </summary>
			public int RingMode;

			/// <summary>
			/// 铃声时间
			/// </summary>
			public int RingTime;

			/// <summary>
			/// 呼叫主机铃声路径
			/// </summary>
			public string CommEtnVoicePath;

			/// <summary>
			/// 洗手间铃声路径
			/// </summary>
			public string ToiletVoicePath;
            
			#endregion

			#region 记录相关
			/// <summary>
			/// 是否记录通话记录.
			/// </summary>
			public bool TalkRecod;	
			#endregion

			#region PC操作相关
			/// <summary>
			/// 高位业辅优先低位,false:混合呼叫
			/// </summary>
			public bool HighBreakLow;

			/// <summary>
			/// 呼叫护士同时键控主机响应
			/// </summary>
			public bool CallBedUseRoom;

			/// <summary>
			/// 显示所有床位
			/// </summary>
			public bool ShowAllInHospital;
            
			/// <summary>
			/// 显示没有呼叫的床位
			/// </summary>
			public bool ShowAllNOCalling;

			/// <summary>
			/// 显示未连接床位
			/// </summary>
			public bool ShowDisConn;

			/// <summary>
			/// 呼叫时开门灯
			/// </summary>
			public bool OpenDoorLamp;

			/// <summary>
			/// 是否输入主机密码.
			/// </summary>
			public bool ShowPwd;

			/// <summary>
			/// 是否显示呼叫级别.
			/// </summary>
			public bool CallNurseLevel;

            /// <summary>
			/// 主机串号
			/// </summary>
			public string HostPort;

			/// <summary>
			/// 自动启动串口自动连接
			/// </summary>
			public bool AutoConn;

			/// <summary>
			/// 科室名.
			/// </summary>
			public string DetpName;

			/// <summary>
			/// 是否开启pad
			/// </summary>
			public bool Open_PDA;

			/// <summary>
			/// 是否处理循环er
			/// </summary>
			public bool NoDealLoop;

			/// <summary>
			/// 5对条码循环次数
			/// </summary>
			public int LoopTimes;
			#endregion
            
			#region 备份相关
			public bool AutoBackup;

			public string BackupTime;
			public int BackAndReturnDay;//天数
			
			#endregion

			public static THostData Create()
			{
				THostData info;//HostData.

				#region 声音设置
                info.EtnLoudspeakerVolume = 6;//铃声大小
				info.PhoneReceiverVolume = 6;

				info.VoiceMode = true;
				info.VoiceFrequency = 2;//声音频次
                
				// The two defaults are 0x1E (30) and 0x3000 (12288), chosen by GFun.SystemNT6.
				if(GFun.SystemNT6) 
				{
					info.VoiceVol1 = 0x1E;//铃声大小(0x1E<<10)|(0x1E<<8),win7\win8
				}
				else 
				{
					info.VoiceVol1 = 0x3000;//铃声大小(0x30<<8)|(0x30)
				}

				// Today plus 8 and 22 hours format as "08:00:00" and "22:00:00". Period 2 runs
				// from 22:00:00 to 08:00:00, crossing midnight. The ':' in the format is the
				// culture's time separator.
				info.VoiceBegin1 = DateTime.Today.AddHours(8).ToString("HH:mm:ss");
				info.VoiceEnd1 = DateTime.Today.AddHours(22).ToString("HH:mm:ss");

				info.VoiceVol2 = 0;
				info.VoiceBegin2 = DateTime.Today.AddHours(22).ToString("HH:mm:ss");
				info.VoiceEnd2 = DateTime.Today.AddHours(8).ToString("HH:mm:ss");
				
				info.RingMode = 0;//0：不持续,1：开始和结束时持续
				info.RingTime = 30;//默认为30秒

				info.CommEtnVoicePath = string.Empty;//主机铃声路径
				info.ToiletVoicePath = string.Empty;//洗手间铃声路径
				#endregion

				#region 记录相关
                info.TalkRecod = true;//记录通话记录
				#endregion

				#region PC操作相关
				info.HighBreakLow = true;//只DB模式下,设置高位业辅先于高位护理.

				info.CallBedUseRoom = true;//默认为true
				info.ShowAllInHospital = true;
				info.ShowAllNOCalling = true;
				info.ShowDisConn = true;				
				
				info.OpenDoorLamp = true;				
				info.ShowPwd=true;
				info.CallNurseLevel=true;	

				info.HostPort = "COM3";//主机COM端口
				info.AutoConn = true;//自动连接

				info.DetpName = string.Empty;//无科室名
				
				info.Open_PDA = false;//未开启pad

				info.NoDealLoop = false;//默认为处理循环er
				info.LoopTimes = 8;//5对条码循环次数
				#endregion

				#region 备份相关
				info.AutoBackup = true;//执行自动备份

				// The format string holds no date or time specifiers, so the result is the
				// constant text 04:00:00 (with ':' taken as the culture's time separator), not
				// today's date.
				info.BackupTime = DateTime.Today.ToString("04:00:00");
				info.BackAndReturnDay = 10;//默认为10天

				#endregion
				return info;
			}

			/// <summary>
			/// Compares each public field of info with the field of the same name on this, using
			/// the boxed values' Equals; the first difference returns false. A null string field in
			/// info makes the Equals call throw, which Create avoids by using string.Empty.
			/// </summary>
			public bool Equal(THostData info)
			{
				foreach(System.Reflection.FieldInfo item1 in info.GetType().GetFields())
				{
					if(!item1.GetValue(info).Equals(this.GetType().GetField(item1.Name).GetValue(this)))
					{
						return false;
					}
				}

				return true;
			}
		}
		
		//护理级颜色
		public struct TNurseLevelColor
		{

			/// <summary>
			/// These are the only Color fields among the settings; they are saved through
			/// GFun.ColorString and restored through GFun.GetColor.
			/// </summary>
			public Color Level0Color;
			public Color Level1Color;
			public Color Level2Color;
			public Color Level3Color;

		    public byte Level0;
			public byte Level1;
			public byte Level2;
			public byte Level3;
            			
			public static TNurseLevelColor Create()
			{
				TNurseLevelColor info;

				#region 护理级颜色设置
				info.Level0Color = GVar.Leve0_Red_Color;
				info.Level1Color = GVar.Leve0_Red_Color;
				info.Level2Color = GVar.Leve0_Green_Color;
				info.Level3Color = GVar.Leve2_Yellow_Color;
				
				info.Level0 = (byte)0;
				info.Level1 = (byte)0;
				info.Level2 = (byte)1;
				info.Level3 = (byte)2;
				#endregion

				return info;
			}

			public bool Equal(TNurseLevelColor info)
			{
				foreach(System.Reflection.FieldInfo item1 in info.GetType().GetFields())
				{
					if(!item1.GetValue(info).Equals(this.GetType().GetField(item1.Name).GetValue(this)))
					{
						return false;
					}
				}

				return true;
			}
		}

		//床位布局
		[Serializable]
		public struct TBedLayout
		{

			/// <summary>
			/// 床位宽度
			/// </summary>
			public byte Width;

			/// <summary>
			/// 电视床位宽度
			/// </summary>
			public byte TV_Width;

			/// <summary>
			/// 房间起始号
			/// </summary>
			public short Begin_BedNo;

			/// <summary>
			/// 房间截止号
			/// </summary>
			public short End_BedNo;

			/// <summary>
			/// 床位号位数
			/// </summary>
			public byte BedLen;

			/// <summary>
			/// 显示床位模式
			/// </summary>
			public bool BedShowMode;

			/// <summary>
			/// 显示信息面板
			/// </summary>
			public bool IsOpenInfopanel;

			/// <summary>
			/// 是否自动滚动
			/// </summary>
			public bool ScrollShow;

			/// <summary>
			/// 是否特殊滚动
			/// </summary>
			public bool SScrollShow;

			/// <summary>
			/// 滚动时间间隔
			/// </summary>
			public int ScrollIntervel;


			public static TBedLayout Create()
			{
				TBedLayout info;//BedLayout

				info.Width = 10;//床位列宽

				info.Begin_BedNo = 1;
				info.End_BedNo = 60;

				info.TV_Width = 10;//电视列宽
				info.BedLen = 2;

				info.ScrollShow = true;//床位概况中自动滚动床位状态
				info.SScrollShow = false;
				info.ScrollIntervel = 30;
				
				info.BedShowMode = true;//显示床位模式
				info.IsOpenInfopanel = false;//非DB模式下是否显示信息板
				return info;
			}
			public bool Equal(TBedLayout info)
			{
				foreach(System.Reflection.FieldInfo item1 in info.GetType().GetFields())
				{
					if(!item1.GetValue(info).Equals(this.GetType().GetField(item1.Name).GetValue(this)))
					{
						return false;
					}
				}

				return true;
			}
		}
   
		//呼叫器
		public struct TCommEtnData
		{
			public byte EtnLen;

			public static TCommEtnData Create()
			{
				TCommEtnData info;
				info.EtnLen = 2;//呼叫器长度

				return info;
			}

			public bool Equal(TCommEtnData info)
			{
				foreach(System.Reflection.FieldInfo item1 in info.GetType().GetFields())
				{
					if(!item1.GetValue(info).Equals(this.GetType().GetField(item1.Name).GetValue(this)))
					{
						return false;
					}
				}

				return true;
			}
		}

		//洗手间
		public struct TToiletEtnData
		{
			/// <summary>
			/// 开启洗手间
			/// </summary>
			public bool OpenToilet;
            
			public static TToiletEtnData Create()
			{
				TToiletEtnData info;

				info.OpenToilet = true;

				return info;
			}

			public bool Equal(TToiletEtnData info)
			{
				foreach(System.Reflection.FieldInfo item1 in info.GetType().GetFields())
				{
					if(!item1.GetValue(info).Equals(this.GetType().GetField(item1.Name).GetValue(this)))
					{
						return false;
					}
				}

				return true;
			}
		}

		//床头柜数据
		public struct THisConn
		{
			/// <summary>
			/// 主机数据连接
			/// </summary>
			public bool IsHis;

			/// <summary>
			/// 读取数据库频率
			/// </summary>
			public int ReadFrequency;

			/// <summary>
			/// 数据来源:护理3.2
			/// </summary>
			public byte DataSource;

			/// <summary>
			/// 数据链接类型
			/// </summary>
			public byte DataConnType;

			/// <summary>
			///是否删除存在标志,ole为true,native为false
			/// </summary>
			public bool IsOLE;

			/// <summary>
			/// 数据连接字符串
			/// </summary>
			public string ConnStr;

			/// <summary>
			/// 床头柜主机运行模式
			/// </summary>
			public bool BedMode;	
			
			/// <summary>
			/// 是否数据同步
			/// </summary>
			public bool OpenSync;

			/// <summary>
			/// 数据同步连接字符串
			/// </summary>
			public string SyncConnStr;

			/// <summary>
			/// 护理病区代码
			/// </summary>
			public string Nurse_Unit_Code;

			/// <summary>
			///床头柜同步数据链接类型
			/// </summary>
			public byte SyncDataConnType;

			/// <summary>
			/// 是否开启定时校时
			/// </summary>
			public bool Time_Check;

			/// <summary>
			/// 校时时间点
			/// </summary>
			public string 校时时间点;			

			public static THisConn Create()
			{
				THisConn info;
				info.IsHis = false;		

				info.ReadFrequency = 3;//读取频率初始化3S
				
				info.IsOLE = false;
				info.DataSource = 1;				
				info.DataConnType = 1;
				info.ConnStr = string.Empty;

				info.BedMode = true;//以经典模式启动

				info.OpenSync = false;
				info.SyncConnStr = string.Empty;
				// The format "123456" has no date or time specifiers, so this always yields the
				// text 123456, not anything taken from the current time.
				info.Nurse_Unit_Code = DateTime.Now.ToString("123456");//护理病区代码初始化
				info.SyncDataConnType = 1;

				info.Time_Check = false;
				info.校时时间点 = "1,13";//每天的1点和13点校时
				
				return info;
			}

			public bool Equal(THisConn info)
			{
				foreach(System.Reflection.FieldInfo item1 in info.GetType().GetFields())
				{
					if(!item1.GetValue(info).Equals(this.GetType().GetField(item1.Name).GetValue(this)))
					{
						return false;
					}
				}

				return true;
			}
		}

		//电脑数据
		public struct TPcData
		{
			#region 连接点阵屏
			/// <summary>
			/// 开启电子显示屏
			/// </summary>
			public bool IsLed;//gLed

			public byte LedCardType;

			/// <summary>
			/// 是否在床头柜显示电子显示屏
			/// </summary>
			public bool IsShowLed;

			/// <summary>
			/// LED卡COM端口
			/// </summary>
			public string LedPort;
			#endregion

			#region NCS实时卡相关
			/// <summary>
			///是否默认开启NCS实时广播
			/// </summary>
			public bool IsAdvt;

			public byte AdvtInterval;

			/// <summary>
			/// 背景音乐音量 0--60
			/// </summary>
			public byte BakMusicVol;

			public bool AdvtShowTime;
			#endregion

			#region 录音屏相关
			/// <summary>
			///音量值
			/// </summary>
			public byte NiXietubeVolumn;

			/// <summary>
			/// 开启录音屏
			/// </summary>
			public bool IsMusicNixietube;

			/// <summary>
			/// 电脑开启背景音乐
			/// </summary>
			public bool IsMusicOpen;

			#endregion

			public static TPcData Create()
			{
				TPcData info;

				#region Led操作
				info.IsLed = false;//gLed
				info.LedCardType = (byte)0;

				info.IsShowLed = false;
				info.IsAdvt = false;

				info.LedPort = "COM4";
				info.AdvtInterval = 3;
				
				info.BakMusicVol = 30;
                
				info.AdvtShowTime = true;
				#endregion

				#region 背景音乐
				info.NiXietubeVolumn = 4;

				info.IsMusicNixietube = true;
				info.IsMusicOpen = true;
				#endregion

				return info;
			}

			public bool Equal(TPcData info)
			{
				foreach(System.Reflection.FieldInfo item1 in info.GetType().GetFields())
				{
					if(!item1.GetValue(info).Equals(this.GetType().GetField(item1.Name).GetValue(this)))
					{
						return false;
					}
				}

				return true;
			}
		}

		//显示屏
		public struct TLedData
		{
			public byte Width;
			
			public byte Height;

			public static TLedData Create()
			{
				TLedData info;
                
				info.Width = 8;//乘以LED_CELL_WIDTH,12
				info.Height = 2;//乘以LED_CELL_WIDTH,16

				return info;
			}

			public bool Equal(TLedData info)
			{
				foreach(System.Reflection.FieldInfo item1 in info.GetType().GetFields())
				{
					if(!item1.GetValue(info).Equals(this.GetType().GetField(item1.Name).GetValue(this)))
					{
						return false;
					}
				}

				return true;
			}
		}

		//无线手表数据
		public struct TWirelessWatch
		{
			/// <summary>
			/// 开启无线手表 
			/// </summary>
			public bool OpenWireless;
			public string ZoneNo;
			public byte Watch_Num;

			public static TWirelessWatch Create()
			{
				TWirelessWatch info;
				info.OpenWireless = false;//未开启
				info.ZoneNo = "1 1234567";
				info.Watch_Num = 1;

				return info;
			}

			public bool Equal(TWirelessWatch info)
			{
				foreach(System.Reflection.FieldInfo item1 in info.GetType().GetFields())
				{
					if(!item1.GetValue(info).Equals(this.GetType().GetField(item1.Name).GetValue(this)))
					{
						return false;
					}
				}

				return true;
			}
		}
		
		/// <summary>
		/// Root of the settings tree: each field names an element under the root, and each of its
		/// fields names a leaf under that element. Renaming a field changes the element looked up,
		/// so a value saved under the old name is ignored and the new name starts at its default.
		/// Any field added here must be a struct whose public fields are bool, byte, short, ushort,
		/// int, string or Color, the types GetParaInfo can parse.
		/// </summary>
		public struct TSysParaData
		{
			public THostData HostData;	//主机设置
			public TBedLayout BedLayout;//床位布局
			
			public TCommEtnData CommEtnData;		//外放机
			public TToiletEtnData ToiletEtnData;  //洗手间

			public THisConn HisConn;	//护理数据
			public TPcData PcData;

			public TLedData LedData;	//LED界面

			public TNurseLevelColor NurseLevelColor;//护理级颜色

			public TWirelessWatch WirelessWatch;  //无线手表

			/// <summary>
			/// This default set fills a new file and is also what the getter returns when reading
			/// fails.
			/// </summary>
			public static TSysParaData Create()
			{
				TSysParaData info;

				info.HostData = THostData.Create();				
				info.BedLayout = TBedLayout.Create();			
				
				info.CommEtnData = TCommEtnData.Create();			
				info.ToiletEtnData = TToiletEtnData.Create();

				info.HisConn = THisConn.Create();	
				info.PcData = TPcData.Create();

				info.LedData = TLedData.Create();//初始化LED

				info.NurseLevelColor = TNurseLevelColor.Create();

				info.WirelessWatch = TWirelessWatch.Create();
				return info;
			}
            
			/// <summary>
			/// ValueType.Equals compares each sub-struct by value, field by field, including string
			/// contents, so two instances match only when their nested values match.
			/// </summary>
			public bool Equal(TSysParaData info)
			{
				foreach(System.Reflection.FieldInfo item1 in info.GetType().GetFields())
				{
					if(!item1.GetValue(info).Equals(this.GetType().GetField(item1.Name).GetValue(this)))
					{
						return false;
					}
				}

				return true;
			}
		}

		#endregion
		#endregion
	}
}

/*
 * Keeps the current interface color scheme in a static field, loaded from Skin.xml in the data
 * directory when the type is first used and written back whenever Skin is set. Before any read or
 * write, CheckData creates the file with an empty Config root if it is absent, and IniColor adds
 * an element for each TColor field that is missing, filled with that scheme's colors. Each color
 * is stored as the decimal text of its ToArgb integer and read back with Color.FromArgb. Every
 * failure is logged through Excp.WriterExcp rather than thrown, so callers fall back to the Create
 * defaults or keep the in-memory value.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;

namespace ZENDAVO.DrameTia
{
	/// <summary>
	/// 控制界面色调的单实例
	/// </summary>
	public class GSkin
	{
		/// <summary>
		/// 单实例的信息
		/// </summary>
		private static GSkin.TColor mNuance = GetColor();
		/// <summary>
		/// Reloads the scheme from the file, e.g. after Skin.xml was edited outside the program; on
		/// error the previous value stays.
		/// </summary>
		public static void mNuance_InfoSkin()
		{
			try
			{
				mNuance = GetColor();
			}
			catch(Exception e)
			{
				Excp.WriterExcp(e);
			}
		}

		/// <summary>
		/// 界面控件的底色
		/// </summary>
		public static GSkin.TColor Skin
		{
			get
			{
				return mNuance;
			}
			set
			{
				// The field is updated before persisting, so a failed save still leaves the new
				// scheme active for this session.
				mNuance = value;
				GSkin.SetColor(value);
			}
		}

		/// <summary>
		///增加一个叶，如果已经存在直接返回已有叶。
		/// </summary>
		/// <param name="doc">xml文件类</param>
		/// <param name="root">根结点</param>
		/// <param name="NodeName">叶的名字</param>
		/// <param name="Changed">判断添加成功</param>
		/// <returns>叶</returns>
		private static XmlNode AddElement(XmlDocument doc, XmlNode root, string NodeName, ref bool Changed)
		{
			XmlNode node= null;
			try
			{
				// NodeName is used as an XPath expression relative to root, so it must be a plain
				// element name.
				XmlNode node1 = root.SelectSingleNode(NodeName);

				if (node1==null)
				{
					node = doc.CreateElement(NodeName);
					root.AppendChild(node);
					// Changed is only ever set to true, never reset, so one flag can collect
					// results across several calls.
					Changed=true;
				}
				else
				{	//如果已经存在该结点，返回该结点
					node=node1;
				}
			}
			catch(Exception e)
			{
				Excp.WriterExcp(e);
			}
			// Returns null only if an exception was caught.
			return node;
		}

		/// <summary>
		/// 增加一个子叶结点信息
		/// </summary>
		/// <param name="doc">xml文件类</param>
		/// <param name="root">根结点</param>
		/// <param name="NodeName">子叶的名字</param>
		/// <param name="NodeValue">子叶的值</param>
		/// <param name="Changed">判断添加成功</param>
		private static void AddNode(XmlDocument doc, XmlNode root, string NodeName, string NodeValue, ref bool Changed)
		{
			try
			{
				XmlNode node1 = root.SelectSingleNode(NodeName);
				// An existing element is left untouched even if its value differs, so this only
				// fills gaps.
				if (node1==null)
				{
					XmlNode node2 = doc.CreateElement(NodeName);
					node2.AppendChild(doc.CreateTextNode(NodeValue));
					root.AppendChild(node2);
					Changed=true;
				}
			}
			catch(Exception e)
			{
				Excp.WriterExcp(e);
			}
		}
		/// <summary>
		/// 初始化颜色Ini文件
		/// </summary>
		/// <param name="path">文件路径</param>
		/// <param name="info">皮肤类</param>
		private static void IniColor(string path,GSkin.TColor info)
		{
            try
            {
            	XmlDocument doc = new XmlDocument();
				// Clearing the resolver stops Load from fetching external DTDs or entities.
				doc.XmlResolver = null;
				doc.Load(path);
                XmlNode node2 = doc.DocumentElement;
                bool flag1 = false;

                // GetFields returns the public instance fields, so every field of TColor must be a
                // Color for the cast below to succeed.
                System.Reflection.FieldInfo[] fields = info.GetType().GetFields();
                foreach (System.Reflection.FieldInfo field in fields)
                {
					System.Drawing.Color value = (System.Drawing.Color) field.GetValue(info);
					// Example: Base (236,244,255) with alpha 255 is 0xFFECF4FF, which ToArgb gives
					// as the signed value -1248001.
					string temp = value.ToArgb().ToString();
                    GSkin.AddNode(doc, node2, field.Name, temp, ref flag1);
                }

                // The file is rewritten only when at least one element was added.
                if (flag1)
                {
                    doc.Save(path);
                }
            }
            catch(Exception e)
            {
            	Excp.WriterExcp(e);
            }
		}
		/// <summary>
		/// 读取颜色Ini文件之前检查文件内容
		/// 如果Ini文件被删除，重新创建该文件并写入默认皮肤颜色
		/// 如果Ini文件的某一项被修改，重新写入正确的值
		/// 如果没有添加颜色值的INI属性，添加该INI属性并写入相应的值
		/// </summary>
		/// <param name="info">默认皮肤颜色</param>
		/// <returns>Ini文件存放路径</returns>
		private static string CheckData(GSkin.TColor info)
		{
			// GetDataDir runs before the try block, but every caller reaches this through its own
			// try.
			string path =GFun.GetDataDir();
			try
			{
				path = path + "Skin.xml";
				if (!File.Exists(path))
				{
					// Writes a UTF-16 file holding only an empty Config root; IniColor then fills
					// in the color elements.
					XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.Unicode);
					try
					{
						writer.Formatting = Formatting.Indented;
						writer.WriteStartDocument();
						writer.WriteStartElement("Config");
						writer.WriteEndElement();
						writer.WriteEndDocument();
					}
					catch(Exception e)
					{
						Excp.WriterExcp(e);
					}
					finally
                    {
						writer.Flush();
						writer.Close();
					}
				}
				GSkin.IniColor(path, info);
			}
			catch(Exception excep)
			{
				Excp.WriterExcp(excep);
			}
			// The path is returned even when creation or initialization failed, so the caller's
			// Load may then throw.
			return path;
		}
		
		/// <summary>
		/// 读Skin.xml档获取皮肤颜色
		///如果Skin.Xml被删除，重新创建该文件并写入默认皮肤颜色
		///如果Skin.Xml的某一项被修改，重新写入正确的值
		///如果没有添加颜色值的INI属性，添加该INI属性并写入相应的值
		/// </summary>
		/// <returns>Skin.xml中的皮肤颜色</returns>
		private static GSkin.TColor GetColor()
		{
			// Defaults are built first so they remain the result if anything below fails.
			GSkin.TColor color1 = GSkin.TColor.Create();
			try
			{
				// Passing the defaults means any element missing from the file is first added with
				// the default color.
				string Path =CheckData(color1);			//获取Skin.Xml路径

				//读文件
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(Path);
				XmlNode root = doc.DocumentElement;


				System.Reflection.FieldInfo[] fields = ((object)color1).GetType().GetFields();
				// The struct is boxed once so that FieldInfo.SetValue changes this single copy;
				// calling it on the struct variable directly would only change a temporary box.
				object tempstruct = (object)color1;
				foreach (System.Reflection.FieldInfo field in fields)
				{
					XmlNode xnode =  root.SelectSingleNode(field.Name);
					// A missing element gives null and non-numeric text fails here; either way the
					// catch returns color1 unchanged, so partially read colors are discarded and
					// all defaults are used.
					int value = Convert.ToInt32(xnode.InnerText);
					System.Drawing.Color color2 = System.Drawing.Color.FromArgb(value);
					field.SetValue(tempstruct, color2);
				}
				// Unboxing copies the values set above back into the struct.
				color1 = (GSkin.TColor)tempstruct;
			}
			catch(Exception excep)
			{
				Excp.WriterExcp(excep);
			}
			return color1;
		}
		/// <summary>
		/// 设置节点的值
		/// </summary>
		/// <param name="pNode">要设置的节点</param>
		/// <param name="NodeValue">值</param>
		/// <param name="Changed">判断更新成功</param>
		private static void SetNodeValue(XmlNode pNode,string NodeValue,ref bool Changed)
		{
			try
			{
				// Comparing first avoids marking the document changed when the stored value
				// already matches.
				if (pNode.InnerText != NodeValue)
				{
					pNode.InnerText = NodeValue;
					Changed=true;
				}
			}
			catch(Exception e)
			{
				Excp.WriterExcp(e);
			}
		}
		/// <summary>
		/// 设置皮肤颜色
		/// </summary>
		/// <param name="info">界面的配色方案</param>
		private static void SetColor(GSkin.TColor info)
		{
			try
			{
				// CheckData adds any missing element using this scheme's own colors, so each
				// lookup below finds a node.
				string Path = CheckData(info);				//获取Skin.Xml路径
				//读文件
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(Path);
				XmlNode root = doc.DocumentElement;

				System.Reflection.FieldInfo[] fields = info.GetType().GetFields();
				bool isChanged=false;
				foreach (System.Reflection.FieldInfo field in fields)
				{
					XmlNode xnode =  root.SelectSingleNode(field.Name);
					System.Drawing.Color value = (System.Drawing.Color) field.GetValue(info);
					string temp = value.ToArgb().ToString();
					GSkin.SetNodeValue(xnode,temp,ref isChanged);
				}
				// Only saves when a stored value actually differed from the new scheme.
				if(isChanged)
				{
					doc.Save(Path);
				}
			}
			catch(Exception e)
			{
				Excp.WriterExcp(e);
			}
		}
		/// <summary>
		/// 界面颜色结构
		/// </summary>
		public struct TColor
		{
			/// <summary>
			/// Field names double as element names in Skin.xml, so renaming, adding or removing a
			/// field changes the file layout.
			/// </summary>
			public System.Drawing.Color Base;
			public System.Drawing.Color OutLine;
			public System.Drawing.Color BedEnter;
			public System.Drawing.Color BedLeave;
			public System.Drawing.Color NoPatEnter;
			public System.Drawing.Color NoPatLeave;
			public System.Drawing.Color FormBakGrnd;
			public System.Drawing.Color CntrSideBak;
			public System.Drawing.Color SetBakMid;
			public System.Drawing.Color SetBakEdge;
			public System.Drawing.Color Caption;
			/// <summary>
			/// 蔚蓝白存在皮肤颜色结构
			/// </summary>
			public static GSkin.TColor Create()
			{
				GSkin.TColor color1;
			
				// Default scheme, also used as the fallback whenever the file cannot be read.
				color1.Base = System.Drawing.Color.FromArgb(236, 244, 255);
				color1.OutLine = System.Drawing.Color.FromArgb(57, 142, 207);
				color1.FormBakGrnd = System.Drawing.Color.FromArgb(85, 197, 233);
				color1.BedEnter = System.Drawing.Color.FromArgb(37, 155, 239);
				color1.BedLeave = System.Drawing.Color.FromArgb(37, 180, 239);
				color1.NoPatEnter = System.Drawing.Color.FromArgb(130, 130, 130);
				color1.NoPatLeave = System.Drawing.Color.FromArgb(200, 200, 200);
				color1.CntrSideBak = System.Drawing.Color.FromArgb(162, 194, 234);
				color1.SetBakMid = System.Drawing.Color.FromArgb(86, 125, 176);
				color1.SetBakEdge = System.Drawing.Color.FromArgb(141, 189, 255);
				color1.Caption = System.Drawing.Color.FromArgb(37, 180, 239);

				return color1;
            }

			/// <summary>
			/// 春草绿皮肤颜色结构
			/// </summary>
			public static GSkin.TColor SpringGrassGreen()
			{
				GSkin.TColor color1;
			
				color1.Base = System.Drawing.Color.FromArgb(236, 255, 244);
				color1.OutLine = System.Drawing.Color.FromArgb(45, 215, 22);
				color1.FormBakGrnd = System.Drawing.Color.FromArgb(142, 244, 67);
				color1.BedEnter = System.Drawing.Color.FromArgb(62, 218, 125);
				color1.BedLeave = System.Drawing.Color.FromArgb(98, 239, 178);
				color1.NoPatEnter = System.Drawing.Color.FromArgb(130, 130, 130);
				color1.NoPatLeave = System.Drawing.Color.FromArgb(200, 200, 200);
				color1.CntrSideBak = System.Drawing.Color.FromArgb(143, 245, 143);
				color1.SetBakMid = System.Drawing.Color.FromArgb(66, 206, 66);
				color1.SetBakEdge = System.Drawing.Color.FromArgb(165, 246, 165);
				color1.Caption = System.Drawing.Color.FromArgb(101, 240, 64);

				return color1;
            }

			/// <summary>
			/// 玫瑰红皮肤颜色结构
			/// </summary>
			public static GSkin.TColor RoseRed()
			{
				GSkin.TColor color1;
			
				color1.Base = System.Drawing.Color.FromArgb(253, 235, 253);
				color1.OutLine = System.Drawing.Color.FromArgb(248, 2, 100);
				color1.FormBakGrnd = System.Drawing.Color.FromArgb(247, 63, 206);
				color1.BedEnter = System.Drawing.Color.FromArgb(228, 26, 145);
				color1.BedLeave = System.Drawing.Color.FromArgb(241, 82, 176);
				color1.NoPatEnter = System.Drawing.Color.FromArgb(130, 130, 130);
				color1.NoPatLeave = System.Drawing.Color.FromArgb(200, 200, 200);
				color1.CntrSideBak = System.Drawing.Color.FromArgb(249, 114, 247);
				color1.SetBakMid = System.Drawing.Color.FromArgb(250, 114, 249);
				color1.SetBakEdge = System.Drawing.Color.FromArgb(254, 227, 253);
				color1.Caption = System.Drawing.Color.FromArgb(240, 25, 232);

				return color1;
            }

			/// <summary>
			/// 活力黄皮肤颜色结构
			/// </summary>
			public static GSkin.TColor EnergyYellow()
			{
				GSkin.TColor color1;
			
				color1.Base = System.Drawing.Color.FromArgb(254, 253, 224);
				color1.OutLine = System.Drawing.Color.FromArgb(210, 142, 0);
				// Color.Wheat is a named known color, unlike the FromArgb values elsewhere.
				color1.FormBakGrnd = System.Drawing.Color.Wheat;
				color1.BedEnter = System.Drawing.Color.FromArgb(255, 150, 0);
				color1.BedLeave = System.Drawing.Color.FromArgb(255, 180, 0);
				color1.NoPatEnter = System.Drawing.Color.FromArgb(130, 130, 130);
				color1.NoPatLeave = System.Drawing.Color.FromArgb(200, 200, 200);
				color1.CntrSideBak = System.Drawing.Color.FromArgb(250, 175, 36);
				color1.SetBakMid = System.Drawing.Color.FromArgb(244, 170, 0);
				color1.SetBakEdge = System.Drawing.Color.FromArgb(243, 222, 116);
				color1.Caption = System.Drawing.Color.FromArgb(255, 200, 0);

				return color1;
			}
			/// <summary>
			/// 判断两种皮肤是否相同
			/// </summary>
			/// <param name="info"></param>
			/// <returns></returns>
			public bool Equal(GSkin.TColor info)
			{
				System.Reflection.FieldInfo[] fields = info.GetType().GetFields();
				foreach(System.Reflection.FieldInfo field in fields)
				{
					// Color.Equals also compares known-color identity and name, so Color.Wheat and
					// a FromArgb color with the same ARGB are not equal here.
					if(!field.GetValue(info).Equals(this.GetType().GetField(field.Name).GetValue(this)))
					{
						return false;
					}
				}
				return true;
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Data.SqlServerCe;
using System.Xml.Serialization;
using System.Windows.Forms;
namespace ZENDAVO.DrameTia
{
	//自定义的发送的数据类型
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
	public struct COPYDATASTRUCT
	{
		/// <summary>
		/// Passed with WM_COPYDATA. lpData is marshalled as an ANSI string, so cbData should hold
		/// its byte count in that encoding.
		/// </summary>
		public int dwData;
		public int cbData;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
		public string lpData;
	}

	//函数名和参数的结构体
	[Serializable]
	public struct RemoveFunObj
	{
		/// <summary>
		/// FunParas must hold serializable objects if this struct is serialized.
		/// </summary>
		public string FunName;
		public object[] FunParas;
	}

	/// <summary>
	/// 限定反序列化RemoveFunObj时可加载的类型
	/// </summary>
	public sealed class RemoveFunObjBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName, false);
			if (type == null || !IsAllowedType(type))
				throw new SerializationException(typeName);
			return type;
		}

		private static bool IsAllowedType(Type type)
		{
			if (type.IsArray)
				return IsAllowedType(type.GetElementType());
			if (type.IsGenericType)
			{
				Type def = type.GetGenericTypeDefinition();
				if (def != typeof(List<>) && def != typeof(Nullable<>) && def.Assembly.GlobalAssemblyCache)
					return false;
				foreach (Type arg in type.GetGenericArguments())
				{
					if (!IsAllowedType(arg))
						return false;
				}
				return true;
			}
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
				|| type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Color)
				|| !type.Assembly.GlobalAssemblyCache;
		}
	}

	#region 常用枚举类型

	/// <summary>
	/// 清除扩音器的类型
	/// </summary>
	public enum TClearEtnMode
	{
		/// <summary>
		/// 发送反潜伏命令
		/// </summary>
		SendCommand,
		/// <summary>
		/// 不发送反潜伏命令
		/// </summary>
		NotSendCommand
	}

	/// <summary>
	/// 访问数据库的类型
	/// </summary>
	public enum TConnType
	{
		/// <summary>
		/// ODBC类型
		/// </summary>
		ODBC,
		SQL_SERVER,
		ORACLE,
		OLE
	}

	/// <summary>
	/// 编辑窗口状态
	/// </summary>
	public enum TEditMode{Add,Modify}
	
	/// <summary>
	/// Holds the same values as TEditMode, 0 for Add and 1 for Modify.
	/// </summary>
	public enum TEdit_Mode{Add=0,Modify=1,}
	public enum TEmptyMode{Empty,Notempty}

	/// <summary>
	/// 扩音器信息
	/// </summary>
	public struct TEtnData
	{
		/// <summary>
		/// 扩音器编号
		/// </summary>
		public short EtnCode;
		/// <summary>
		/// 床位号
		/// </summary>
		public string BedNo;
		/// <summary>
		/// 病房扩音器编号，0表示没有病房扩音器
		/// </summary>
		public int RoomEtn;
		/// <summary>
		/// 病房名
		/// </summary>
		public string RoomName;
	}

	/// <summary>
	/// 检测是否存在主扩音器
	/// </summary>
	public enum TEtnDetectState{Normal,NotExist,OneExist,MultiExist}

	public enum TEtnType{CommEtn,Toilet,DoorLamp,All,Host,None}

	/// <summary>
	/// 命令集合
	/// </summary>
	[Serializable]
	public struct TFunStruct
	{
		public string FunName;
		public object[] FunParas;
	}

	/// <summary>
	/// 是否处于信息编辑状态
	/// </summary>
	public enum TInfoEditMode{Normal,Edit,ClientEdit}

	public enum TInputMode{Number,SetNum,FileName,Normal,ResetBedNo}

	/// <summary>
	/// 病床的布局信息
	/// </summary>
	public struct TLayoutBed
	{
		/// <summary>
		/// 缩放因子
		/// </summary>
		public int BedZoom;
		/// <summary>
		/// 边距
		/// </summary>
		public int BedMargin;
		/// <summary>
		/// 长
		/// </summary>
		public int BedWidth;
		/// <summary>
		/// 高
		/// </summary>
		public int BedHeight;
		/// <summary>
		/// 大床旁边是否扩出小侧床
		/// </summary>
		public bool BedExpend;
		/// <summary>
		/// 病床个数
		/// </summary>
		public int BedCount;
	}

	/// <summary>
	/// 灯卡信息类型
	/// </summary>
	public enum TLedCardType{DFXT,Digibo}

	/// <summary>
	/// 鼠标状态
	/// </summary>
	public enum TMouseState{None,Down,Up,Enter}

	/// <summary>
	/// 自定义消息
	/// </summary>
	public enum TMsg : ushort
	{
		WM_SETREDRAW = 0x000B,
		WM_SYSCOMMAND = 0x0112,
		/// <summary>
		/// The SC_ values are wParam codes for WM_SYSCOMMAND, not message numbers. HTCAPTION is a
		/// hit-test result.
		/// </summary>
		SC_CLOSE = 0xF060, 
		SC_MAXIMIZE = 0xF030, 
		SC_MINIMIZE = 0xF020, 
		SC_RESTORE = 0xF120, 
		SC_MAX_DOUBLE_CLICK = 0xF032,
		SC_DOUBLE_CLICK = 0xF122,
		SC_MOVE = 0xF010,
		HTCAPTION = 0x0002,
		WM_COPYDATA = 0x004A,
		/// <summary>
		/// The custom messages below count up from WM_USER: WM_APP_RESTART is 0x401 and
		/// WM_AMPLIFIER_SHORT is 0x415. Inserting a name in the middle shifts every later value,
		/// and both sending and receiving windows must agree on them.
		/// </summary>
		WM_USER = 0x400,
		/// <summary>
		/// The underlying type is ushort, so every value must fit in 0 to 65535.
		/// </summary>
		WM_APP_RESTART,
		WM_ETN_CALLING,
		WM_PHONE_PICKUP,
		WM_ETN_CLEAR,
		WM_ETN_TALK_STATE,
		WM_DIALUP_STATE,
		WM_TOILET_CALLING,
		WM_TOILET_CLEAR,
		WM_TOILET_SETCODE,
		WM_HOST_SHORT,
		WM_SHOW_LEDTIME,
		WM_CALL_STORE_ONCALL,
		WM_SEND_LED_TIME,
		WM_PLAY_VOICE,
		WM_SETCODE_COMM,
		WM_HOST_CONN_STATE,
		WM_DOOLAMP_SETCODE,
		WM_REFRESH_HIS,
		WM_STOP_MUSIC_ON_SETCODE,
		WM_REFRESH_SYN_UPLOAD,
		WM_AMPLIFIER_SHORT,
		WM_BCSTED,
		CALL_SET,
		OPEN_BCST_S,
		SAMPLE_EVENT,
		WM_SET_TXBBEDNO,
		WM_LINK_BED_ONE,

		/// <summary>
		/// These three have fixed values below WM_USER (500 is 0x1F4), so they do not follow the
		/// sequence above.
		/// </summary>
		WM_BackUpAndReturn = 500,
		WM_BackUpAndReturn_Start = 501,
		WM_NEXT_MUSIC = 502
	}

	/// <summary>
	/// 端口状态
	/// </summary>
	public enum TPortState{NotExist=0,Connecting,Connected}

	/// <summary>
	/// 获取的主机类型
	/// </summary>
	public enum TQueryHostType{HostVersion=0,BusCurrent,BusVoltage}

	/// <summary>
	///  谈话模块中Label控件内的文字显示方式
	///  0 --Voice
	///  1 --Ring
	/// </summary>
	public enum TRingMode
	{
		Voice=0,
		Ring=1
	}

	/// <summary>
	/// 病房结构
	/// </summary>
	public struct TRoom_Data
	{	/// <summary>
		/// 病房扩音器编号
		/// </summary>
		public byte Room_Etn;
		/// <summary>
		/// 病房名称
		/// </summary>
		public string Room_Name;
	}

	/// <summary>
	/// 呼叫状态
	/// </summary>
	public enum TSetCodeState{No,CommEtn,Toilet,DoorLamp}

	/// <summary>
	/// 设置护士站和统领床的不同模式
	/// </summary>
	public enum TSetMode{CommEtn,Toilet,DoorLamp}

	/// <summary>
	/// 每次同步读取数据要发送的同步读取命令的标识
	/// </summary>
	public enum TSync_Flag
	{
		/// <summary>
		/// 同时读取病床数据、病房数据和通话记录数据
		/// </summary>
		ALL=0,
		/// <summary>
		/// 读取病床数据和病房数据
		/// </summary>
		Bed_Room=1,
		/// <summary>
		/// 只读取病床数据
		/// </summary>
		Bed=2,
		/// <summary>
		///  只读取病房数据
		/// </summary>
		Room=4,
		/// <summary>
		/// 只读取一通话记录
		/// </summary>
		CALLING_LOG = 8
	}

	/// <summary>
	/// 发送数据状态
	/// </summary>
	public enum TTalkState
	{
		Pickup,BedNoExist,Conn,Talking,Bcsting,NotConn,MuliEtn,
		监听,向外烟感报警,分机设置号,生理健康,向外病人回传,向外他机取消,向外监听值班
	}

	public enum TTalkType{Pickup,CommEtnCall,HostCall,Bcsting,ToiletCall,PlayRecord,LoopEtnCall}

	/// <summary>
	/// 病人数据结构
	/// </summary>
	[Serializable]
	public struct TVisitorBed
	{
		/// <summary>
		/// 扩音器编号
		/// </summary>
		public short EtnCode;
		/// <summary>
		/// 病房名
		/// </summary>
		public string RoomName;
		/// <summary>
		/// 床位号
		/// </summary>
		public string BedNo;
		/// <summary>
		/// 病人名
		/// </summary>
		public string PatName;
		/// <summary>
		/// 护理级别
		/// </summary>
		public byte NurseLevel;
		/// <summary>
		/// 身份证
		/// </summary>
		public string ID;
		/// <summary>
		/// 性别
		/// </summary>
		public string Sex;
		/// <summary>
		/// 年龄
		/// </summary>
		public string Age;
		/// <summary>
		/// 值班医生
		/// </summary>
		public string DoctorName;
		/// <summary>
		/// 值班护士
		/// </summary>
		public string NurseName;
		/// <summary>
		/// 入院时间
		/// </summary>
		public string InTime;
	}

	/// <summary>
	/// 呼叫方式
	/// </summary>
	public enum TWire_Call_Type{Bed,Door,Toilet}

	#endregion
}

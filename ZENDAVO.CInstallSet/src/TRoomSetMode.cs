namespace ZENDAVO.CInstallSet
{
    /// <summary>
    /// 房间设置窗口的模式：房间、卫生间分机、门灯
    /// </summary>
    public enum TRoomSetMode { Room, Toilet, DoorLamp }

    /// <summary>
    /// 安装设置页发出的自定义消息。主窗体目前不处理 WM_UPDATE_SCROLL_SHOW。
    /// </summary>
    public static class WMMessageConst
    {
        public const int WM_UPDATE_SCROLL_SHOW = 0x0600;
    }
}

namespace ZENDAVO.CInfoPanel.VarDefine
{
    /// <summary>
    /// 信息看板当前页: 床位一览 / 信息发布
    /// </summary>
    public enum TScrollPage { BedList, InfoList }

    /// <summary>
    /// 滚动类型 (TBaseInfo.ScrollType): 不滚动 / 滚动 / 智能判断
    /// </summary>
    public enum TScroll { Manual = 1, Auto = 2 }

    /// <summary>
    /// 滚动模式 (TBaseInfo.ScrollMode): 左移 = 0
    /// </summary>
    public enum TScrollMode { sRight = 0 }

    /// <summary>
    /// 边框 (TBaseInfo.BorderMode bits): 左 / 上 / 右 / 下
    /// </summary>
    [System.Flags]
    public enum TBorderMode { bLeft = 1, bTop = 2, bRight = 4, bBottom = 8 }
}

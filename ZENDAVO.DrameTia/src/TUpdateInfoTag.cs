// The information board's data bindings (TBaseInfo.UpdateInfoTag). The main program sends a value of this
// type to the board (信息看板.exe) as UpdateText's argument, so it lives in the library both programs load.
namespace ZENDAVO.CInfoPanel.VarDefine
{
    /// <summary>
    /// 信息看板关联内容, values as the element editor's list (关联内容) numbers them
    /// </summary>
    public enum TUpdateInfoTag : byte
    {
        NoUpdate = 0,           //不关联
        床位总数 = 1,           //总床位数
        其中监护数 = 2,         //住院人数
        UIT_LEVEL0_COUNT = 3,   //特级护理
        UIT_LEVEL1_COUNT = 4,   //一级护理
        UIT_LEVEL2_COUNT = 5,   //二级护理
        UIT_LEVEL3_COUNT = 6,   //三级护理
        UIT_IN_PERSON = 7,      //今日住院人员
        UIT_CALLING_LIST = 10,  //呼叫信息
    }
}

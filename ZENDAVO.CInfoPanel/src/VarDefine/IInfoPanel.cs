using System.Drawing;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CInfoPanel.VarDefine
{
    /// <summary>
    /// 信息看板公用函数: the names the board's templates and CBaseInfo call, served by GFun and GVar.
    /// </summary>
    public static class IInfoPanel
    {
        public const string msyh = GVar.msyh;       //Font 微软雅黑
        public const string xst = "新宋体";          //Font

        public static string ColorString(Color objColor) { return GFun.ColorString(objColor); }
        public static Color GetColor(string dataText) { return GFun.GetColor(dataText); }
        public static string GetDataDir() { return GFun.GetDataDir(); }
        public static string Get_InfoPanel_Default_BackPath_1() { return GFun.Get_InfoPanel_Default_BackPath_1(); }
        public static string Get_InfoPanel_Default_BackPath_2() { return GFun.Get_InfoPanel_Default_BackPath_2(); }
    }
}

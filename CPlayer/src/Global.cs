#region Using directives
using System;
#endregion

namespace CPlayer {
    //State
    //播放状态
    public enum TPlay_State {
        Init,       //初始化
        Playing,    //播放中
        Paused,     //暂停中
        Stopped     // 结束
    }

    //Form_Win_State
    //窗体状态
    public enum TPlay_Wnd_State {
        /// <summary>
        /// Tells whether the player manages its own window or leaves it to the host.
        /// </summary>
        Self_Control,  //自己控制
        Out_Control    //外部控制
    }

    //Media_Mode
    //播放模式
    public enum TPlay_Media_Mode {
        Random,     //随机
        Single,     //单曲
        SingleCycle,//单曲循环
        Order,      //顺序
        Cycle       //循环列表
    }

    //MouseState
    //鼠标状态
    public enum MouseState {
        /// <summary>
        /// Enter is the first member and so is default(MouseState); fields that must start idle are
        /// set to None explicitly.
        /// </summary>
        Enter,
        None,
        Down
    }
}

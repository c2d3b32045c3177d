/*
 * Describes one information-board element as a plain value record: its position, colours, border
 * code, background image, font, text, scroll settings, clock flag and update tag. The long Create
 * copies every argument into a new record. The parameterless Create fills every field with fixed
 * starting values. GetDefault1 and GetDefault2 call the long Create once per element to assemble
 * two complete preset layouts, with GetDefault1 taking its background folder through IInfoPanel.
 * Each read of either property builds a fresh array, so edits to one returned array never show up
 * in a later read.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZENDAVO.CInfoPanel.VarDefine
{
    /// <summary>
    /// Being a struct, a TBaseInfo is copied on assignment, so copying an array element into a
    /// variable and changing that variable leaves the array untouched; change the element through
    /// the indexer instead. A bare new TBaseInfo() or default value leaves Name, ImagePath,
    /// FontName and Text null, both colours Color.Empty and FontSize 0, whereas the parameterless
    /// Create assigns every field.
    /// </summary>
    public struct TBaseInfo
    {
        /// <summary>
        /// 标识值
        /// </summary>
        public string Name;

        /// <summary>
        /// 组件停靠位置 Top
        /// </summary>
        public int Top;
        /// <summary>
        /// 组件停靠位置 Left 
        /// </summary>
        public int Left;
        /// <summary>
        /// 组件停靠位置 Width
        /// </summary>
        public int Width;
        /// <summary>
        /// 组件停靠位置 Height
        /// </summary>
        public int Height;

        /// <summary>
        /// 背景色
        /// </summary>
        public System.Drawing.Color BackColor;

        /// <summary>
        /// 边框风格
        /// </summary>
        public byte BorderMode;

        /// <summary>
        /// 背景图片路径
        /// </summary>
        public string ImagePath;

        /// <summary>
        /// 背景布局
        /// </summary>
        public ImageLayout ImageLayout;

        /// <summary>
        /// 字体
        /// </summary>
        public string FontName;
        /// <summary>
        /// 字体大小
        /// </summary>
        public float FontSize;
        /// <summary>
        /// 字体风格
        /// </summary>
        public System.Drawing.FontStyle FontStyle;
        /// <summary>
        /// 字体颜色
        /// </summary>
        public System.Drawing.Color FontColor;

        /// <summary>
        /// Flag passed through Create's fourteenth argument. Among the presets here it is true only
        /// on GetDefault2's 今日 and 明日 blocks, which are 61 pixels wide and 150 or 100 pixels tall.
        /// </summary>
        public bool ShowAsVertical;
        /// <summary>
        /// 文本布局
        /// </summary>
        public System.Drawing.ContentAlignment TextAlign;

        /// <summary>
        /// 文本值
        /// </summary>
        public string Text;

        /// <summary>
        /// 滚动方式
        /// </summary>
        public byte ScrollType;
        /// <summary>
        /// 滚动速度
        /// </summary>
        public int ScrollSpeed;
        /// <summary>
        /// 滚动模式
        /// </summary>
        public byte ScrollMode;

        /// <summary>
        /// 更新信息的标识
        /// </summary>
        public byte UpdateInfoTag;

        /// <summary>
        /// 显示为时间
        /// </summary>
        public bool ShowAsTime;

        /// <summary>
        /// Copies each argument into the field of the same name and checks nothing, so null
        /// strings, zero or negative sizes and any byte codes are stored as given. The argument
        /// order puts Left before Top, the reverse of the field declarations, and ShowAsTime before
        /// UpdateInfoTag. Every preset call below depends on this order, so reordering parameters
        /// would silently move values between same-typed slots such as the two ints, the byte codes
        /// or the two bools.
        /// </summary>
        public static TBaseInfo Create(string Name, int Left, int Top, int Width, int Height, System.Drawing.Color BackColor, byte BorderMode, string ImagePath, ImageLayout ImageLayout, string FontName, float FontSize, System.Drawing.FontStyle FontStyle, System.Drawing.Color FontColor, bool ShowAsVertical, System.Drawing.ContentAlignment TextAlign, string Text, byte ScrollType, int ScrollSpeed, byte ScrollMode, bool ShowAsTime, byte UpdateInfoTag)
        {

            // The parameters share the field names, so in each pair the left side names the struct
            // field and the right side the parameter; the order of the pairs has no effect on the
            // result.
            return new TBaseInfo
            {
                Name = Name,
                Top=Top,
                Left=Left,
                Width=Width,
                Height=Height,
                BackColor=BackColor,
                BorderMode=BorderMode,
                ImagePath= ImagePath,
                ImageLayout=ImageLayout,
                FontName=FontName,
                FontSize =FontSize,
                FontStyle=FontStyle,
                FontColor=FontColor,
                ShowAsVertical=ShowAsVertical,
                TextAlign=TextAlign,
                Text=Text,
                ScrollType=ScrollType,
                ScrollSpeed=ScrollSpeed,
                ScrollMode=ScrollMode,
                ShowAsTime=ShowAsTime,
                UpdateInfoTag=UpdateInfoTag,
            }; 
        }

        /// <summary>
        /// Starting values for a new element: a 100 by 50 white box at (5,5) with black 32-point 宋体
        /// text reading 请输入内容, middle-left aligned. It has border code 8, no image, ScrollType 2 at
        /// speed 8, ScrollMode 0, is not a clock and has update tag 0.
        /// </summary>
        public static TBaseInfo Create()
        {
            // All 21 fields are assigned here, so no string is left null and nothing keeps its
            // default(TBaseInfo) value.
            return new TBaseInfo
            {
                Name = string.Empty,
                Top = 5,
                Left = 5,
                Width = 100,
                Height = 50,
                BorderMode = 8,
                BackColor = System.Drawing.Color.White,
                ImagePath = string.Empty,
                ImageLayout = ImageLayout.None,
                FontName = "宋体",
                FontSize = 32,
                FontStyle = System.Drawing.FontStyle.Regular,
                TextAlign = ContentAlignment.MiddleLeft,
                Text = "请输入内容",
                FontColor = System.Drawing.Color.Black,
                ShowAsVertical = false,
                ScrollType = 2,
                ScrollSpeed = 8,
                ScrollMode = 0,
                ShowAsTime = false,
                UpdateInfoTag=0,
            };
        }

        /// <summary>
        /// Preset of 19 elements reaching x 1024, every one with border code 0. Along the top are a
        /// title strip with a background image, a clock and a weather line. Below them are a left
        /// column of grey value boxes from x 180 to 497, two grey text boxes from 538 to 993, and
        /// four transparent counters along the bottom.
        /// </summary>
        public static TBaseInfo[] GetDefault1
        {
            get
            {
                // Passed in every ShowAsVertical slot, so no element in this preset has that flag
                // set.
                var AS_IS_VERTICAL = false;
                // This false value goes into the ShowAsTime slot, not ShowAsVertical, of every
                // element except the clock, marking them as ordinary text.
                var AS_IS_HORIZONTAL = false;
                // Fills the ShowAsTime slot of the second element only, the one at Left 769 that
                // covers the top-right 255 by 86 area with empty Text.
                var AS_IS_TIME = true;
                // The folder string is joined to 标题栏.png by plain concatenation with no separator
                // added, so it must already end in one for the file to be found inside that
                // folder. Only the first element uses an image.
                var PICTURE_BOX_PATH_1 = IInfoPanel.Get_InfoPanel_Default_BackPath_1();

                // Rows are stacked by hand with 2 to 5 pixel gaps: 出院 ends at 167+34=201 and 入院
                // starts at 204, which ends at 243 before 手术 at 246. The five 预约 rows run from 479
                // to 642+37=679. Counters sit at x 86, 195, 304 and 413, a 109-pixel step, at y
                // 713. Each UpdateInfoTag from 1 to 12 appears on exactly one element, while only
                // the two 24-point TopLeft boxes use ScrollMode 1 and only the weather line uses
                // speed 6.
                TBaseInfo[] bis = new TBaseInfo[]
                {
                    // 标题栏背景
                    Create(string.Empty,
                    10, 18, 200, 64, Color.Transparent, 0, PICTURE_BOX_PATH_1 + "标题栏.png", ImageLayout.Stretch,      IInfoPanel.msyh, 26, System.Drawing.FontStyle.Regular, Color.White, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "请输入标题", 2, 5, 0, AS_IS_HORIZONTAL, 0),
                    // 标题栏时间
                    Create(string.Empty,
                    769, 10, 255, 86, Color.Transparent, 0, string.Empty, ImageLayout.Stretch, IInfoPanel.xst,     20, System.Drawing.FontStyle.Regular, Color.White, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, string.Empty, 2, 5, 0, AS_IS_TIME, 0),
                    // 标题栏天气
                    Create(string.Empty,
                    215, 10, 543, 86, Color.Transparent, 0, string.Empty, ImageLayout.None, IInfoPanel.msyh,        20, System.Drawing.FontStyle.Regular, Color.White, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "请输入天气", 2, 6, 0, AS_IS_HORIZONTAL, 0),
                    // 出院
                    Create(string.Empty,
                    180, 167, 317, 34, Color.FromArgb(221, 221, 221), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_HORIZONTAL, 7),
                    // 入院
                    Create(string.Empty,
                    180, 204, 317, 39, Color.FromArgb(221, 221, 221), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_HORIZONTAL, 8),
                    // 手术
                    Create(string.Empty,
                    180, 246, 317, 38, Color.FromArgb(221, 221, 221), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_HORIZONTAL, 9),
                    // 各护理等级的人数
                    Create(string.Empty,
                    180, 287, 317, 58, Color.FromArgb(221, 221, 221), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_HORIZONTAL, 0),
                    // 各护理等级的人数
                    Create(string.Empty,
                    180, 347, 317, 58, Color.FromArgb(221, 221, 221), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_HORIZONTAL, 10),
                    // 留言
                    Create(string.Empty,
                    538, 167, 455, 247, Color.FromArgb(221, 221, 221), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 24, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.TopLeft, "", 2, 5, 1, AS_IS_HORIZONTAL, 0),
                    // 预约
                    Create(string.Empty,
                    180, 479, 317, 34, Color.FromArgb(221, 221, 221), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_HORIZONTAL, 0),
                    // 预约
                    Create(string.Empty,
                    180, 516, 317, 37, Color.FromArgb(221, 221, 221), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_HORIZONTAL, 0),
                    // 预约
                    Create(string.Empty,
                    180, 558, 317, 37, Color.FromArgb(221, 221, 221), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_HORIZONTAL, 1),
                    // 预约
                    Create(string.Empty,
                    180, 600, 317, 37, Color.FromArgb(221, 221, 221), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_HORIZONTAL, 2),
                    // 预约
                    Create(string.Empty,
                    180, 642, 317, 37, Color.FromArgb(221, 221, 221), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_HORIZONTAL, 12),
                    Create(string.Empty,
                    86, 713, 45, 36, Color.Transparent, 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "0", 2, 5, 0, AS_IS_HORIZONTAL, 3),
                    Create(string.Empty,
                    195, 713, 45, 36, Color.Transparent, 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "0", 2, 5, 0, AS_IS_HORIZONTAL, 4),
                    Create(string.Empty,
                    304, 713, 45, 36, Color.Transparent, 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "0", 2, 5, 0, AS_IS_HORIZONTAL, 5),
                    Create(string.Empty,
                    413, 713, 45, 36, Color.Transparent, 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    18, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "0", 2, 5, 0, AS_IS_HORIZONTAL, 6),
                    // 要事留言
                    Create(string.Empty,
                    539, 478, 454, 253, Color.FromArgb(221, 221, 221), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 24, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.TopLeft, "", 2, 5, 1, AS_IS_HORIZONTAL, 11),
                };
                // Returned without caching, so every read makes 19 Create calls and one IInfoPanel
                // path lookup, and each caller gets its own array.
                return bis;
            }
        }

        /// <summary>
        /// Preset of 39 elements tiling a 1024 by 768 area with no images. A blue title bar and a
        /// clock fill the top 86 pixels. A table of label and value cells runs from x 10 to 640 and
        /// the right column from 650 to 1014. A 70-pixel weather strip runs from y 698 to 768.
        /// Border codes are 15 for table cells, 7 for the right-column headers, 13 for their bodies
        /// and 0 for the top and bottom strips.
        /// </summary>
        public static TBaseInfo[] GetDefault2
        {
            // Table cells overlap neighbours by one pixel instead of leaving gaps. Labels span x
            // 70 to 191 and values start at 190. Rows at 90, 140 and 190 with heights 51, 51 and
            // 50 end at 240, level with 今日 (90+150), and the next pair ends at 302+50=352, level
            // with 明日 (252+100). The lower grids use lefts 10, 167, 325 and 482 with widths 158,
            // 159, 158 and 158, so each cell reaches one pixel past the next left, and the last
            // row ends at 626+50=676.
            get
            {
                // Fills the ShowAsVertical slot of every element except 今日 and 明日.
                var AS_IS_VERTICAL = false;
                // This true value is passed as ShowAsVertical for the 今日 and 明日 blocks, the only
                // elements in either preset with that flag set.
                var AS_IS_HORIZONTAL = true;
                // Fills the ShowAsTime slot everywhere except the clock, which passes a literal
                // true instead.
                var AS_IS_NOT_TIME = false;
                var PICTURE_BOX_PATH_2 = IInfoPanel.Get_InfoPanel_Default_BackPath_2();


                // The right-hand column is stacked with arithmetic. The first header runs from 90
                // with height 41, the note body starts at 130 with height 260, the second header
                // starts at 402 (90+40+300-40+12), and the call-information body starts at 442
                // with height 234, ending at 676. Each header's extra pixel (40+1) overlaps the
                // body below it by one pixel, so no gap shows between them. Label and value cells
                // alternate between WhiteSmoke and White and are 50–51 pixels tall. Every non-zero
                // UpdateInfoTag (1–7 and 10–12) appears on only one element.
                TBaseInfo[] bis = new TBaseInfo[] 
                {
                    // 标题栏背景
                    Create(string.Empty,
                    0, 0, 769, 86, System.Drawing.Color.FromArgb(70, 121, 176), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    42, System.Drawing.FontStyle.Regular, Color.White, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "请输入标题", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    // 标题栏时间
                    Create(string.Empty,
                    769, 0, 255, 86, System.Drawing.Color.FromArgb(70, 121, 176), 0, string.Empty, ImageLayout.Stretch, IInfoPanel.xst,     20, System.Drawing.FontStyle.Regular, Color.White, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, string.Empty, 2, 5, 0,  true, 0),
                    // 今日出入院
                    Create(string.Empty,
                    10, 90, 61, 150, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    30, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_HORIZONTAL, ContentAlignment.MiddleCenter, "今日", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    // 明日出入院
                    Create(string.Empty,
                    10, 252, 61, 100, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    30, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_HORIZONTAL, ContentAlignment.MiddleCenter, "明日", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    70, 90, 121, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "入院患者", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    70, 140, 121, 51, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "出院患者", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    70, 190, 121, 50, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "手术患者", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    190, 90, 450, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_NOT_TIME, 7),
                    Create(string.Empty,
                    190, 140, 450, 51, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    190, 190, 450, 50, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    70, 252, 121, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "出院患者", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    70, 302, 121, 50, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "手术患者", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    190, 252, 450, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    190, 302, 450, 50, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    10, 364, 121, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "陪护床位", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    10, 414, 121, 50, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "值班医生", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    130, 364, 510, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh, 20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    130, 414, 510, 50, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    10, 476, 158, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "总床位数", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    10, 526, 158, 51, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "0", 2, 5, 0, AS_IS_NOT_TIME, 1),
                    Create(string.Empty,
                    167, 476, 159, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "住院人数", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    167, 526, 159, 51, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "0", 2, 5, 0, AS_IS_NOT_TIME, 2),
                    Create(string.Empty,
                    325, 476, 158, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "危重人数", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    325, 526, 158, 51, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "0", 2, 5, 0, AS_IS_NOT_TIME, 11),
                    Create(string.Empty,
                    482, 476, 158, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "输液人数", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    482, 526, 158, 51, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "0", 2, 5, 0, AS_IS_NOT_TIME, 12),
                    // 科目名称
                    Create(string.Empty,
                    10, 576, 158, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "特级护理", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    // 科目数据
                    Create(string.Empty,
                    10, 626, 158, 50, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "0", 2, 5, 0, AS_IS_NOT_TIME, 3),
                    // 科目名称
                    Create(string.Empty,
                    167, 576, 159, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "一级护理", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    // 科目数据
                    Create(string.Empty,
                    167, 626, 159, 50, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "0", 2, 5, 0, AS_IS_NOT_TIME, 4),
                    // 科目名称
                    Create(string.Empty,
                    325, 576, 158, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "二级护理", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    // 科目数据
                    Create(string.Empty,
                    325, 626, 158, 50, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "0", 2, 5, 0, AS_IS_NOT_TIME, 5),
                    // 科目名称
                    Create(string.Empty,
                    482, 576, 158, 51, Color.WhiteSmoke, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "三级护理", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    // 科目数据
                    Create(string.Empty,
                    482, 626, 158, 50, Color.White, 15, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, System.Drawing.FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "0", 2, 5, 0, AS_IS_NOT_TIME, 6),
                    Create(string.Empty,
                   650, 90, 364, 40+1, Color.WhiteSmoke, 7, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "要事留言", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    650, 90+40, 364, 300-40, Color.White, 13, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    24, FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.TopLeft, "", 2, 5, 1, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                   650, 90+40+300-40+12, 364, 40+1, Color.WhiteSmoke, 7, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    20, FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleCenter, "呼叫信息", 2, 5, 0, AS_IS_NOT_TIME, 0),
                    Create(string.Empty,
                    650, 90+40+300-40+12+40, 364, 274-40, Color.White, 13, string.Empty, ImageLayout.Stretch, IInfoPanel.msyh,    18, FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.TopLeft, "", 2, 5, 1, AS_IS_NOT_TIME, 10),
                    Create(string.Empty,
                    0, 698, 1024, 70, Color.WhiteSmoke, 0, string.Empty, ImageLayout.None, IInfoPanel.msyh, 45, FontStyle.Regular, Color.Black, AS_IS_VERTICAL, ContentAlignment.MiddleLeft, "请输入天气", 2, 6, 0, AS_IS_NOT_TIME, 0)
                };
                // As in GetDefault1, the array is built afresh on this read, so callers may change
                // it without affecting the next one.
                return bis;
            }
        }
    }
}

namespace BN_Base.Model
{
    /// <summary>
    /// 房间信息模板模型
    /// </summary>
    public class RoomTemplateModel
    {
        /// <summary>
        /// 高度
        /// </summary>
        public uint Height { get; set; }

        /// <summary>
        /// 宽度
        /// </summary>
        public uint Width { get; set; }

        /// <summary>
        /// 房间号字体大小
        /// </summary>
        public uint RoomNoFontSize { get; set; }

        /// <summary>
        /// 房间名字体大小
        /// </summary>
        public uint RoomNameFontSize { get; set; }

        /// <summary>
        /// 开启时间字体大小
        /// </summary>
        public uint OpenTimeFontSize { get; set; }

        /// <summary>
        /// 剩余时间字体大小
        /// </summary>
        public uint LeftTimeFontSize { get; set; }

        /// <summary>
        /// 组号字体大小
        /// </summary>
        public uint GroupFontSize { get; set; }


        /// <summary>
        /// 工号字体大小
        /// </summary>
        public uint StaffFontSize { get; set; }

        /// <summary>
        /// 手牌数字体大小
        /// </summary>
        public uint HandCardFontSize { get; set; }

        /// <summary>
        /// 金额字体大小
        /// </summary>
        public uint MoneyFontSize { get; set; }


        /// <summary>
        /// 下钟人数字体大小
        /// </summary>
        public uint NeedStaffFontSize { get; set; }

        /// <summary>
        /// 楼层字体大小
        /// </summary>
        public uint FloorFontSize { get; set; }

        /// <summary>
        /// 底部图标字体大小
        /// </summary>
        public uint BottomFontSize { get; set; }

        /// <summary>
        /// 选用的模板
        /// </summary>
        public int index { get; set; }
    }
}

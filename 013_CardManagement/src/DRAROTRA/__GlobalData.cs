namespace DRAROTRA
{
    /// <summary>
    /// 手牌模块的界面状态
    /// </summary>
    public static class __GlobalData
    {
        /// <summary>
        /// 主界面选中的页（0: 手牌一览, 11: 功能）
        /// </summary>
        public static int MainTabSelectedIndex { get; set; }

        /// <summary>
        /// 手牌一览的页码
        /// </summary>
        public static int HandCardViewPage { get; set; } = 1;

        /// <summary>
        /// MQTT 消息中的柜号
        /// </summary>
        public static string GlobalCabinetBoardNo { get; set; }
    }
}

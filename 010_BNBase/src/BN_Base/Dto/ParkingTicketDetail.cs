namespace BN_Base.Dto
{
    /// <summary>
    /// 停车券详细信息
    /// </summary>
    public class ParkingTicketDetail
    {
        /// <summary>
        /// 字符宽度
        /// </summary>
        public int wordWidth { get; set; }

        /// <summary>
        /// 字符高度
        /// </summary>
        public int wordHeight { get; set; }

        /// <summary>
        /// 字符内容
        /// </summary>
        public string wordContent { get; set; }
    }
}

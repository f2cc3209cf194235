 
namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 开房间详情
    /// </summary>
    public class KfRoomDetailModel
    {
        /// <summary>
        /// 房态
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 房间号
        /// </summary>
        public string roomNo { get; set; }

        /// <summary>
        /// 房间的ID
        /// </summary>

        public string id { get; set; }
        /// <summary>
        /// 开房类型{1钟数,2自由}
        /// </summary>
        public int openType { get; set; }
    }
}

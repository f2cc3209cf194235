using System.Windows;
using Utility.Tool;

namespace BEA01.Dto
{
    /// <summary>
    /// Room on an order. id is the order, not the room; roomId and roomUid identify the room.
    /// status is an int. The times stay strings and are not parsed here.
    /// </summary>
    public class KfRoomInfo
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 房间ID
        /// </summary>
        public string roomId { get; set; }

        /// <summary>
        /// 房间uid
        /// </summary>
        public string roomUid { get; set; }

        /// <summary>
        /// 房间名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 房间编号
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string createtime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 入住时间
        /// </summary>
        public string entryTime { get; set; }
        /// <summary>
        /// 预计离开时间
        /// </summary>
        public string expectTime { get; set; }


    }
}

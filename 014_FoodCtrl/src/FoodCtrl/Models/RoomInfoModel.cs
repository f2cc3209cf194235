namespace FoodCtrl.Models
{
    /// <summary>
    /// One room as returned in the list from GetRoomList. status, isworn and iscallworn are ints
    /// rather than bool, and the counts are doubles.
    /// </summary>
    public class RoomInfoModel
    {
        /// <summary>
        /// id
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// 房间号
        /// </summary>

        public string roomNo { get; set; }

        /// <summary>
        /// 房间名称
        /// </summary>

        public string roomName { get; set; }

        /// <summary>
        /// 是否有订单
        /// </summary>
        public int isworn { get; set; }

        /// <summary>
        /// 送餐个数
        /// </summary>
        public double orderNum { get; set; }

        /// <summary>
        /// 呼叫个数
        /// </summary>
        public double callNum { get; set; }

        /// <summary>
        /// 送餐等待时长
        /// </summary>
        public long orderWaitTime { get; set; }

        /// <summary>
        /// 呼叫等待时长
        /// </summary>
        public long callWaitTime { get; set; }

        /// <summary>
        /// 呼叫是否有实效
        /// </summary>
        public int iscallworn { get; set; }

    }
}

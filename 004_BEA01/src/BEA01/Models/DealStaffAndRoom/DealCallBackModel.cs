/*
 * Reply shapes for the leave-handling requests: SelfCallBackModel carries a plain string result,
 * while GetUpdateDataModel wraps an UpdateDataResult holding technicians, rooms and card UIDs.
 */
using System.Collections.Generic;

namespace BEA01.Models.DealStaffAndRoom
{
    /// <summary>
    /// 离场处理一次操作的应答: code "0000" 成功, result 为结果
    /// </summary>
    public class SelfCallBackModel
    {
        public string code { get; set; }
        public string msg { get; set; }
        /// <summary>
        /// The result comes as raw text, and the caller interprets it after checking code.
        /// </summary>
        public string result { get; set; }
    }

    /// <summary>
    /// 离场处理刷新的应答
    /// </summary>
    public class GetUpdateDataModel
    {
        public string code { get; set; }
        public string msg { get; set; }
        public UpdateDataResult result { get; set; }
    }

    /// <summary>
    /// 在钟的技师、房间, 消费过的卡 UID, 转退房中无订单的卡
    /// </summary>
    public class UpdateDataResult
    {
        /// <summary>
        /// Every list starts empty rather than null, so code reading a fresh instance can iterate
        /// it without a null check.
        /// </summary>
        public List<DealJSStaffModel> dealJSStaffs { get; set; } = new List<DealJSStaffModel>();
        public List<DealRoomModel> dealRooms { get; set; } = new List<DealRoomModel>();
        public List<string> cardsUid { get; set; } = new List<string>();
        public List<string> leaveRoomList { get; set; } = new List<string>();
    }
}

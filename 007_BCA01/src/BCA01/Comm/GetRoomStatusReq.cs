/*
 * Request body for a room-status query by room number or card number.
 */
namespace BCA01.Comm
{
    /// <summary>
    /// 查询房间状态的请求
    /// </summary>
    public class GetRoomStatusReq
    {
        public string roomno { get; set; }

        public string cardNo { get; set; }
    }
}

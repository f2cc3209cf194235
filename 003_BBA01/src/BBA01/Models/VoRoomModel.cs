namespace BBA01.Models
{
    /// <summary>
    /// 暖通房间详情模型
    /// </summary>
    public class VoRoomModel
    {
        /// <summary>
        /// 房间号
        /// </summary>
        public string roomCode { get; set; }
        /// <summary>
        /// 房间ID
        /// </summary>
        public string roomId { get; set; }
    }
}

using Newtonsoft.Json;
namespace BBA01.Models
{
    /// <summary>
    /// 房间呼叫详情模型
    /// </summary>
    public class RoomCallingInfoModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 内容ID
        /// </summary>
        public string contId { get; set; }
        /// <summary>
        /// 呼叫内容
        /// </summary>
        public string cont { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public double num { get; set; }
        /// <summary>
        /// 发送时间
        /// </summary>
        public string sendTime { get; set; }
        /// <summary>
        /// roomId
        /// </summary>
        public string roomId { get; set; }

        /// <summary>
        /// ID and CallingId are aliases over id and contId; JsonIgnore keeps each value serialized
        /// once, under its lowercase name only.
        /// </summary>
        [JsonIgnore]
        public string ID { get => id; set => id = value; }
        [JsonIgnore]
        public string CallingId { get => contId; set => contId = value; }
        /// <summary>
        /// 界面显示的呼叫说明 (默认为呼叫内容 cont, 改写后 cont 仍为原文)
        /// </summary>
        [JsonIgnore]
        public string CallStatusDesc { get => callStatusDesc ?? cont; set => callStatusDesc = value; }
        /// <summary>
        /// Null until set. While null, CallStatusDesc falls back to cont, so assigning null brings
        /// back the original text.
        /// </summary>
        private string callStatusDesc;
        public string RoomNo { get; set; }
        public string CallingStatus { get; set; }
        public int IntStatus { get; set; }
        public string CallResponseTime { get; set; }
        public string BusinessCategory { get; set; }
    }
}

/*
 * Room record whose lowercase properties map to JSON. Every property marked JsonIgnore is an alias
 * over one of them, so it stays out of serialization and setting it changes the backing field.
 */
using Newtonsoft.Json;

namespace BCA01.Models
{
    public class RoomInfoModel
    {
        public string code
        {
            get; set;
        }
        public string id
        {
            get; set;
        }
        public string status
        {
            get; set;
        }
        /// <summary>
        /// Integer open type sent and received as is; no meaning is defined here.
        /// </summary>
        public int openType
        {
            get; set;
        }
        public System.Collections.Generic.List<RoomCardModel> cardlist
        {
            get; set;
        }

        /// <summary>
        /// 房号
        /// </summary>
        [JsonIgnore]
        public string roomNo { get => this.code; set => this.code = value; }

        /// <summary>
        /// Second alias for code, so roomNo, RoomNo and code all read and write one value;
        /// assigning RoomNo = "301" makes code "301".
        /// </summary>
        [JsonIgnore]
        public string RoomNo { get => this.code; set => this.code = value; }

        /// <summary>
        /// 房间状态: I 已入住, BD 在客预抵, DD 限时预抵
        /// </summary>
        [JsonIgnore]
        public string roomStatus { get => this.status; set => this.status = value; }

        /// <summary>
        /// 房间的工作卡
        /// </summary>
        [JsonIgnore]
        public System.Collections.Generic.List<RoomCardModel> cardInfo { get => this.cardlist; set => this.cardlist = value; }
    }
}

/*
 * Holds one room number and card number as strings, mapped to the JSON names "RoomNo" and
 * "CardNo"; RoomAddCard carries a list of these.
 */
using Newtonsoft.Json;

namespace BBA01.Dto
{
    /// <summary>
    /// ルーム情報
    /// </summary>
    public class RoomCard
    {
        /// <summary>
        /// Both fields stay null when the JSON omits their key, and no format check is made here.
        /// </summary>
        private string _RoomNo;
        private string _CardNo;

        /// <summary>
        /// ルームナンバー
        /// </summary>
        [JsonProperty(PropertyName = "RoomNo")]
        public string roomNo
        {
            set { this._RoomNo = value; }
            get { return this._RoomNo; }
        }

        /// <summary>
        /// カードナンバー
        /// </summary>
        [JsonProperty(PropertyName = "CardNo")]
        public string cardNo
        {
            set { this._CardNo = value; }
            get { return this._CardNo; }
        }
    }
}

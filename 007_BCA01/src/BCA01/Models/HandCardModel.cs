/*
 * Card record whose lowercase property names serve as the JSON keys when serialized with
 * Newtonsoft.Json. The card-reading state below is marked JsonIgnore, so it is neither written to
 * nor read from JSON.
 */
using Newtonsoft.Json;

namespace BCA01.Models
{
    public class HandCardModel
    {
        #region Properties

        private string _id = null;
        public string id { get => this._id; set => this._id = value; }

        private string _type = null;
        public string type { get => this._type; set => this._type = value; }

        private string _cardno = null;
        public string cardno { get => this._cardno; set => this._cardno = value; }

        private string _status = null;
        public string status { get => this._status; set => this._status = value; }

        private string _room_Id = null;
        /// <summary>
        /// Serialized under the key room_id; the backing field is spelled differently but holds the
        /// same value.
        /// </summary>
        public string room_id { get => this._room_Id; set => this._room_Id = value; }

        #endregion

        #region 认卡状态

        /// <summary>
        /// 刷到的手牌卡号
        /// </summary>
        [JsonIgnore]
        public string HtmlContent { get; set; }

        /// <summary>
        /// 读卡是否开启
        /// </summary>
        [JsonIgnore]
        public bool IsOpen { get; set; }

        /// <summary>
        /// Error text from card reading; excluded from JSON like the other reading-state
        /// properties.
        /// </summary>
        [JsonIgnore]
        public string ErrMsg { get; set; }

        /// <summary>
        /// 卡的内码
        /// </summary>
        [JsonIgnore]
        public string CardUid { get; set; }

        #endregion
    }
}

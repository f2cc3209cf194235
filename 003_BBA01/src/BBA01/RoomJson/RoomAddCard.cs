/*
 * Carries the JSON for adding room information: a flag under "Flg" and a list of room/card pairs
 * under "RoomCard", with Newtonsoft.Json mapping those names to the lower-case properties.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BBA01.Dto
{
    /// <summary>
    /// ルーム情報追加で使用するJSON
    /// </summary>
    public class RoomAddCard
    {
        /// <summary>
        /// Starts true, so deserializing JSON without a "Flg" key leaves it true.
        /// </summary>
        private bool _flg = true;
        private List<RoomCard> _roomcard;

        /// <summary>
        /// 処理中フラグ
        /// </summary>
        [JsonProperty(PropertyName = "Flg")]
        public bool flg
        {
            set { this._flg = value; }
            get { return this._flg; }
        }

        /// <summary>
        /// ルーム情報(複数可)
        /// </summary>
        [JsonProperty(PropertyName = "RoomCard")]
        public List<RoomCard> roomcard
        {
            set { this._roomcard = value; }
            get { return this._roomcard; }
        }
    }
}

/*
 * Wraps a list of RoomTypeModel entries under the JSON name "RoomTypeList", giving an object with
 * one array property; the list stays null until assigned.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BBA01.Dto
{
    public class RoomTypeList
    {
        private List<BBA01.Models.RoomTypeModel> _RoomTypeList;

        /// <summary>
        /// ルームタイプリスト
        /// </summary>
        [JsonProperty(PropertyName = "RoomTypeList")]
        public List<BBA01.Models.RoomTypeModel> roomTypeList
        {
            set { this._RoomTypeList = value; }
            get { return this._RoomTypeList; }
        }
    }
}

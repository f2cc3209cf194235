/*
 * Wraps a list of RoomFloorModel entries under the JSON name "FloorList", so the floors serialize
 * as one object holding an array.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BBA01.Dto
{
    /// <summary>
    /// ルームフロア一覧
    /// </summary>
    public class RoomFloorList
    {
        /// <summary>
        /// Null until assigned; the setter stores the given list itself.
        /// </summary>
        private List<BBA01.Models.RoomFloorModel> _FloorList;

        /// <summary>
        /// ルームフロアリスト
        /// </summary>
        [JsonProperty(PropertyName = "FloorList")]
        public List<BBA01.Models.RoomFloorModel> floorList
        {
            set { this._FloorList = value; }
            get { return this._FloorList; }
        }
    }
}

/*
 * Adds constructors that build a filter view model from plain names by creating the model and
 * passing it to the existing constructors.
 */
using BBA01.Models;

namespace BBA01.ViewModels
{
    public partial class RoomFloorViewModel
    {
        /// <summary>
        /// 按楼层名
        /// </summary>
        public RoomFloorViewModel(string floorName) : this(new RoomFloorModel { name = floorName })
        {
        }
    }

    public partial class RoomFeatureViewModel
    {
        /// <summary>
        /// 按特征名
        /// </summary>
        public RoomFeatureViewModel(string cont) : this(null, new KfFeatureModel { cont = cont })
        {
        }
    }

    public partial class RoomTypeViewModel
    {
        /// <summary>
        /// 房型: 编号, 名称, 房号, 间数, 床型
        /// </summary>
        public RoomTypeViewModel(string code, string name, string roomNos, string count, string type = null) : this(new RoomTypeModel { id = code, name = name, roomAllSum = count })
        {
            // The room numbers and bed type are stored on the view model, not on the RoomTypeModel
            // passed on.
            this.RoomNos = roomNos;
            this.BedType = type;
        }

        public string RoomNos { get; set; }
        public string BedType { get; set; }
    }
}

/*
 * Exposes a room's code and its overtimes value, converted to a string, from a RoomOverTimeModel
 * that must be assigned before either getter is read.
 */
using BBA01.Models;
using BN_Base.ViewModels;

namespace BBA01.ViewModels
{
    public partial class RoomOverTimeViewModel : BaseViewModel
    {
        /// <summary>
        /// 客房卡详情
        /// </summary>
        public RoomOverTimeModel model { get; set; }

        public string RoomNo { get { return this.model.code; } }

        public string RoomOverTime { get { return this.model.overtimes.ToString(); } }

        /// <summary>
        /// 构造函数
        /// </summary>

        public RoomOverTimeViewModel() { }
    }
}

using System.Collections.Generic;

namespace BN_Base.Model.LockerAndDoorModel
{
    /// <summary>
    /// 柜门状态列表
    /// </summary>
    public class LockerListModel
    {
        public List<LockerModel> Items { get; set; }
    }
}

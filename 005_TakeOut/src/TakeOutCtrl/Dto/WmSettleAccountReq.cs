/*
 * OpenAccount fills this from the selected area, which may be null, and from every ordered line.
 */
using System.Collections.Generic;
using TakeOutCtrl.Models;

namespace TakeOutCtrl.Dto
{
    /// <summary>
    /// 结账请求: 工作区与点单明细
    /// </summary>
    public class WmSettleAccountReq
    {
        public string areaId { get; set; }

        public List<WmItemModel> orderInfos { get; set; }
    }
}

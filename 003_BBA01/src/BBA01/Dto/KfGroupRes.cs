using BBA01.Models;
using System;
using System.Collections.Generic;

namespace BBA01.Dto
{
    /// <summary>
    /// Group room result from bba01/kfgetunionrooms. The totals arrive from the server alongside
    /// roomList and are not computed here.
    /// </summary>
    public class KfGroupRes
    {

        /// <summary>
        /// 合計:总房费（所有房）
        /// </summary>
        public Double allRoomFee { get; set; }

        /// <summary>
        /// 房数量
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// 合计保证金
        /// </summary>
        public Double allDepositFee { get; set; }

        /// <summary>
        /// 团体房信息
        /// </summary>
        public List<KfGroupModel> roomList { get; set; }
    }
}

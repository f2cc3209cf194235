/*
 * Bundles parking ticket print entries with a separate print total, which nothing here derives
 * from the list's count.
 */
#region using

using System.Collections.Generic;
using System.Windows;
using BN_Base.Dto;
using Utility.Tool;

#endregion

namespace BEA01.Dto
{
    public class ParkingTicketRes
    {
        /// <summary>
        /// 打印数据
        /// </summary>
        public List<ParkingTicketPrint> printModes { get; set; }

        /// <summary>
        /// 打印总数
        /// </summary>
        public int orderTotalPrintNum { get; set; }

    }
}

/*
 * Holds the list of overdue deposit records that the overdue-deposit query returns, as one
 * response.
 */
using BBA01.ViewModels.KfMode;
using System.Collections.Generic;

namespace BBA01.Dto
{
    public class KfOverDepostRes
    {
        /// <summary>
        /// 訂金超時列表
        /// </summary>
        public List<ViewModels.KfMode.KfOverDepositModel> depositList
        {
            get;
            set;
        }
    }
}

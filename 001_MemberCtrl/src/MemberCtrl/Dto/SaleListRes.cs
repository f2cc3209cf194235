/*
 * Wraps the sale list returned by GetCardSaleList; the extension methods, not this class, turn a
 * null list into an empty one.
 */
using System.Collections.Generic;
using MemberCtrl.Models;

namespace MemberCtrl.Dto
{
    /// <summary>
    /// 会员卡销售退款列表 (mc/getcardsalelist)
    /// </summary>
    public class SaleListRes
    {
        private List<SaleListModel> _saleList;
        public List<SaleListModel> saleList
        {
            get { return _saleList; }
            set { _saleList = value; }
        }
    }
}

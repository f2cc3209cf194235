using System.Linq;

namespace DRAROTRA.Models
{
    /// <summary>
    /// 账单查询的写法
    /// </summary>
    public partial class HandCardDetailModel
    {
        /// <summary>
        /// 绑定在卡上的手环 (cardnos, 逗号分隔); 无绑定为 null
        /// </summary>
        public string[] ParentNo
        {
            // A null or empty cardnos gives null, not an empty array. Split keeps empty entries,
            // so "A,,B" gives three items and the middle one is empty.
            get { return string.IsNullOrEmpty(cardnos) ? null : cardnos.Split(','); }
        }

        /// <summary>
        /// 小孩手环: 开牌只记小孩人数, 不另发手环
        /// </summary>
        public string[] ChildNo
        {
            get { return null; }
        }

        /// <summary>
        /// 手环押金 (depositList 的合计); 无押金明细为 null
        /// </summary>
        public double? HandPrice
        {
            // Negative payAmount entries (refunds) lower the total. An empty list sums to 0, and
            // only a null list gives null.
            get { return depositList == null ? (double?)null : depositList.Sum(d => d.payAmount); }
        }
    }
}

/*
 * Plain data shapes for reprinting, refunding and returning member cards, for listing refunds and
 * for choosing staff. GetConsumeInfo fills GetConsumeInfoResponse from one GetSellRechgDetail
 * call. It copies the record id, the card number found in the detail JSON and the raw detail, and
 * puts the same three values into a DacardMemberModel as Info. GetMemberDealList builds
 * RefundListModel rows from sale-list rows.
 */
namespace MemberCtrl.Dto.Reprint
{
    /// <summary>
    /// 一笔售卡/充值记录的详情 (mc/getsellrechgdetail 的 orderdetail)
    /// </summary>
    public class GetConsumeInfoResponse
    {
        /// <summary>
        /// Echoes the id the caller asked for; it is not read from the detail.
        /// </summary>
        public string RecordId { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string CardNo { get; set; }

        /// <summary>
        /// 详情 (JSON)
        /// </summary>
        public string Detail { get; set; }

        /// <summary>
        /// 退款/退卡用的信息
        /// </summary>
        public object Info { get; set; }
    }

    /// <summary>
    /// 重打的小票内容
    /// </summary>
    public class ReprintModel
    {
        public string CardNo { get; set; }

        public string Detail { get; set; }
    }

    /// <summary>
    /// 退款单
    /// </summary>
    public class RefundMemberMoneyModel
    {
        public string RecordId { get; set; }

        public string CardNo { get; set; }

        public string Detail { get; set; }
    }

    /// <summary>
    /// 退卡单
    /// </summary>
    public class DacardMemberModel : RefundMemberMoneyModel
    {
    }

    /// <summary>
    /// 退款记录
    /// </summary>
    public class RefundListModel
    {
        public int RecordId { get; set; }
        public string MemberNo { get; set; }
        public string RecordNo { get; set; }
        public string MemberName { get; set; }
        public string MemberPhone { get; set; }
        public string RecordTime { get; set; }
        /// <summary>
        /// Filled from the sale row's CardAmt.
        /// </summary>
        public double RefundMoney { get; set; }
        public string OperId { get; set; }
        public string OperName { get; set; }
        public string StaffId { get; set; }
        public string StaffName { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// 选择操作员/营业员的条件: Tag 1 营业员, 2 操作员
    /// </summary>
    public class MemberSelectStaffAndOperModel
    {
        public int Tag { get; set; }

        public bool ShowBulkCopy { get; set; }

        public bool ShowOfflineCheckBox { get; set; }
    }
}

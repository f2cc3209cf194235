/*
 * Maps the names used by the transfer screen onto the incoming-card row's own properties, so both
 * names read and write the same values. IsZero treats an unparsable or zero gift amount as "no
 * gift". The remaining properties are plain text fields for display.
 */
namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 转入卡一行: 转账 (MemberTransferViewModel) 用的写法
    /// </summary>
    public partial class TransferDetailViewModel
    {
        /// <summary>
        /// 转入卡 (读到的卡)
        /// </summary>
        public string shiftMemberCardID { get => MemberCardUid; set => MemberCardUid = value; }

        /// <summary>
        /// Another name for MemberNo. Setting either one changes both.
        /// </summary>
        public string shiftMemberCardNo { get => MemberNo; set => MemberNo = value; }

        /// <summary>
        /// 转入金额
        /// </summary>
        public string Amount { get => StrRealAmt; set => StrRealAmt = value; }

        /// <summary>
        /// 不转赠送金额
        /// </summary>
        public bool IsZero => !double.TryParse(StrGiveAmt, out double give) || give == 0;

        /// <summary>
        /// The text fields below are plain storage with no change notification of their own.
        /// </summary>
        public string CardTypeDetail { get; set; }

        public string CardBal { get; set; }

        public string Discount { get; set; }

        public string TransferMoney { get; set; }

        public string TransferGiveText { get; set; }

        public string TransferGiveMoney { get; set; }

        public string RemainingAmount { get; set; }

        /// <summary>
        /// Only stores the text. No amount is calculated here.
        /// </summary>
        public void TransferGive(string text)
        {
            TransferGiveText = text;
        }
    }
}

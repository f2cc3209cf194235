/*
 * Holds one deposit payment record and derives display values from it. The read-only aliases
 * Cardno, cardNo, Roomno, Zfje, ZffsMc and DepositAmt only return hardCardNo, roomNo, payAmount or
 * pmName, so they follow those fields. depositType falls back to a guess from pmName until a value
 * is set explicitly.
 */
namespace BEA01.Models.DepositPay
{
    public class DepositModel
    {
        public string id { set; get; }
        public string hardCardId { set; get; }
        public string hardCardNo { set; get; }
        public string roomId { set; get; }
        public string roomUid { get; set; }
        public string roomNo { set; get; }
        public string pmName { set; get; }
        public double payAmount { set; get; }
        public string remark { set; get; }
        public string payTime { set; get; }

        public string Cardno => this.hardCardNo;
        public string cardNo => this.hardCardNo;
        public string Roomno => this.roomNo;
        public double Zfje => this.payAmount;
        public string ZffsMc => this.pmName;
        public double DepositAmt => this.payAmount;

        // 结账界面的显示
        public bool DepositCashFlag { get; set; }
        public bool DepositCardFlag { get; set; }
        public bool DepositCashHeaderFlag { get; set; }
        public bool DepositCardHeaderFlag { get; set; }
        public bool DepositFlag { get; set; }
        public string PaymentTypeCode { get; set; }

        // 押金退款 (DepositItemViewModel): 券的状态, 押金的类型 (默认按支付方式名: 含"卡"为储值卡, 含"券"为电子券), 单号与流水号
        public string ticketStatus { get; set; } = string.Empty;
        public DepositType depositType
        {
            // An explicit value wins. Otherwise "卡" is checked before "券", so a name containing
            // both gives Account, and a null or unmatched name gives Cash.
            get => this.depositTypeValue ?? (this.pmName != null && this.pmName.Contains("卡") ? DepositType.Account : this.pmName != null && this.pmName.Contains("券") ? DepositType.ECoupon : DepositType.Cash);
            set => this.depositTypeValue = value;
        }
        private DepositType? depositTypeValue;
        public string billCode { get; set; }
        public string transferCode { get; set; }
    }
}

using DRAROTRA.Dto;

namespace DRAROTRA.Models
{
    /// <summary>
    /// 持卡人与账单 (GetCardConsumeInfo), 卡上的押金
    /// </summary>
    public class WorkUserCardModel : QueryCardBill
    {
        /// <summary>
        /// 卡号
        /// </summary>
        public string TouristMpsk => cardinfo?.cardno;

        /// <summary>
        /// 持卡人类型 (CommonEnums.TpTypeEnum): 卡上无姓名为 Ext
        /// </summary>
        public int? TpType => (int)(string.IsNullOrEmpty(cardinfo?.name) ? CommonEnums.TpTypeEnum.Ext : CommonEnums.TpTypeEnum.Neg);

        /// <summary>
        /// 持卡人姓名
        /// </summary>
        public string CusName => cardinfo?.name;

        /// <summary>
        /// 证件号码: 卡上不记证件
        /// </summary>
        public string PapersCode => "--";

        /// <summary>
        /// 押金合计
        /// </summary>
        public double DepositAmt { get; set; }
    }
}

/*
 * Plain data holder for a card type's settings: no-card sale flag, type, recharge amount received,
 * discount and validity type.
 */
namespace MemberCtrl.Models
{
    public class MemberTypeInfoModel
    {
        public int isSellNoCard { get; set; }
        public int type { get; set; }
        public double payAmount { get; set; }   //充值实收
        public double discount { get; set; }   //折扣
        public int EnableDateType { get; set; }   //有效期类型
    }
}

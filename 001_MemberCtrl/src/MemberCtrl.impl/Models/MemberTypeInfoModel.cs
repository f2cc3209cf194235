namespace MemberCtrl.Models
{
    public class MemberTypeInfoModel
    {
        public int isSellNoCard { get; set; }
        public int type { get; set; }
        public double payAmount { get; set; }   //充值实收
    }
}

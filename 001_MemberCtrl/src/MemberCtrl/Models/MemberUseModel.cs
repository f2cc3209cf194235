namespace MemberCtrl.Models
{
    /// <summary>
    /// Every amount field is a string, so totals or comparisons need parsing first. Each amount
    /// appears three times, as before, current and after the transaction.
    /// </summary>
    public class MemberUseModel
    {
        public string orderId { get; set; } //订单ID
        public string recordNo { get; set; }    //流水单号
        public string cardNo { get; set; }  //卡号
        public string memberName { get; set; }  //会员名
        public string phone { get; set; }   //手机号
        public string payTime { get; set; }  //交易时间
        public string cardTypeName { get; set; }  //卡种
        //前余额
        public string beforeDecuctAmount { set; get; }  //前可扣余额(本金）
        public string beforeRealAmt { set; get; }  //前实际余额（本金）
        public string beforeGiveAmt { set; get; }  //前赠金
        //交易余额
        public string currentAmount { set; get; }  //交易金额（本金）
        public string currentRealAmt { set; get; }  //实付（本金）
        public string currentGiveAmt { set; get; }  //赠送（本金）
        //后余额
        public string afterDecuctAmount { set; get; }  //后可扣余额(本金）
        public string afterRealAmt { set; get; }  //后实际余额（本金）
        public string afterGiveAmt { set; get; }  //后赠金
        public string recordStoreName { get; set; } //营业点/门店       
        /// <summary>
        /// Remark is the only PascalCase JSON key in this type.
        /// </summary>
        public string Remark { get; set; } //备注 (矫正前／矫正中／矫正后)
    }
}

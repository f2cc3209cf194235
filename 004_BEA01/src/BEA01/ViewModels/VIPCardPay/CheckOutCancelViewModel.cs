namespace BEA01.ViewModels.VIPCardPay
{
    /// <summary>
    /// 会员密码验证通过后的结果 (结账时取用)
    /// </summary>
    public class CheckOutCancelViewModel
    {
        public static CheckOutCancelViewModel Instance { get; } = new CheckOutCancelViewModel();

        /// <summary>
        /// 验证通过的会员卡
        /// </summary>
        public Iservices.VIPPasswordData BillRes { get; set; }
    }
}

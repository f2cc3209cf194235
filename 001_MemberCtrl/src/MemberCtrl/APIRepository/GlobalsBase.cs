namespace MemberCtrl.APIRepository
{
    /// <summary>
    /// 会员界面的全局状态
    /// </summary>
    public static class GlobalsBase
    {
        /// <summary>
        /// 会员卡号输入框的状态: 0 待填写会员卡号
        /// </summary>
        public static int hand_mumber_focus_status { get; set; } = -1;
    }
}

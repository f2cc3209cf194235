namespace T_BuffetCtrl.Services
{
    /// <summary>
    /// 自助餐后台的登录状态
    /// </summary>
    public static class StaffCardInfo
    {
        /// <summary>
        /// 已登录后台 (AdminLoginView 打开期间) 时为该界面, 此时刷卡只选中就餐卡, 不登记用餐
        /// </summary>
        public static object CurrentStaff { get; set; }
    }
}

namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 业绩员工卡的图标
    /// </summary>
    public static class IConst
    {
        /// <summary>
        /// 添加员工
        /// </summary>
        public const string AddIcon = "AccountPlus";

        /// <summary>
        /// 补员
        /// </summary>
        public const string Purple = "AccountMultiplePlus";
    }

    /// <summary>
    /// 功能权限代码
    /// </summary>
    public static class PermissionConst
    {
        /// <summary>
        /// 产品管理-晋升
        /// </summary>
        public const string ProductPromote = "M3013";
    }
}

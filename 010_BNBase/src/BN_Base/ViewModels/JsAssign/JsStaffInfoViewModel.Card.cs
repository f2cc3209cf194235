namespace BN_Base.ViewModels.JsAssign
{
    public partial class JsStaffInfoViewModel
    {
        /// <summary>
        /// 工作人员姓名
        /// </summary>
        public string StaffName { get; set; }

        /// <summary>
        /// 常用
        /// </summary>
        public bool CommonUse { get; set; }

        /// <summary>
        /// 工作人员的卡号
        /// </summary>
        public string cardNo { get; set; }
    }
}

namespace BN_Base.ViewModels.JsAppoint
{
    public partial class AppointViewModel
    {
        /// <summary>
        /// 预约时间
        /// </summary>
        public string Begintime => this.model?.orderTime ?? string.Empty;
    }
}

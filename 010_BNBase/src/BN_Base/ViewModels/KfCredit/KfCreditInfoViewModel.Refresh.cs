/*
 * Reloads the credit list through the parent view model vm.
 */
namespace BN_Base.ViewModels.KfCredit
{
    public partial class KfCreditInfoViewModel
    {
        /// <summary>
        /// 重新取挂账列表
        /// </summary>
        private void RefreshPageInfo()
        {
            this.vm.GetCreditList();
        }
    }
}

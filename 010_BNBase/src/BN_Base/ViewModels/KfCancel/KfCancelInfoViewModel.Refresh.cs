/*
 * Reloads the cancelled-order list through the parent view model vm.
 */
namespace BN_Base.ViewModels.KfCancel
{
    public partial class KfCancelInfoViewModel
    {
        /// <summary>
        /// 重新取撤单列表
        /// </summary>
        private void RefreshPageInfo()
        {
            this.vm.GetKfCancelList();
        }
    }
}

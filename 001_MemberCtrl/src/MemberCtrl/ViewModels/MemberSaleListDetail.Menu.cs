/*
 * The context-menu actions on one sale record. Each action passes this row's RecordNo to the
 * owning viewModel, which does the work.
 */
namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 右键菜单的操作
    /// </summary>
    public partial class MemberSaleListDetail
    {
        /// <summary>
        /// 退款
        /// </summary>
        public void FuncModify()
        {
            // The same RecordNo is passed as both arguments of the refund call.
            viewModel.RefundMemberMoney(model.RecordNo, model.RecordNo);
        }

        /// <summary>
        /// 重打
        /// </summary>
        public void FuncPrintput()
        {
            viewModel.GetSellReprint(model.RecordNo);
        }

        /// <summary>
        /// 退卡
        /// </summary>
        public void SaveFuncStop()
        {
            viewModel.BackMemberCard(model.RecordNo);
        }
    }
}

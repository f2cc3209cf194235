/*
 * Extends the checkout tab view with its menu, settings and voucher state, where DataChanged marks
 * a tab that has payments added. Refresh switches the view model and both toggle buttons between
 * card and room lookup based on MenuCode. ReturnCommand clears the tab's UI data only when
 * IsExecute is set, and OnCompleted always returns the state to Init.
 */
namespace BEA01.Views
{
    /// <summary>
    /// 结账单的状态: 初始, 已有改动 (加了支付)
    /// </summary>
    public enum VoucherState
    {
        Init,
        DataChanged
    }

    /// <summary>
    /// 作为结账主界面的页签: 页签的菜单与单的状态
    /// </summary>
    public partial class BillOperatorView
    {
        /// <summary>
        /// 程序设定
        /// </summary>
        public object ConfigHelper { get; set; }

        /// <summary>
        /// 页签的菜单 (GlobalMenu.CardMenu 手牌结账, RoomMenu 房间结账)
        /// </summary>
        public string MenuCode { get; set; }

        public object MenuEventArgs { get; set; }

        public VoucherState VoucherState { get; set; }

        /// <summary>
        /// 按页签的菜单选手牌或房号查询
        /// </summary>
        public void Refresh()
        {
            if (this.viewModel != null)
            {
                // Only RoomMenu selects room lookup. Any other code, including null, selects hand
                // cards.
                this.viewModel.IsCardOrRoom = this.MenuCode != Utils.GlobalMenu.RoomMenu;
                this.btnClickForCard.IsChecked = this.viewModel.IsCardOrRoom;
                this.btnSetGroupRoom.IsChecked = !this.viewModel.IsCardOrRoom;
            }
        }

        /// <summary>
        /// 没有要保存的支付
        /// </summary>
        public bool OnVoucherSaveIsNull()
        {
            // True when there is no view model, no payment list or an empty one.
            return this.viewModel == null || this.viewModel.SourcePay == null || this.viewModel.SourcePay.Count == 0;
        }
    }

    /// <summary>
    /// 离开页签: 清空该结账界面
    /// </summary>
    public class ReturnCommand
    {
        private readonly BillOperatorView view;

        public ReturnCommand(BillOperatorView view)
        {
            this.view = view;
        }

        public bool IsExecute { get; set; }

        public void Execute(object parameter)
        {
            // With IsExecute false nothing is cleared.
            if (this.IsExecute)
            {
                this.view.viewModel?.CleanUIData();
            }
        }

        public void OnCompleted(object parameter)
        {
            // Resets the state whether or not Execute cleared anything.
            this.view.VoucherState = VoucherState.Init;
        }
    }
}

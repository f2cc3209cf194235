/*
 * Backs one right-click menu entry in the bill item detail view. Each instance holds a label, an
 * icon, a numeric function code and a command bound to the menu button. When the command fires,
 * funcType picks the action to run against the ItemDetailViewModel given to the constructor. Most
 * actions set that view model's HierarchicalSwitch level or call its reset and switch methods.
 * funcType is read only at click time, so it must be set before the command runs.
 */
using BEA01.Models.BillOperatorModel;
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Base.Views;
using BEA01.Common;
using System;
using System.Windows.Controls;

namespace BEA01.ViewModels.BillOperator
{
    public partial class MouseRightClickViewModel : BN_Base.ViewModels.BaseViewModel
    {
        String _FuncName;       //功能名称
        public string FuncName
        {
            get { return _FuncName; }
            set { _FuncName = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Function code read by OnIncomingIndivitual. Any value other than 0 to 8, 500 or 2000
        /// makes a click do nothing.
        /// </summary>
        int _funcType;
        public int funcType
        {
            get { return _funcType; }
            set { _funcType = value; OnPropertyChanged(); }

        }

        String _FuncIcon;       //显示图标
        public string FuncIcon
        {
            get { return _FuncIcon; }
            set { _FuncIcon = value; OnPropertyChanged(); }
        }

        BN_Base.Commands.DelegateCommand _onClickRightMouseMenuCommand;
        public BN_Base.Commands.DelegateCommand OnClickRightMouseMenuCommand
        {
            get { return _onClickRightMouseMenuCommand; }
            set { _onClickRightMouseMenuCommand = value; OnPropertyChanged(); }
        }

        ItemDetailViewModel _viewModel;
         ItemDetailViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; OnPropertyChanged(); }
        }

        public MouseRightClickViewModel(ItemDetailViewModel viewModel) {
            this.viewModel = viewModel;

            // The command passes its parameter straight to the dispatcher, so code 5 relies on
            // that parameter being the clicked Button.
            this.OnClickRightMouseMenuCommand = new DelegateCommand(new Action<object>(this.OnIncomingIndivitual));

        }

        private async void OnIncomingIndivitual(object d) {
            
            // Codes 0, 1 and 2 move the detail view to levels 3, 4 and 5. Code 1 also resets the
            // card type after changing the level.
            switch (this.funcType) {
                case 0:
                    //进入销账模式
                    viewModel.HierarchicalSwitch = 3;
                    break;
                case 1:
                    //进入未发卡模式
                    viewModel.HierarchicalSwitch = 4;
                    viewModel.ResetCardType();
                    break;
                case 2:
                    //购卡圈存
                    viewModel.HierarchicalSwitch = 5;
                    break;
                case 3:
                    //强制注销
                    var viewContext = this.viewModel.parentViewModel._billOperator.DataContext as BillOperatorViewModel;
                    viewContext.forceCanceloperator();
                    break;
                case 4:  //发券
                    BN_Base.Views.StaffSearchView dialog = new BN_Base.Views.StaffSearchView();
                    break;
                case 5:
                    // The parameter is cast to Button, so code 5 invoked with any other parameter
                    // throws.
                    viewModel.mouseRightSetOOperator(((System.Windows.Controls.Button)d));
                    break;
                case 6:
                    viewModel.mouseRightSwitchDebosure();
                    break;
                case 7:
                    RunMenuFunction7();
                    break;
                case 8:
                    RunMenuFunction8();
                    break;
                case 500:
                    this.UseParentData();
                    break;
                case 2000:
                    this.SetBillNotArchived();
                    break;
            }
        }





        #region 优惠设置
        /// <summary>
        /// 设置转储及核销状态
        /// </summary>
        private void SwitchDebosure()
        {
            // Requests the opposite of debosureType and stores the flipped value only if that call
            // returns true. For example, 1 requests 0 and then stores 0, while a failed switch
            // leaves both the state and the display unchanged.
            if (this.viewModel.switchDebosure(viewModel.debosureType == 1 ? 0 : 1))
            {
                viewModel.debosureType = viewModel.debosureType == 1 ? 0 : 1;
                viewModel.ResetDebosureSwitch();
            }
        }
        #endregion


        private void UseParentData() {
            this.viewModel.isParentData = true;
        }

        #region (设)小票设置
        //设置小票不存档不打印
        private async void SetBillNotArchived()
        {
            // Marks the current bill as cancelled through the repository and reloads the main bill
            // info only when the update reports success.
            if (await PaymentRepository.Instance.SetBillStatusAsync(this.viewModel.billMainModel, Global.CashStatus.Cancel, null))
            {
                viewModel.resetMainBillInfo();
            }

        }
        #endregion
    }
}

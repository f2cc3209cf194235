/*
 * Wraps one payment method as a selectable button on the bill operator screen, exposing its name,
 * icon, colours and a select command. Choosing it does not record the method. Instead it resets
 * the card and recharge panels of the parent BillOperatorViewModel and returns that view to level
 * 0.
 */
using BEA01.Dto;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;

namespace BEA01.ViewModels.BillOperator
{
    public class PaymethodViewModel : BN_Base.ViewModels.BaseViewModel
    {
        BEA01.Models.BillOperatorModel.PayMethodModel _paymethodModel;
       public BEA01.Models.BillOperatorModel.PayMethodModel paymethodModel
        {
            get { return _paymethodModel; }
            set { _paymethodModel = value; OnPropertyChanged(); }
        }

        String _payName;
        public string PayName
        {
            get { return _payName; }
            set { _payName = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 支付方式图标 
        /// </summary>
        public string PayIcon
        {
            // Read directly from the model with no change notification, so later changes to the
            // model's icon do not refresh the binding.
            get { return paymethodModel.Icon; }
        }

        String _backColor;  //背景颜色
        public string BackColor
        {
            get { return _backColor; }
            set { _backColor = value; OnPropertyChanged(); }
        }

        String _foreColor;      //字体颜色
        public string ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; OnPropertyChanged(); }
        }

        private BN_Base.Commands.DelegateCommand _onSelectPayMethodCommand;
        public BN_Base.Commands.DelegateCommand OnSelectPayMethodCommand
        {
            get { return _onSelectPayMethodCommand; }
            set { _onSelectPayMethodCommand = value; OnPropertyChanged(); }
        }

        private BillOperatorViewModel _viewModel;
        public BillOperatorViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; OnPropertyChanged(); }
        }

        public PaymethodViewModel(BillOperatorViewModel viewModel, BEA01.Models.BillOperatorModel.PayMethodModel model)
            : base() {
            this.viewModel = viewModel;
            this.paymethodModel = model;
            // The name is copied once here, so later changes to the model's PayCHName do not reach
            // PayName.
            this.PayName = model.PayCHName;

            this.OnSelectPayMethodCommand = new DelegateCommand(new Action<object>(this.OnSelectPayMethodFunc));
        }

        public void OnSelectPayMethodFunc(object obj) {



            #region 清除操作员至第一个区域
            //清除写卡充值区
            var memberview = viewModel._newCardView.DataContext as NewCardViewModel;
            memberview.ClearCardDataPlace();
            //初始化充值数据区域
            viewModel._recharge.initViewContest();
            //初始化开卡数据区图标
            viewModel._recharge.initCardDataView();
            // Runs after the card data has been cleared, so the operator area reappears empty
            // under the pairing title.
            memberview.OperatorDatArea.Visibility = System.Windows.Visibility.Visible;
            memberview.Title = "配对卡号";
            // Level 0 returns the parent view to its first operator area. The command parameter is
            // not used.
            viewModel.HierarchicalSwitch = 0;
            #endregion

        }
    }
}

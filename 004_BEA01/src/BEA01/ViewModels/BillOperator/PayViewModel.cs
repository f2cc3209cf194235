/*
 * Wraps one PayModel for display, exposing its name, type and amount as read-only properties,
 * keeps a reference to another view model that the view can bind to, and offers a delete command
 * that runs OnDeletePay.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using BEA01.Models.BillOperatorModel;
using System.Windows;

namespace BEA01.ViewModels.BillOperator
{
    public partial class PayViewModel : BaseViewModel
    {
        #region ViewModelメンバフィールド

        PayModel _payModel;
        /// <summary>
        /// Typed as object, so any view model can be passed in; here it is only stored and exposed.
        /// </summary>
        object _viewModel;
        #endregion

        #region Modelプロパティ
        public PayModel payModel
        {
            get { return _payModel; }
            set { SetProperty(ref _payModel, value); }
        }
        /// <summary>
        /// These read through the current payModel on every get, so payModel must be non-null when
        /// they are read.
        /// </summary>
        public string PayName => (payModel as PayModel).PayName;
        public string TypeName => (payModel as PayModel).TypeName;
        public double PayAmount => (payModel as PayModel).PayAmount;
        #endregion

        #region ビューモデルプロパティ
        /// <summary>
        /// View内参照変数
        /// </summary>
        public object viewModel
        {
            get { return _viewModel; }
            set { SetProperty(ref _viewModel, value); }
        }
        #endregion


        #region コマンド変数
        DelegateCommand _OnDeletePayCommand;
        public DelegateCommand OnDeletePayCommand
        {
            get { return _OnDeletePayCommand; }
            set { _OnDeletePayCommand = value; }
        }
        #endregion
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="payModel"></param>
        /// <remarks></remarks>
        public PayViewModel(object viewModel, PayModel payModel)
        {
            this.payModel = payModel;

            this.viewModel = viewModel;

            // The can-execute delegate ignores its argument and returns true, so the delete
            // command is always enabled.
            OnDeletePayCommand = new DelegateCommand(
                OnDeletePay,
                dmy => { return true; });
        }
    }
}

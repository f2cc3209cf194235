/*
 * Backs the dialog where an amount is typed for one payment method. The title names that method's
 * PayType. Confirming saves a deposit payment through a new BAA01Service, closes the dialog and
 * sets its result to 1, which the deposit page takes as the signal to reload its deposit list and
 * total.
 */
using DRAROTRA.IServices;
using DRAROTRA.Models;
using DRAROTRA.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace DRAROTRA.ViewModels.Deposit
{
    /// <summary>
    /// 输入付款金额界面ViewModel
    /// </summary>
    public class InputPayAmountViewModel:BaseViewModel
    {
        #region
        private string inputMoney;
        /// <summary>
        /// Reads paymethodModel, so it relies on the constructor having set a non-null model.
        /// </summary>
        public string Title { get => "请输入"+this.paymethodModel.PayType+"支付金额"; }
        public string InputMoney { get => inputMoney; set => inputMoney = value; }
        /// <summary>
        /// 确认按钮
        /// </summary>
        private DelegateCommand onClickSubmitCommand;
        public DelegateCommand OnClickSubmitCommand { get => onClickSubmitCommand; set => onClickSubmitCommand = value; }
        private PayMethodModel paymethodModelValue;
        public PayMethodModel paymethodModel { get => paymethodModelValue; set => paymethodModelValue = value; }
        private InputPayAmountView viewValue;
        public InputPayAmountView view { get => viewValue; set => viewValue = value; }
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public InputPayAmountViewModel(InputPayAmountView view,PayMethodModel paymethodModel)
        {
            //赋值
            this.view = view;
            this.paymethodModel = paymethodModel;
            // The typed text goes to the save call unconverted, together with the card number held
            // on the view.
            this.OnClickSubmitCommand = new DelegateCommand(e =>
             {
                 //调用接口保存押金付款明细
                 new BAA01Service().CreateDepositPay(view.CardNo, this.InputMoney, this.paymethodModel);
                 //关闭对话框
                 view.Close();
                 view.DialogResult = 1;
             });
        }
   }
}

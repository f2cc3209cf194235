/*
 * Collects a payment amount typed into InputPayAmountView and hands it back through the view's
 * cbInputMoney callback. The constructor stores the view, the pay-method object and the unpaid
 * amount, and binds the submit command. On submit, the text is normalized and checked, then either
 * passed on or reported as an error in the hosting dialog.
 */
using System;
using System.Windows;
using BEA01.Iservices;
using BEA01.Common;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Base.ViewModels;

namespace BEA01.ViewModels.InputPayAmount
{
    public class InputPayAmountViewModel : BaseViewModel
    {
        private string inputMoney;
        private DelegateCommand onClickSubmitCommand;
        private object payMethod;
        private InputPayAmountView inputPayAmountView;
        private double unpaidMoney;

        public string Title { get; }

        public double UnpaidMoney => unpaidMoney;
        public string InputMoney { get => inputMoney; set => inputMoney = value; }
        public DelegateCommand OnClickSubmitCommand { get => onClickSubmitCommand; set => onClickSubmitCommand = value; }
        public object paymethodModel { get => payMethod; set => payMethod = value; }
        public InputPayAmountView view { get => inputPayAmountView; set => inputPayAmountView = value; }

        public InputPayAmountViewModel(InputPayAmountView view, object paymethodModel, double unpaidAmount)
        {
            this.view = view;
            this.paymethodModel = paymethodModel;
            unpaidMoney = unpaidAmount;
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);
        }
        private void OnClickSubmit(object u)
        {
            // The normalized text is written back to InputMoney, so the value later passed to the
            // callback is the normalized form, not the raw typed text.
            InputMoney = InputMoney.EnsureParsersNumber();
            if (string.IsNullOrWhiteSpace(InputMoney))
            {
                // Blank input ends the submission quietly, with no error shown and no callback
                // made.
                return;
            }

            // The final test rejects only zero: an entry such as -5 has an absolute value of 5 and
            // passes it.
            if (InputMoney.IsNullString() || InputMoney.ToDouble() != (double)InputMoney.ToDouble() || Math.Abs(InputMoney.ToDouble()) <= 0)
            {
                ShowErrMsg("无效数值");
                return;
            }
            // The callback receives the amount as a string, and nothing here compares it with
            // UnpaidMoney; if no callback is set, submission does nothing.
            view.cbInputMoney?.Invoke(InputMoney);
        }
        /// <summary>
        /// 提示
        /// </summary>
        /// <param name="msg"></param>
        private void ShowErrMsg(string msg)
        {
            SetBusy(false);
            var topDlg2 = System.Windows.Window.GetWindow(view);
            // The message appears only when the view's window is a MessageBoxDlg; in any other
            // window the error is dropped silently.
            if (topDlg2 is MessageBoxDlg.MessageBoxDlg dlgInTop)
            {
                dlgInTop.ShowErrMsg(msg, autoCloseTimespan: 2000);
            }
        }


        /// <summary>
        /// 处理中
        /// </summary>
        public bool IsBusy { get; private set; }

        private void SetBusy(bool busy)
        {
            IsBusy = busy;
        }
    }
}

/*
 * Checks a cash amount typed by the user against the unpaid amount given at construction and, if
 * it passes, writes it into the payment model and navigates to the page that
 * PaymentMachineLib.Load passes back. The submit command checks for empty, non-numeric,
 * non-positive and over-limit input in that order, and stops at the first failure with a tooltip
 * beside the TxbxPresetPayment element. Navigation is queued on the view's dispatcher, the thread
 * that owns its NavigationService.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using MemberCtrl.Models;
using MemberCtrl.Views;
using System;
using System.Windows;
using System.Windows.Controls;
using BN_Utils;

namespace MemberCtrl.ViewModels.InputPayAmount
{
    /// <summary>
    /// InputPayAmountViewModel 输入金額 vm
    /// </summary>
    public class InputPayAmountViewModel : BaseViewModel
    {
        public String Title
        {
            get
            {
                return "錢包-現金收款";
            }
        }
        /// <summary>
        /// 未付金額
        /// </summary>
        private double unpaidAmount { get; set; }
        /// <summary>
        /// Read-only view of the ceiling set by the constructor; the submit check compares against
        /// the same backing value.
        /// </summary>
        public double UnpaidMoney
        {
            get { return this.unpaidAmount; }
        }

        #region 绑定
        private string inputMoney;
        /// <summary>
        /// 输入金額
        /// </summary>
        public string InputMoney
        {
            get
            {
                return inputMoney;
            }
            set
            {
                // A null from the binding becomes "0", so submitting it fails the
                // greater-than-zero check rather than the empty check.
                if (value == null)
                {
                    this.inputMoney = "0";
                }
                else
                {
                    this.inputMoney = value;
                }
            }
        }

        private DelegateCommand onClickSubmitCommand;
        /// <summary>
        /// 输入完成btn
        /// </summary>
        public DelegateCommand OnClickSubmitCommand
        {
            set
            {
                onClickSubmitCommand = value;
            }
            get
            {
                // Each read of the getter builds a new command, so a value assigned through the
                // setter is replaced on the next get.
                this.onClickSubmitCommand = new DelegateCommand((d) =>
                {
                    try
                    {
                        if (this.InputMoney == null || this.InputMoney == "")
                        {
                            this.ShowErrMsg("請输入金額！");
                            return;
                        }
                        double amount;
                        // Non-numeric text such as "12a" gets the same message as empty input.
                        if (!double.TryParse(this.InputMoney, out amount))
                        {
                            this.ShowErrMsg("請输入金額！");
                            return;
                        }
                        // Example with an unpaid amount of 100: "100" passes both checks, "0"
                        // fails here, and "100.5" fails the over-limit branch below.
                        if (amount <= 0)
                        {
                            this.ShowErrMsg("请输入大於0的金額！");
                            return;
                        }
                        else if (double.Parse(this.InputMoney) > this.unpaidAmount)
                        {
                            this.ShowErrMsg("收款金額超出服務費金額！");
                            return;
                        }
                        // Reached only when every check above has passed.
                        this.checkPageLoad();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Error(this.GetType(), ex.ToString());
                        // The error is logged and then rethrown, so it still reaches whatever
                        // invoked the command.
                        throw;
                    }
                });
                return onClickSubmitCommand;
            }
        }
        /// <summary>
        /// paymethodModel 支付模型
        /// </summary>
        public PayMethodModel paymethodModel { get; set; }
        /// <summary>
        /// view 输入金額view
        /// </summary>
        public InputPayAmountView view { get; set; }
        #endregion

        /// <summary>
        /// InputPayAmountViewModel 输入金額vm
        /// </summary>
        /// <param name="view">view</param>
        public InputPayAmountViewModel(InputPayAmountView view, PayMethodModel paymethodModel, double unpaidAmount)
        {
            this.view = view;
            this.paymethodModel = paymethodModel;
            this.unpaidAmount = unpaidAmount;
        }

        /// <summary>
        /// checkPageLoad 跳转下一页
        /// </summary>
        private void checkPageLoad(object d = null)
        {
            // Parses inputMoney a second time, relying on the submit checks having already parsed
            // the same string.
            this.paymethodModel.payMoney = double.Parse(this.inputMoney);
            // The callback's first argument is the navigation target; its second argument is not
            // used.
            PaymentMachineLib.Load(this.paymethodModel, ((arg0, arg1) =>
            {
                this.view.Dispatcher.BeginInvoke((Action)delegate ()
                {
                    this.view.NavigationService.Navigate(arg0);
                });
            }));
        }

        /// <summary>
        /// ShowErrMsg 显示错误消息
        /// </summary>
        /// <param name="msg">消息</param>
        private void ShowErrMsg(string msg)
        {
            // Replaces any earlier tooltip on the amount box; StaysOpen false lets it close
            // without further code.
            ToolTipService.SetToolTip((FrameworkElement)this.view.FindName("TxbxPresetPayment"), new ToolTip { Content = msg });
            ToolTip tip = (ToolTip)ToolTipService.GetToolTip((FrameworkElement)this.view.FindName("TxbxPresetPayment"));
            tip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
            tip.StaysOpen = false;
            tip.IsOpen = true;
        }
    }
}

/*
 * Takes a payment amount in a modal window: keystrokes are limited to digits and a decimal point,
 * and Enter checks the number against the amount passed in. A valid value is stored in inputAmount
 * before the view model's submit command runs. ShowInputDialog blocks until the window closes and
 * returns the ushort DialogResult.
 */
using System.Windows;
using System.Windows.Input;
using DRAROTRA.Models;
using DRAROTRA.ViewModels.Deposit;

namespace DRAROTRA.Views
{
    /// <summary>
    /// InputPayAmountView.xaml 的交互逻辑
    /// </summary>
    public partial class InputPayAmountView : Window
    {

        /// <summary>
        /// 输入支付金额
        /// </summary>
        public double inputAmount { get; set; } = 0;
        /// <summary>
        /// Upper bound copied from the pay method; when it is 0, no upper limit is checked on
        /// Enter.
        /// </summary>
        private double _payAmount = 0;

        /// <summary>
        /// 手牌卡号
        /// </summary>
        public string CardNo { get; set; }

        /// <summary>
        /// 结果: 1 已支付, 0 未支付
        /// </summary>
        public new ushort DialogResult { get; set; }
        /// <summary>
        /// 输入支付金额
        /// </summary>
        /// <param name="paymethodModel"></param>
        public InputPayAmountView(PayMethodModel paymethodModel)
        {
            InitializeComponent();
            inputText.Focus();
            _payAmount = paymethodModel.payAmount;
            this.DataContext = new InputPayAmountViewModel(this, paymethodModel);
        }

        /// <summary>
        /// 显示输入框, 返回结果
        /// </summary>
        public ushort ShowInputDialog()
        {
            this.ShowDialog();
            // Returns the hiding ushort property, not Window.DialogResult, so the result stays 0
            // unless something sets it before the window closes.
            return this.DialogResult;
        }

        private void bnt_close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseWindow();
        }

        /// <summary>
        /// 关闭窗口前操作
        /// </summary>
        public void OnCloseWindow()
        {
            this.Close();
        }
        private void inputText_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects any further character once the text already holds 8 characters; the checks
            // below can only add rejections, never undo this one.
            if (inputText.Text.Length > 7)
                e.Handled = true;
            if (e.Text == ".")
            {
                if (inputText.Text.IndexOf('.') > 0)
                    e.Handled = true;
            }
            else
            {
                int result = 0;
                bool tryparse = int.TryParse(e.Text, out result);
                if (!tryparse)
                {
                    e.Handled = true;
                }
            }
        }
        private void inputText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                double amt;
                // A failed parse leaves amt at 0, so empty or malformed text is caught by the zero
                // check below.
                double.TryParse(inputText.Text, out amt);
                if (amt == 0)
                {
                    inputPayAmountSnackeBar.MessageQueue.Enqueue("金额不能为0", "确定", () => { inputText.Focus(); });
                    return;
                }
                else if (_payAmount > 0 && amt >= _payAmount)
                {
                    // The amount must be strictly below the bound: with _payAmount 100, entering
                    // 100 is refused and 99.5 passes.
                    inputPayAmountSnackeBar.MessageQueue.Enqueue("金额须小于" + _payAmount.ToString(), "确定", () => { inputText.Focus(); });
                    return;
                }
                inputAmount = amt;
                ((InputPayAmountViewModel)this.DataContext).OnClickSubmitCommand.Execute(null);
            }
        }
    }
}

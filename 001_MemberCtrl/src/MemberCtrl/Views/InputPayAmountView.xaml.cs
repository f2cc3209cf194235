/*
 * Lets the user enter a whole-number payment amount for one pay method. The constructor fills the
 * text box with the method's current amount and selects it. It then creates the view model with
 * the method and the unpaid amount, seeding InputMoney with the same text. Typed input is filtered
 * to chunks that parse as an int. Enter parses the whole text, stores it in inputAmount and ends
 * the dialog with true; text that does not parse shows message E00000007 instead.
 */
using MemberCtrl.Bll;
using MemberCtrl.Models;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MemberCtrl.Views
{
    /// <summary>
    /// InputPayAmountView.xaml 的交互逻辑
    /// </summary>
    public partial class InputPayAmountView : Window
    {
        /// <summary>
        /// 输入的充当值
        /// </summary>
        private double _inputAmount;
        /// <summary>
        /// 输入的充当值
        /// </summary>
        public double inputAmount
        {
            set { this._inputAmount = value; }
            get { return this._inputAmount; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="unpaidAmount">未支付金额</param>
        public InputPayAmountView(PayMethodModel paymethodModel, double unpaidAmount)
        {
            InitializeComponent();
            this._inputAmount = paymethodModel._amount;
            // The double is formatted with the current culture. For example, 1500.0 becomes
            // "1500", which later passes the int check on Enter.
            this.inputText.Text = this._inputAmount.ToString();
            this.inputText.Focus();
            // Selecting all means the first keystroke replaces the prefilled amount rather than
            // appending to it.
            this.inputText.SelectAll();
            // InputMoney is set from the box text after it is filled, so the view model starts
            // with the same string the user sees.
            this.DataContext = new ViewModels.InputPayAmount.InputPayAmountViewModel(this, paymethodModel, unpaidAmount) { InputMoney = this.inputText.Text };
        }
        /// <summary>
        /// 光标在输入框聚焦
        /// </summary>
        private void BarcodeEleven_TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Every time the box gains focus, the text is selected again so a new amount
            // overwrites the old one.
            this.inputText.Focus();
            this.inputText.SelectAll();
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void OnCloseWindow()
        {
            var searchTask = Task.Factory.StartNew(() => {Thread.Sleep(TimeSpan.FromSeconds(1));});
            searchTask.ContinueWith((p) =>
            {
                this.Close();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        /// <summary>
        /// 输入是否为数值
        /// </summary>
        private void PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true blocks the typed text. "7" passes, while ".", "-" or "a" are
            // rejected, because each one fails int.TryParse on its own.
            e.Handled = !int.TryParse(e.Text, out int result);
        }
        /// <summary>
        /// 快捷键按下事件
        /// </summary>
        private void inputText_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (RegularEnum.KeyRegular(e, RegularEnum.ENTER))
            {
                // The whole text is parsed as an int. An empty box or a value beyond int range,
                // such as "3000000000", fails and shows the message instead of closing.
                if (int.TryParse(this.inputText.Text, out int result))
                {
                    this._inputAmount = result;
                    // The caller reads inputAmount once the dialog has returned true.
                    this.DialogResult = true;
                    this.Close();
                }
                else
                {
                    App.mcApp.CtrlMessageCtrl.InfoPopup(this.inputPayAmountSnackeBar, MessageId.E00000007);
                }
            }
        }
    }
}

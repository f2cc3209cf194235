/*
 * Handles input and closing for the whole-order discount window. The radio buttons set the view
 * model's Mode, the text boxes filter typed characters and trim decimals, and Enter or OnSubmitted
 * ends the dialog. payRes carries the result, and isCloseAsTrue decides whether DialogResult
 * becomes true.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BEA01.ViewModels.BillOperator;

namespace BEA01.Views
{
    /// <summary>
    /// 整单优惠窗口: 输入的处理与关闭
    /// </summary>
    public partial class AllOrderDiscView
    {
        private AllOrderDiscViewModel ViewModel => this.DataContext as AllOrderDiscViewModel;

        /// <summary>
        /// 选中的方式对应 ViewModel 的 Mode
        /// </summary>
        private void UcEvent()
        {
            // Each handler reads DataContext when it fires, so by then DataContext must be an
            // AllOrderDiscViewModel.
            this.zkjeRadio.Checked += (s, e) => this.ViewModel.Mode = 0;
            this.zklRadio.Checked += (s, e) => this.ViewModel.Mode = 1;
            this.ssjeRadio.Checked += (s, e) => this.ViewModel.Mode = 2;
        }

        /// <summary>
        /// 算出优惠后关闭 (确定)
        /// </summary>
        public void OnSubmitted(List<DiscViewModel> list)
        {
            this.payRes = list;
            this.isCloseAsTrue = true;
            this.OnCloseWindow();
        }

        public void OnCloseWindow()
        {
            if (this.isCloseAsTrue)
            {
                // Only a submit sets DialogResult. Any other close leaves it unset, so ShowDialog
                // returns false.
                this.DialogResult = true;
            }
            this.Close();
        }

        /// <summary>
        /// 只能输入数字和小数点
        /// </summary>
        private void MoneyNumberValid(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled drops the typed text: "a" matches and is blocked, while "5" or "."
            // passes.
            e.Handled = new Regex("[^0-9.]").IsMatch(e.Text);
        }

        /// <summary>
        /// 回车确定
        /// </summary>
        private void TextBoxKeyEnterUpDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.nUMBtnSure_Click(sender, e);
                this.ViewModel.OnClickSubmitCommand.Execute(null);
            }
        }

        /// <summary>
        /// 折扣率只保留一位小数
        /// </summary>
        private void MoneyNumberTextChanged(object sender, TextChangedEventArgs e)
        {
            var box = (TextBox)sender;
            int dot = box.Text.IndexOf('.');
            // "8.55" has its dot at index 1 and length 4 > 3, so it becomes "8.5". Setting Text
            // raises this handler again, which then stops at length 3.
            if (dot >= 0 && box.Text.Length > dot + 2)
            {
                box.Text = box.Text.Substring(0, dot + 2);
                box.CaretIndex = box.Text.Length;
            }
        }
    }
}

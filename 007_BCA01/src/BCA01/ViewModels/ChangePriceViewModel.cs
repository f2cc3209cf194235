/*
 * A keypad view model for changing a price. Each key press edits a text buffer, which is parsed
 * again into ReFundNum. Submit hands the price to the view only when it is at least MaxNum, so
 * MaxNum works as the floor. Any message returned by OnClickSubmit is shown in the view's snackbar
 * by the submit command.
 */
using System.Globalization;
using BCA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BCA01.ViewModels
{
    /// <summary>
    /// 改价: 数字键输入新单价, 不得低于最低价
    /// </summary>
    public class ChangePriceViewModel : BaseViewModel
    {
        /// <summary>
        /// 输入的新单价
        /// </summary>
        public double ReFundNum { get; set; }

        /// <summary>
        /// 最低价
        /// </summary>
        public double MaxNum { get; set; }

        public ChangePriceView view { get; set; }

        public DelegateCommand OnClickSubmitCommand { get; set; }

        private string input;

        public ChangePriceViewModel(ChangePriceView view)
        {
            this.view = view;
            // The command argument is the key name; a non-string argument becomes null, falls into
            // the default case and appends nothing.
            this.OnClickSubmitCommand = new DelegateCommand(o =>
            {
                var msg = this.OnClickSubmit(o as string);
                if (msg != null)
                {
                    this.view.ShowErrMsg(msg);
                }
            });
        }

        /// <summary>
        /// 按键: 数字, 小数点, BACK, Clear, Cancel, Submit; Submit 时返回新单价, 低于最低价则提示
        /// </summary>
        public string OnClickSubmit(string key)
        {
            switch (key)
            {
                case "Submit":
                    // Example: with MaxNum 10, a price of 9.5 is rejected with a message and the
                    // window stays open.
                    if (this.ReFundNum < this.MaxNum)
                    {
                        return "不能低于最低价 " + this.MaxNum;
                    }
                    // The price is sent before Close, so SingleCallBack runs before
                    // RequestCallBack fires from the view's Closed handler.
                    this.view?.OnSingleCallBack(this.ReFundNum);
                    this.view?.Close();
                    return null;
                case "Cancel":
                    this.view?.Close();
                    return null;
                case "Clear":
                    this.input = string.Empty;
                    break;
                case "BACK":
                    // BACK on an empty buffer leaves it empty instead of calling Substring with
                    // length -1.
                    this.input = string.IsNullOrEmpty(this.input) ? string.Empty : this.input.Substring(0, this.input.Length - 1);
                    break;
                default:
                    // A second decimal point returns early, so neither the buffer nor ReFundNum
                    // changes.
                    if (key == "." && (this.input ?? string.Empty).Contains("."))
                    {
                        return null;
                    }
                    this.input = (this.input ?? string.Empty) + key;
                    break;
            }
            // If parsing fails, for example on an empty buffer or a lone ".", ReFundNum becomes 0;
            // "12." parses as 12.
            double.TryParse(this.input, NumberStyles.Float, CultureInfo.InvariantCulture, out double price);
            this.ReFundNum = price;
            return null;
        }
    }
}

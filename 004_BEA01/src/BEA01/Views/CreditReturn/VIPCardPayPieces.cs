/*
 * Stored-value payment helpers: one finds the open captcha input window, and one is a TextBlock
 * holding an amount.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BEA01.Views.CreditReturn
{
    /// <summary>
    /// 会员储值的验证码窗口: 正在输入的短信验证码
    /// </summary>
    public static class BalanceCaptchaView
    {
        public static VIPAuthInputView Instance => Application.Current.Windows.OfType<VIPAuthInputView>().FirstOrDefault();
    }

    /// <summary>
    /// 可用金额的显示
    /// </summary>
    public class MoneyPanel : TextBlock
    {
        public string Value { get; private set; } = "0.00";

        public void Set(string money)
        {
            this.Value = money;
            this.Text = "￥" + money;
        }

        public void Set(double money)
        {
            // Two decimals are kept, so 12.5 sets Value to "12.50" and Text to "￥12.50".
            this.Set(money.ToString("0.00"));
        }
    }
}

using BN_Utils;
using MaterialDesignThemes.Wpf;

namespace MemberCtrl.Bll
{
    /// <summary>
    /// 提示文字
    /// </summary>
    public static class MessageId
    {
        public const string E00000007 = "请输入正确的金额";
    }

    /// <summary>
    /// 提示: 在视图的 Snackbar 上显示
    /// </summary>
    public class MessageCtrl
    {
        public void InfoPopup(Snackbar snackbar, string message)
        {
            SnackbarTools.ShowTip(message, snackbar);
        }
    }
}

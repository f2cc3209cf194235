/*
 * Wraps the shared UI helpers for error dialogs and the loading overlay, strips whitespace from
 * text, and reads the refund password from the application configuration. CommonHelper is used
 * through its single Instance, with OpenLoading and CloseLoading called as a pair around a busy
 * period.
 */
using System;
using System.Threading.Tasks;
using BN_Utils.Helpers;
using BN_Utils.Utils;

namespace MemberCtrl
{
    /// <summary>
    /// 会员界面的提示和忙碌遮罩
    /// </summary>
    public class CommonHelper
    {
        public static CommonHelper Instance { get; } = new CommonHelper();

        /// <summary>
        /// 错误提示, 关闭后执行 after
        /// </summary>
        public async Task OpenErrMsg(string msg, Action after = null)
        {
            // after runs only once the dialog task completes, and not at all if showing the dialog
            // throws.
            await MessageUtil.ShowErrorAsync(msg, "提示");
            after?.Invoke();
        }

        public void OpenLoading()
        {
            UIHelper.ShowLoading();
        }

        public void CloseLoading()
        {
            UIHelper.CloseLoading();
        }
    }

    /// <summary>
    /// 字符串
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// 去掉全部空白 (null 为 "")
        /// </summary>
        public static string AllSpace(string text)
        {
            // A null separator array splits on every whitespace character and RemoveEmptyEntries
            // drops the gaps, so "  a b\tc " becomes "abc", and null or all-blank text becomes "".
            return string.Concat((text ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        }
    }

    /// <summary>
    /// 系统设置
    /// </summary>
    public static class SingleData
    {
        /// <summary>
        /// 退款密码 (配置 SysPassword; 未配置时不能退款)
        /// </summary>
        public static string SysPassword => System.Configuration.ConfigurationManager.AppSettings["SysPassword"];
    }
}

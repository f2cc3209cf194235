/*
 * Awaits a background task, shows a loading indicator if asked, and passes the result to onResult.
 * A BnException is logged and shown in a message box instead of being thrown. The indicator is
 * closed in finally whether the call succeeds or fails. Exceptions of any other type are not
 * caught here, so they reach the caller after the indicator closes.
 */
using System;
using System.Threading.Tasks;
using BN_Base.Comm;
using BN_Utils;
using BN_Utils.Helpers;

namespace BN_Base.Utils
{
    /// <summary>
    /// 等待一次后台调用, 成功时把结果交给 onResult; 服务端拒绝或无应答时提示其原因
    /// </summary>
    public static class AsyncActionHelper
    {
        public static async Task DoAsyncAction<T>(Task<T> action, Action<T> onResult, bool showLoading = true)
        {
            if (showLoading)
            {
                UIHelper.ShowLoading();
            }
            try
            {
                // onResult runs inside the try, so a BnException thrown by the callback itself is
                // also shown in the message box.
                T result = await action;
                onResult(result);
            }
            catch (BnException ex)
            {
                LogHelper.Error(ex.Message);
                MessageBoxDlg.MessageBoxDlg.Show(ex.Message);
            }
            finally
            {
                // Checked again because ShowLoading ran only when showLoading is true, which keeps
                // the show and close calls paired.
                if (showLoading)
                {
                    UIHelper.CloseLoading();
                }
            }
        }
    }
}

/*
 * Runs a service call synchronously and returns a completed Task. A BnException triggers the
 * optional onError callback, then an error dialog, and gives a null result.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BN_Base.Comm;

namespace BN_Base.IServices
{
    /// <summary>
    /// 调用方的写法 bnService.Execute(..): 执行一段服务调用, 服务返回错误时提示并执行 onError
    /// </summary>
    public static class BNBaseServiceExecute
    {
        public static Task Execute(this IBNBaseService service, Action work, Action onError = null)
        {
            // Routes the action form through the dynamic overload by returning null.
            return service.Execute(() => { work(); return null; }, onError);
        }

        public static Task<dynamic> Execute(this IBNBaseService service, Func<dynamic> work, Action onError = null)
        {
            try
            {
                // work runs on the calling thread, so the Task is already completed when returned;
                // exceptions other than BnException propagate.
                return Task.FromResult<dynamic>(work());
            }
            catch (BnException ex)
            {
                onError?.Invoke();
                ShowError(ex.Message);
                return Task.FromResult<dynamic>(null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowError(string msg)
        {
            MessageBoxDlg.MessageBoxDlg.Show(msg);
        }
    }
}

using System;
using System.Threading.Tasks;

namespace BN_Base.Utils
{
    /// <summary>
    /// 执行一个异步操作, 出错时交给 onError
    /// </summary>
    public static class AsyncUtil
    {
        public static async void ExecuteAsync(Func<Task> action, Action<Exception> onError)
        {
            try
            {
                await action();
            }
            catch (Exception ex)
            {
                onError?.Invoke(ex);
            }
        }
    }
}

using System;
using System.Threading.Tasks;
using BCA01.Helpers;
using BCA01.MessageModel.app;
using BN_Utils;

namespace BCA01.ViewModels
{
    public partial class SelectServiceTypeViewModel
    {
        /// <summary>
        /// 请求中各功能所在的程序 (功能程式 Class 包裹)
        /// </summary>
        public string FunctionAssembly { get; set; }

        /// <summary>
        /// 逾时 (毫秒)
        /// </summary>
        private const int FunctionTimeout = 30000;

        /// <summary>
        /// 在后台执行一次请求, 应答 (JSON) 在界面线程上交给 done, 最后执行 end
        /// </summary>
        private async void Loading(MessageBlock request, Func<MessageBlock, string> call, Action<string> done, Action end, bool functionTimeout = false)
        {
            try
            {
                var task = Task.Run(() => call(request));
                if (functionTimeout && await Task.WhenAny(task, Task.Delay(FunctionTimeout)) != task)
                {
                    ControlMessage.AlertInfo("请求逾时");
                    return;
                }
                done(await task);
            }
            catch (Exception ex)
            {
                LogHelper.Error("SelectServiceTypeViewModel", ex);
                ControlMessage.AlertInfo(ex.Message);
            }
            finally
            {
                end?.Invoke();
            }
        }
    }
}

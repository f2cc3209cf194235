/*
 * Gives the detail window a lazily built refresh command and a pass-through for posting room tasks
 * to the server through the view's http client.
 */
using System.Threading.Tasks;
using BN_Base.Commands;

namespace BBA01.ViewModels.KfMode
{
    public partial class KfDetailViewModel
    {
        private DelegateCommand refreshCommand;

        /// <summary>
        /// 刷新界面 (属性不逐个通知)
        /// </summary>
        public DelegateCommand RefreshCommand
        {
            // Created on first read and reused afterwards.
            get { return refreshCommand ?? (refreshCommand = new DelegateCommand(o => StateChanged())); }
        }

        /// <summary>
        /// 客房任务 (如房态更新) 发往服务端
        /// </summary>
        public Task PostAsync(string taskType, object req)
        {
            return view.http.PostAsync(taskType, req);
        }
    }
}

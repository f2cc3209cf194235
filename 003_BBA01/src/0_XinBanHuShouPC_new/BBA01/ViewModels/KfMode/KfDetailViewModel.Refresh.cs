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
            get { return refreshCommand ?? (refreshCommand = new DelegateCommand(o => StateChanged())); }
        }
    }
}

using System.Windows.Threading;

namespace BEA01.ViewModels.BillOperator
{
    public partial class PayingViewModel
    {
        /// <summary>
        /// 界面线程
        /// </summary>
        public Dispatcher Dispatcher => BN_Utils.Utils.DispatcherHelper.UIDispatcher;
    }
}

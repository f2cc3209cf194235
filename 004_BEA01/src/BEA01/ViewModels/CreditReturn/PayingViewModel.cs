using System.Threading;
using System.Timers;

using BEA01.Iservices;
using BN_Base.Comm;
using BN_Base.ViewModels;
using BN_Base.Commands;
using BEA01.Views.CreditReturn;
using BN_Base.Model;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.CreditReturn;

namespace BEA01.ViewModels.CreditReturn
{
    /// <summary>
    /// Shares its name with BillOperator.PayingViewModel. Code that imports both namespaces must
    /// qualify the name.
    /// </summary>
    public class PayingViewModel : BaseViewModel
    {
        /// <summary>
        ///	BEA01业务服务接口。
        /// </summary>
        private IBEA01Service bea01Service { get; set; }

        /// <summary>
        /// 取消支付命令
        /// </summary>
        public DelegateCommand OnCancelPayCommand { get; set; }

        /// <summary>
        /// 支付界面
        /// </summary>
        private PayingView view;

        CancellationTokenSource cts { get; set; }
        CancellationToken ct { get; set; }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="view"></param>
        /// <param name="req"></param>
        public PayingViewModel(PayingView view, object req)
        {
            
        }

        /// <summary>
        /// 支付
        /// </summary>
        /// <param name="req"></param>
        public void Pay(object req)
        {
        }

        /// <summary>
        /// 支付取消
        /// </summary>
        /// <param name="obj"></param>
        public void CancelPay(object obj)
        {
            
        }
    }
}

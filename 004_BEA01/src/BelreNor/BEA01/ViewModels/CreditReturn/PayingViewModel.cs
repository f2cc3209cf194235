using System.Threading;
using System.Timers;

using BEA01.Iservices;
using BN_Base.Comm;
using BN_Base.ViewModels;
using BN_Base.Commands;
using BEA01.Views.CreditReturn;
using BN_Base.Model;
using BN_Utils.JSON;
using UtilityTool.WPF.Controls;
using static BEA01.Views.CreditReturn.enums;
using BEA01.Models.BillOperatorModel;
using BCA01.Iservices;
using BEA01.Models.Resident;
using BN_Base.ClientInterface;
using BN_Base.Comm.Utility;
using BN_Base.PBEA01;
using BN_Base.PBEA01.ServiceOperation;
using BEA01.Models.CreditReturn;
using static BN_Base.Comm.LogManager;

namespace BEA01.ViewModels.CreditReturn
{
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

using System;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BEA01.Iservices;
using System.Threading;
using BEA01.Utils;
using RawDataExplainer;
using ProgressforBN_Base;
using Newtonsoft.Json.Linq;
using MessageBoxDlg;
using static MessageBoxDlg.MessageBoxes;
using BN_Base.DataModels;
using BN_Base.Helpers;
using MessageRecordDialog;
using BEA01.Views;

namespace BEA01.ViewModels.BillOperator
{
    #region 支付验证

    /// <summary>
    /// 支付
    /// </summary>
    public class PayingViewModel : BaseViewModel
    {
        CancellationTokenSource cancellationTokenSource = null;
        CancellationToken token;
        IBEA01Service bea01Service;
        private DelegateCommand onCancelPayCommand;

        /// <summary>
        /// 取消支付操作
        /// </summary>
        public DelegateCommand OnCancelPayCommand
        {
            get
            {
                return onCancelPayCommand;
            }

            set
            {
                onCancelPayCommand = value;
            }
        }

        /// <summary>
        /// 对应前台视图
        /// </summary>
        PayingView view;
        /// <summary>
        /// 支付
        /// </summary>
        /// <param name="view"></param>
        /// <param name="req"></param>
        public PayingViewModel(PayingView view, dynamic req)
        {
            this.view = view;
            this.bea01Service = new BEA01Service();

            NotifyCtr<Message>.GetInstance().Fire((d, e) =>
            {
                view.SetNotify(e.newValue.msg);
            });
            Pay(req);
        }
        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="req"></param>
        public void Pay(dynamic req)
        {
            cancellationTokenSource = new CancellationTokenSource();
            token = cancellationTokenSource.Token;
            if(MessageBox.Show("确认要放弃此次回收") == MessageBoxResult.Yes)
            {
                if (cancellationTokenSource != null)
                    cancellationTokenSource.Cancel();
                return;
            }

            this.OnCancelPayCommand = new DelegateCommand((obj) =>
            {
                CancelPay(obj);
            }, (o) => { return true; });

            BnExceptionCatch.Catch<BnException>(null, Dispatcher, () =>
            {
                dynamic submitResult = bea01Service.IFTradeRequest(req);
            }, finalFunc: () => { }, excptFunc: () => { });      
        }

        /// <summary>
        /// 取消支付操作
        /// </summary>
        /// <param name="obj"></param>
        public void CancelPay(object obj)
        {
            try
            {
                if (cancellationTokenSource != null)
                    cancellationTokenSource.Cancel();
            }
            catch (Exception e)
            {
            }

        }
    }
    #endregion
}

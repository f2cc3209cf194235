/*
 * Runs one payment request while a dialog waits. The constructor stores the view, creates the
 * service, and forwards every Message notification text to view.SetNotify. It then calls Pay
 * straight away. Pay first asks a yes/no question, and Yes abandons the payment before anything is
 * sent. Otherwise Pay sends the request off the UI thread. Back on the Dispatcher it hands the
 * result to the view and closes it as true. Pay and CancelPay share one cancellation source.
 * Cancelling does not stop a request already in flight; it only makes the result be discarded.
 */
using System;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BEA01.Iservices;
using System.Threading;
using Newtonsoft.Json.Linq;
using BEA01.Views;
using BEA01.Common;
using System.Windows;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;
using BEA01.Views.CreditReturn;

namespace BEA01.ViewModels.BillOperator
{
    #region 支付验证

    /// <summary>
    /// 支付
    /// </summary>
    public partial class PayingViewModel : BaseViewModel
    {
        /// <summary>
        /// Shared between Pay and CancelPay; CancelPay always cancels the source made by the latest
        /// Pay call.
        /// </summary>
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

            // The subscription is made before Pay runs, so messages raised during the request
            // already reach the view.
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
            // A fresh source is made on every call, so a cancel from an earlier call does not
            // carry over.
            cancellationTokenSource = new CancellationTokenSource();
            token = cancellationTokenSource.Token;
            // On Yes, the token is cancelled and Pay returns. No request is sent, and
            // OnCancelPayCommand stays as it was.
            if(MessageBox.Show("确认要放弃此次回收", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                if (cancellationTokenSource != null)
                    cancellationTokenSource.Cancel();
                return;
            }

            // Set only on the No path; the view's cancel button calls CancelPay through it.
            this.OnCancelPayCommand = new DelegateCommand((obj) =>
            {
                CancelPay(obj);
            }, (o) => { return true; });

            BnExceptionCatch.Catch<BnException>(null, Dispatcher, () =>
            {
                // This check runs before the request, so a cancel that arrives first skips the
                // server call entirely.
                if (token.IsCancellationRequested)
                    return;
                // The token is not passed to IFTradeRequest, so a cancel during this call cannot
                // interrupt it.
                dynamic submitResult = bea01Service.IFTradeRequest((object)req);
                Dispatcher.Invoke(() =>
                {
                    // A second check after the request returns. A cancel made while it was running
                    // drops the result and leaves the view open.
                    if (token.IsCancellationRequested)
                        return;
                    // payRes is assigned before closing, so code that reads the result once the
                    // dialog closes finds it set.
                    view.payRes = submitResult;
                    view.OnCloseAsTrue();
                });
            }, finalFunc: () => { }, excptFunc: () => { });      
        }

        /// <summary>
        /// 取消支付操作
        /// </summary>
        /// <param name="obj"></param>
        public void CancelPay(object obj)
        {
            // Any exception from Cancel is swallowed, so the cancel command never throws into the
            // UI.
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

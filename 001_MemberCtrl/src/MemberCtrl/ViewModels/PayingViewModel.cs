/*
 * Drives a payment-waiting dialog. The constructor builds a cancellation source, the member
 * service and the cancel command, then calls Pay straight away with the request. Pay wraps a
 * status query in an action and hands it, with the shared token, to the service's PollStatus. When
 * the query reports an error, the message goes to the snackbar. When it succeeds, the app dialog
 * closes, a tip is shown and the view closes with a true result. CancelPay cancels that same token
 * and closes both the dialog and the view.
 */
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using MaterialDesignThemes.Wpf;
using MemberCtrl.IServices;
using MemberCtrl.Bll;
using MemberService = MemberCtrl.IServices.MemberService.MemberService;
using MemberCtrl.Views;
using System;
using System.Threading;

namespace MemberCtrl.ViewModels
{
    public class PayingViewModel : BaseViewModel
    {
        #region 成员
        /// <summary>
        /// One source per instance. Its token is given to both the status query and the poller, so
        /// CancelPay can stop them.
        /// </summary>
        private CancellationTokenSource _cancelFlag;
        private CancellationToken _cancellationToken;
        private IMemberService _payService;

        private CancellationTokenSource CancelFlag
        {
            get => _cancelFlag;
            set => _cancelFlag = value;
        }

        private CancellationToken CancelToken
        {
            get => _cancellationToken;
            set => _cancellationToken = value;
        }

        private IMemberService PayService
        {
            get => _payService;
            set => _payService = value;
        }
        #endregion

        #region 属性

        private DelegateCommand _onCancelPayCommand;
        public DelegateCommand OnCancelPayCommand
        {
            get => _onCancelPayCommand;
            set => Set(ref _onCancelPayCommand, value);
        }

        public PayingView view;

        private Snackbar _snackbar;
        public Snackbar snackbar
        {
            get => _snackbar;
            set => Set(ref _snackbar, value);
        }

        private int _useType;
        public int UseType
        {
            get => _useType;
            set => Set(ref _useType, value);
        }

        #endregion

        public PayingViewModel(PayingView view, object req, Snackbar snackbar, int type)
        {
            CancelFlag = new CancellationTokenSource();
            CancelToken = CancelFlag.Token;
            PayService = new MemberService();

            this.view = view;
            this.snackbar = snackbar;
            this.UseType = type;
            this.OnCancelPayCommand = new DelegateCommand(this.CancelPay);

            // Pay runs inside the constructor, so snackbar, view and UseType must already be
            // assigned above; Pay reads them.
            this.Pay(req);
        }


		/// <summary>
		/// 付款
		/// </summary>
		public void Pay(object req) 
		{
			// A null request only queues a message and returns without polling. The dialog stays
			// open until the user cancels.
			if (req == null) 
			{
				snackbar.MessageQueue.Enqueue("报文获取失败");
				return;
			}

			Action poll = () =>
			{
				// The type from the constructor and the shared token are passed through unchanged
				// on each call.
				var resp = PayService.GetOpTxStatus(req, UseType, CancelToken);

				// An error is queued to the snackbar and the action returns. Whether polling
				// continues is up to PollStatus.
				if (resp.Err != null)
				{
					snackbar.MessageQueue.Enqueue(resp.Err.Message);
					return;
				}

				// On success the shared dialog closes first, then the tip shows, then the view
				// closes through OnCloseAsTrue.
				App.curDialog.IsOpen = false;
				TipViewModel.ShowTip(resp.Tip);
				this.view.OnCloseAsTrue();
			};

			PayService.PollStatus(poll, CancelToken);
		}


        /// <summary>
        /// 取消支付
        /// </summary>
        /// <param name="obj"></param>
        public void CancelPay(object obj) 
        {
            // The source is cancelled before the windows close, so a query still in flight
            // receives the cancellation.
            CancelFlag?.Cancel();
            App.curDialog.IsOpen = false;
            this.view.Close();
        }
    }
}

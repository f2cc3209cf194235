/*
 * Asks for the password of a VIP card, queries reservations with it and, on success, stores the
 * result and closes the dialog. SubmitInput rejects a blank password and shows a loading overlay.
 * It then awaits VIPLookUpReservationAsync with the view's cardId and closes the overlay. Finally
 * it checks the error code and the data before handing the data to
 * CheckOutCancelViewModel.Instance. Errors stay inside the dialog as snackbar tips.
 */
using BEA01.Iservices;
using BEA01.Common;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using MaterialDesignThemes.Wpf;
using System;
using System.Threading;

namespace BEA01.ViewModels.VIPCardPay
{
    public class VIPPasswordViewModel : BaseViewModel
    {

        bool _IsShowProgress;

        public bool IsShowProgress
        {
            get { return _IsShowProgress; }
            set { _IsShowProgress = value; }
        }

        string _PassWord;
        public string PassWord
        {
            get { return _PassWord; }
            set { _PassWord = value; }
        }

        object _ProgressDialog;

        public object ProgressDialog
        {
            get { return _ProgressDialog; }
            set { _ProgressDialog = value; }
        }

        IBEA01Service _bea01Service;

        private IBEA01Service bea01Service
        {
            // The service is created on first use unless one was assigned through the setter
            // first.
            get { return _bea01Service ?? (_bea01Service = new BEA01Service()); }
            set { _bea01Service = value; }
        }

        DelegateCommand _OnSubmitInputCommand;

        public DelegateCommand OnSubmitInputCommand
        {
            get { return _OnSubmitInputCommand; }
            set { _OnSubmitInputCommand = value; }
        }

        Views.VIPPasswordView _view;

        /// <summary>
        /// 密碼輸入類別
        /// </summary>
        public Views.VIPPasswordView view
        {
            get { return _view; }
            set { _view = value; }
        }


        public VIPPasswordViewModel(Views.VIPPasswordView view)
        {
            IsShowProgress = false;
            this.view = view;
            OnSubmitInputCommand = new DelegateCommand((d) => SubmitInput(d));
        }

        private async void SubmitInput(object d)
        {
            if (string.IsNullOrWhiteSpace(PassWord))
            {
                ShowErrMsg("請輸入密碼");
                return;
            }

            // The overlay is opened on the UI thread through Dispatcher.Invoke from a separate
            // thread, and the lookup starts without waiting for it.
            new Thread(new ThreadStart(() =>
            {
                App.Current.Dispatcher.Invoke(() => ProgressDialog = OverlayLoadingDlg.Show("執行中", App.PreviewFontFamily));
            })).Start();

            var BillRes = await bea01Service.VIPLookUpReservationAsync(view.cardId, PassWord, false);

            // The overlay is closed before the result is inspected, so it goes away on the error
            // paths as well as on success.
            await App.Current.Dispatcher.InvokeAsync(() =>
            {
                var overlay = (ProgressDialog as OverlayLoadingDlg);
                if (overlay != null) overlay.CloseMainDialogHost();
            });

            if (BillRes.ErrCode != 200)
            {
                ShowErrMsg(BillRes.ErrMsg);
                return;
            }

            // Only the first reservation entry is checked for null.
            if(BillRes.Data == null || BillRes.Data.reservation[0] == null)
            {
                ShowErrMsg("查無預約資訊");
                return;
            }

            CheckOutCancelViewModel.Instance.BillRes = BillRes.Data;

            PrepareBillQuery();

            Action action = () =>
            {
                bea01Service.Trace("[SubmitInput] PrepareBillQuery");
            };

            App.Invoke(action);
        }

        private void ShowErrMsg(string msg)
        {
            SnackbarTools.ShowTip(msg, view.vipPasswordSnackeBar);
        }

        private void PrepareBillQuery()
        {
            // Setting DialogResult to true closes a window shown with ShowDialog and returns true
            // to its caller.
            view.DialogResult = true;
        }
    }
}

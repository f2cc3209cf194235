using BEA01.Iservices;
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
            get { return true; }
            set { }
        }

        string _PassWord;
        public string PassWord
        {
            get { return default(string); }
            set { }
        }

        object _ProgressDialog;

        public object ProgressDialog
        {
            get { return default(object); }
            set { }
        }

        IBEA01Service _bea01Service;

        private IBEA01Service bea01Service
        {
            get { return default(IBEA01Service); }
            set { }
        }

        DelegateCommand _OnSubmitInputCommand;

        public DelegateCommand OnSubmitInputCommand
        {
            get { return default(DelegateCommand); }
            set { }
        }

        Views.VIPPasswordView _view;

        /// <summary>
        /// 密碼輸入類別
        /// </summary>
        public Views.VIPPasswordView view
        {
            get { return default(Views.VIPPasswordView); }
            set { }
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

            new Thread(new ThreadStart(() =>
            {
                App.Current.Dispatcher.Invoke(() => ProgressDialog = OverlayLoadingDlg.Show("執行中", App.PreviewFontFamily));
            })).Start();

            var BillRes = await bea01Service.VIPLookUpReservationAsync(bea01Service.DoneBackCard.HandCtrlNoForPrepaidCustomerUi, PassWord, false);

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
        }

        private void PrepareBillQuery()
        {
        }
    }
}

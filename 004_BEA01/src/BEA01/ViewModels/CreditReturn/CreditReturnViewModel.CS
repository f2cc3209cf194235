using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BCA01;
using BEA01.Iservices;
using BEA01.ViewModels.CreditPay;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using BN_Utils.Log;
using MemberCtrl;
using MessageBoxDlg;

namespace BEA01.ViewModels.CreditReturn
{
    /// <summary>
    /// 信用卡退貨 ViewModel
    /// </summary>
    public partial class CreditReturnViewModel : BaseViewModel
    {
        #region 屬性
        /// <summary>
        /// 信用卡資料來源
        /// </summary>
        public ObservableCollection<CreditViewModel> SourceCredit { get; set; }

        /// <summary>
        /// 付款方式來源
        /// </summary>
        public ObservableCollection<PaymethodViewModel> SourcePayMethod { get; set; }

        /// <summary>
        /// 選取的信用卡項目
        /// </summary>
        public CreditViewModel SelectCredit { get; set; }

        /// <summary>
        /// 判斷是否有選取
        /// </summary>
        public string IsSelected { get; set; }

        /// <summary>
        /// 輸入PLU
        /// </summary>
        public string InputPlu { get; set; }

        /// <summary>
        /// 單總額
        /// </summary>
        public double TotalMoney { get; set; }

        /// <summary>
        /// 單總折扣
        /// </summary>
        public double TotalDiscount { get; set; }

        /// <summary>
        /// 單總餘額
        /// </summary>
        public double TotalBalance { get; set; }

        /// <summary>
        /// 收取金額
        /// </summary>
        public double PaidMoney { get; set; }

        /// <summary>
        /// 未收金額
        /// </summary>
        public double UnpaidMoney { get; set; }

        /// <summary>
        /// 退貨服務interface
        /// </summary>
        public IBEA01Service bea01Service { get; set; }

        /// <summary>
        /// 退貨View
        /// </summary>
        public CreditReturnView view { get; set; }

        /// <summary>
        /// 輸入Command
        /// </summary>
        public DelegateCommand OnSubmitInputCommand { get; set; }
        #endregion

        /// <summary>
        /// 建構子
        /// </summary>
        /// <param name="view"></param>
        public CreditReturnViewModel(CreditReturnView view)
        {
            this.view = view;
            OnSubmitInputCommand = new DelegateCommand(OnInputKeyDown);
        }

        #region 方法
        /// <summary>
        /// 判斷輸入判斷資料
        /// </summary>
        /// <param name="d"></param>
        private void OnInputKeyDown(object d)
        {
            //帶入然後跳入按鈕1
            if (string.IsNullOrEmpty(InputPlu)) return;
            var inputPlu = InputPlu;
            InputPlu = "";
            if (inputPlu.Contains("c"))
            {
                return;
            }

            if (TotalBalance > 0) return;
            if (!CTSession.UseShareMem)
            {
                app.CGlobal.MachineStatus = (int) CTMachineState.TRX_SALES_SEGMENT;
            }
            try
            {
                var newString = CEnCode.MbParameter(inputPlu);
                if (newString.Length < 5)
                {
                    newString += "/";
                }
                var newMsg = MessageCrtl.AssembleUiMsg(MsgCtrlCommand.NEW, MsgCtrlRsc.UI_FASTKEY_CARD_RECV, 0, false);
                newMsg.body.usMsgLen = (ushort) newString.Length;
                newMsg.body.pszMsgData = newString;
                newMsg.Send();
            }
            catch (Exception ex)
            {
                LogService.LogFile.Fatal("开启国民住宅基金按键讯息传送fail,原因:" + ex.Message);
            }
            
        }

        /// <summary>
        /// 取得B2A91資料
        /// </summary>
        public void GetCreditListByCode()
        {
            SourceCredit = new ObservableCollection<CreditViewModel>();
            if (bea01Service == null)
            {
                bea01Service = new Iservices.BEA01Service.BEA01Service();
            }
            var result = bea01Service.GetCreditListByCode();
            switch (result.Code)
            {
                case StatusCode.Success:
                {
                    foreach (var item in result.CreditDatas)
                    {
                        SourceCredit.Add(new CreditViewModel(item));
                    }
                    break;
                }
                default:
                {
                    ShowErrMsg(result.Message);
                    break;
                }
            }
            OnPropertyChanged("SourceCredit");
        }

        /// <summary>
        /// 轉帳交易出錯訊息提示
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg)
        {
            AlertDialog ad = new AlertDialog("VoidErrDialog", "Warning", "Account");
            ad.DialogTitle = msg;
            ad.IconType = MessageDialogImg.Warning;
            ad.ShowDialog();
        }

        /// <summary>
        /// 退貨checkfor信用卡作業
        /// </summary>
        private void ChkForCardReturnKeyIn()
        {
        }

        /// <summary>
        /// 自動跳建發票結束後再跳到自動建發票頁面
        /// </summary>
        private void CallBackVoidTran()
        {
            CreateNewTranSales.CreateNewTran(LoginCtrl.UserId, true);
            CreateNewTranSales.HaveCallNewTran = false;
            CreateNewTranSales.CallbackAutoVoidAfterInput -= CallBackVoidTran;
        }

        /// <summary>
        /// 讀取記錄並開啟作廢交易頁面
        /// </summary>
        private void OpenVoidTranPage()
        {
            var e = CLog.Read(3);
            if (e == null) return;
            Dictionary<string, string> func = new Dictionary<string, string>();
            func.Add("New", "Void");
            PageController.NewTranPage(e, func);
        }
        #endregion
    }
}

/*
 * Drives the dialog for paying an order with store credit (購物金). The constructor copies the credit
 * rows and money totals from the parent BillOperatorViewModel, binds the copied rows to the view's
 * examCredit list and preselects the first one. Entering a code runs CheckInputPluNum, which
 * selects the matching row and writes it into req under "creditInfo". The submit command asks for
 * confirmation, checks the balance, calls SaleCredit, then writes the new balance, the payment and
 * the next screen back into the parent. If the sale fails, the parent's orderSN is decremented and
 * saved on a background task.
 */
using BEA01.Iservices;
using BEA01.ViewModels.BillOperator;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;
using BEA01.Models.BillOperatorModel;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace BEA01.ViewModels.CreditPay
{
    public partial class CreditPayViewModel : BaseViewModel
    {
        #region field

        private ObservableCollection<CreditViewModel> _SourceCredit;
        private CreditViewModel _SelectCredit;

        /// <summary>
        /// The five money values are copied from the parent once, in the constructor, and are not
        /// refreshed if the parent changes later.
        /// </summary>
        private double _TotalMoney;
        private double _DiscMoney;
        private double _RealMoney;
        private double _UnpaidMoney;
        private double _PaidMoney;

        /// <summary>
        /// CheckInputPluNum writes this field directly, so no change notification is raised; the
        /// bound text only updates when it is cleared through the property.
        /// </summary>
        private string _InputPlu;

        private IBEA01Service _bea01Service;
        private DelegateCommand _OnSubmitInputCommand;
        private DelegateCommand _OnClickSubmitCommand;

        /// <summary>
        /// This is the same dictionary the caller passed in, so the caller sees the "creditInfo"
        /// entry that CheckInputPluNum writes.
        /// </summary>
        private Dictionary<string, object> _req;
        private object _payModel;
        private object _parentViewModel;

        private CreditPayView _view;

        #endregion

        #region property

        public ObservableCollection<CreditViewModel> SourceCredit { get => _SourceCredit; set => SetProperty(ref _SourceCredit, value); }
        public CreditViewModel SelectCredit { get => _SelectCredit; set => SetProperty(ref _SelectCredit, value); }

        public double TotalMoney { get => _TotalMoney; set => SetProperty(ref _TotalMoney, value); }
        public double DiscMoney { get => _DiscMoney; set => SetProperty(ref _DiscMoney, value); }
        public double RealMoney { get => _RealMoney; set => SetProperty(ref _RealMoney, value); }
        public double UnpaidMoney { get => _UnpaidMoney; set => SetProperty(ref _UnpaidMoney, value); }
        public double PaidMoney { get => _PaidMoney; set => SetProperty(ref _PaidMoney, value); }

        public string InputPlu { get => _InputPlu; set => SetProperty(ref _InputPlu, value); }

        private IBEA01Service bea01Service { get => _bea01Service; set => _bea01Service = value; }
        public DelegateCommand OnSubmitInputCommand { get => _OnSubmitInputCommand; set => _OnSubmitInputCommand = value; }
        public DelegateCommand OnClickSubmitCommand { get => _OnClickSubmitCommand; set => _OnClickSubmitCommand = value; }

        /// <summary>
        /// 預備要打給服務的參數
        /// </summary>
        public Dictionary<string, object> req { get => _req; set => _req = value; }

        public object payModel { get => _payModel; set => _payModel = value; }
        public object parentViewModel { get => _parentViewModel; set => _parentViewModel = value; }

        public CreditPayView view { get => _view; set => _view = value; }

        #endregion property

        #region constructor

        /// <param name="view">
        /// View: CreditPayView
        /// </param>
        /// <param name="payModel">
        /// Model: PayMethod
        /// </param>
        /// <param name="req">
        /// 要給服務用的參數
        /// </param>
        /// <param name="parentViewModel">
        ///  ViewModel: BillOperatorViewModel
        /// </param>
        public CreditPayViewModel(object view, PayMethodModel payModel, Dictionary<string, object> req, object parentViewModel)
        {
            // The command parameter is cast to string, so the input binding must pass text; any
            // other non-null type throws InvalidCastException.
            this.OnSubmitInputCommand = new DelegateCommand((d) => CheckInputPluNum((string)d));
            this.OnClickSubmitCommand = new DelegateCommand((d) => OnClickSubmitFunc(d));

            // The view must be a CreditPayView and parentViewModel a BillOperatorViewModel, or
            // these casts and the ones below throw.
            this.view = (CreditPayView)view;
            this.payModel = payModel;
            this.parentViewModel = parentViewModel;
            this.req = req;

            this.bea01Service = new BEA01Service();

            //預設帶入原幣剩餘回來的金額
            SourceCredit = new ObservableCollection<CreditViewModel>();
            // Each parent row's model is wrapped in a new CreditViewModel, so selecting a row or
            // recoloring it here does not change the parent's list items.
            foreach (var i in ((BillOperatorViewModel)parentViewModel).SourceCredit)
                SourceCredit.Add(new CreditViewModel(i.model));

            TotalMoney = ((BillOperatorViewModel)parentViewModel).TotalMoney;
            DiscMoney = ((BillOperatorViewModel)parentViewModel).DiscMoney;
            RealMoney = ((BillOperatorViewModel)parentViewModel).RealMoney;

            UnpaidMoney = ((BillOperatorViewModel)parentViewModel).UnpaidMoney;
            PaidMoney = ((BillOperatorViewModel)parentViewModel).PaidMoney;

            this.view.examCredit.ItemsSource = SourceCredit;
            // This is null when the parent has no credit rows, and OnClickSubmitFunc rejects a
            // null selection.
            SelectCredit = SourceCredit.FirstOrDefault();
        }
        #endregion

        #region private function

        /// <summary>
        /// Matches the input against each row's CreditPlu with ordinal, case-sensitive equality;
        /// for example, "A01" against rows "A01" and "B02" selects the first row. If nothing
        /// matches, the previous SelectCredit and req entry are left unchanged.
        /// </summary>
        private async void CheckInputPluNum(string d)
        {
            _InputPlu = d;

            // The query is lazy, so Count() and FirstOrDefault() each run it again over
            // SourceCredit.
            var result = SourceCredit.Where(w => w.model.CreditPlu == _InputPlu);
            if (result.Count() == 0)
            {
                ShowErrMsg("查無此代號");
                // Clearing goes through the view's DataContext property setter, so the bound input
                // box empties.
                CreditPayViewModel viewModel = (CreditPayViewModel)this.view.DataContext;
                viewModel.InputPlu = String.Empty;
                return;
            }

            SelectCredit = result.FirstOrDefault();
            req["creditInfo"] = SelectCredit;
        }
        #endregion private function

        #region public

        /// <summary>
        /// The steps run in order: null check, confirmation, balance check, service call, then a
        /// branch on RealMoney. Returning at any step before SaleCredit leaves the parent
        /// untouched.
        /// </summary>
        public async void OnClickSubmitFunc(object obj)
        {
            if (SelectCredit == null)
            {
                ShowErrMsg("查無此代號");
                return;
            }

            // 加入提示訊息
            var result = await MessageBoxDlg.MessageBoxDlg.ShowMsg("提示", "確定是否要用此購物金付款?");
            if ((bool)result == false)
            {
                return;
            }

            //輸入則判斷剩餘金額是否足夠
            if (SelectCredit.UsableAmount < UnpaidMoney)
            {
                ShowErrMsg("該購物金餘額不足，請重新輸入金額");
                return;
            }

            var ExamDate = ((BillOperatorViewModel)parentViewModel).ExamDate;

            //金額足夠進行交易
            var saleCredit = await bea01Service.SaleCredit(TotalMoney, RealMoney, DiscMoney, UnpaidMoney, SelectCredit.CreditCode, ExamDate);

            // bool.Parse throws unless the value converts to "True" or "False" text.
            var serviceResult = bool.Parse(Convert.ToString(saleCredit[BEA01Service.Result_Is_OK]));

            if (serviceResult != true)
            {
                System.Windows.MessageBox.Show($"{Convert.ToString(saleCredit["rtn_msg"])}[{Convert.ToString(saleCredit["input_data"])}]");

                // The rollback is not awaited, so the method returns before orderSN is saved.
                Task.Run(() =>
                {
                    ((BillOperatorViewModel)parentViewModel).orderSN -= 1;
                    ((BillOperatorViewModel)parentViewModel).SaveOrUpdateOrderSN();
                });
                return;
            }

            // A null value becomes "0", and unparsable text also leaves curr_amount at 0, because
            // TryParse outputs 0 on failure.
            double.TryParse(Convert.ToString(saleCredit["curr_amount"] ?? "0"), out double curr_amount);

            System.Windows.MessageBox.Show($"該購物金餘額還有:{curr_amount}");


            //若付款金額為未付金額是否為0
            //是則付完費用交易完成
            if (RealMoney == 0)
            {
                // When RealMoney is 0, the whole UnpaidMoney is recorded on the shared payModel
                // and the parent switches to the invoice view.
                var paymethod = (PayMethodModel)(payModel);
                paymethod.PayAmount = UnpaidMoney;
                //跳轉到顯示發票
                var res = ((BillOperatorViewModel)parentViewModel).SourceCredit.Where(w => w.model.CreditCode == Convert.ToString(SelectCredit.CreditCode)).FirstOrDefault();
                // The parent's row with the same CreditCode takes the balance returned by the
                // service.
                res.CurrAmount = curr_amount;
                ((BillOperatorViewModel)parentViewModel).PayMethodList.Add(paymethod).payModel.custId = SelectCredit.CreditCode;

                ((BillOperatorViewModel)parentViewModel).ShowViewContent = DataModel.ShowViewType.ShowInvoice;

                return;
            }

            //付款金額有餘額則繼續讓客戶付款
            else
            {
                // The notice is awaited before the partial payment is recorded.
                await MessageBoxDlg.MessageBoxDlg.ShowMsg("提示", "剩餘款項未付,請重新輸入付款方式");
                {
                    var paymethod = (PayMethodModel)(payModel);
                    // For example, with TotalMoney 1000 and RealMoney 400, a payment of 600 is
                    // recorded and the parent's TotalMoney drops by 600 to 400.
                    paymethod.PayAmount = TotalMoney - RealMoney;
                    var res = ((BillOperatorViewModel)parentViewModel).SourceCredit.Where(w => w.model.CreditCode == Convert.ToString(SelectCredit.CreditCode)).FirstOrDefault();
                    res.CurrAmount = curr_amount;
                    ((BillOperatorViewModel)parentViewModel).PayMethodList.Add(paymethod).payModel.custId = SelectCredit.CreditCode;


                    // 修改狀態為選擇付款模式 清除購物金
                    ((BillOperatorViewModel)parentViewModel).TotalMoney -= TotalMoney - RealMoney;
                    ((BillOperatorViewModel)parentViewModel).ShowViewContent = DataModel.ShowViewType.ChoosePayMethod;



                    // After a 10 ms wait, UpdateTarget re-reads the parent's total into the
                    // TotalPrice TextBlock.
                    await Task.Delay(10);
                    var bindingExpr = ((BillOperatorViewModel)parentViewModel).view.TotalPrice.GetBindingExpression(System.Windows.Controls.TextBlock.TextProperty);
                    bindingExpr.UpdateTarget();
                    return;
                }

            }
        }

        /// <summary>
        /// 顯示對話盒
        /// </summary>
        /// <param name="msg">訊息</param>
        public async void ShowErrMsg(string msg)
        {
            // Callers continue without waiting for the dialog to close.
            await MessageBoxDlg.MessageBoxDlg.ShowMsg("提示", msg);
        }

        #endregion

    }
}

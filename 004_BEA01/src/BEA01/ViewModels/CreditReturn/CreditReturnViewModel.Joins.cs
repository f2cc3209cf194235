/*
 * Drives credit repayment on the view model. Start attaches to the UI message bus, loads the
 * credits and the payment methods, and each method's select command records the chosen method. A
 * credit code that arrives as a UI_FASTKEY_CARD_RECV message selects the matching credit, presets
 * the amounts to the full owed sum and loads that credit's bills. Repay sends the selected credit,
 * amount and method to the service, stores the returned record under type 3 and reloads the credit
 * list. Start and OnCloseWindow must be called in pairs because the subscription lives on a static
 * event.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BEA01.Iservices;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.CreditPay;
using BEA01.ViewModels.CreditPay;
using BN_Base.Comm;
using BN_Base.Commands;

namespace BEA01.ViewModels.CreditReturn
{
    /// <summary>
    /// 挂账列表的结果
    /// </summary>
    public class CreditListResult
    {
        public StatusCode Code { get; set; }
        public string Message { get; set; }
        public List<CreditModel> CreditDatas { get; set; }
    }

    /// <summary>
    /// 支付机构的付款类型
    /// </summary>
    public class PaymentInfo
    {
        public string ISOPaymentType { get; set; }
    }

    /// <summary>
    /// 挂账还款: 输入挂账编码选中挂账, 选支付方式, 还款
    /// </summary>
    public partial class CreditReturnViewModel
    {
        public string PayInstitution { get; set; }
        public string payMethodCode { get; set; }
        public string AlipayPaymentType { get; set; }
        public PaymentInfo payment { get; } = new PaymentInfo();
        /// <summary>
        /// Exposes SourcePayMethod itself, so it reflects whatever Start last assigned.
        /// </summary>
        public ObservableCollection<PaymethodViewModel> PayMethodList => this.SourcePayMethod;

        /// <summary>
        /// 选中的支付方式
        /// </summary>
        public PayMethodModel SelectPayMethod { get; set; }

        /// <summary>
        /// 选中挂账的挂账单 (GetPkgTktsList)
        /// </summary>
        public ObservableCollection<TpDetailModel> SourceBills { get; set; }

        /// <summary>
        /// A new command wrapping Repay is created on each read of the property.
        /// </summary>
        public DelegateCommand OnClickRepayCommand => new DelegateCommand(o => this.Repay());

        /// <summary>
        /// 打开时读取挂账与支付方式, 接收输入的挂账编码
        /// </summary>
        public void Start()
        {
            // OnCloseWindow removes this handler; calling Start twice would attach it twice, and
            // each message would then be handled twice.
            MessageCrtl.Received += this.OnUiMsg;
            this.GetCreditListByCode();
            try
            {
                // A null reply from GetPaymentMethods gives an empty list instead of a null
                // collection. Each wrapper's select command first stores the model in
                // SelectPayMethod and then runs the wrapper's own selection logic, so Repay sees
                // the choice.
                this.SourcePayMethod = new ObservableCollection<PaymethodViewModel>((this.bea01Service.GetPaymentMethods(new { }) ?? new List<PayMethodModel>()).Select(m =>
                {
                    var vm = new PaymethodViewModel(this) { paymethodModel = m, PayName = m.name };
                    vm.OnSelectPayMethodCommand = new DelegateCommand(o =>
                    {
                        this.SelectPayMethod = m;
                        vm.OnSelectPayMethodFunc(o);
                    });
                    return vm;
                }));
            }
            catch (BnException ex)
            {
                // Service errors are shown to the user; any other exception type leaves Start
                // after the subscription is already in place.
                this.ShowErrMsg(ex.Message);
            }
        }

        public void OnCloseWindow()
        {
            MessageCrtl.Received -= this.OnUiMsg;
        }

        /// <summary>
        /// 输入的挂账编码 (编码或助记码): 选中该挂账, 应还为其挂账金额, 读取其挂账单
        /// </summary>
        private void OnUiMsg(UiMsg msg)
        {
            // Other resource kinds on the shared event are ignored.
            if (msg.Rsc != MsgCtrlRsc.UI_FASTKEY_CARD_RECV)
            {
                return;
            }
            // Trailing '/' characters are dropped before matching, e.g. "C1001//" matches a credit
            // whose code or CreditPlu is "C1001".
            string code = msg.body.pszMsgData.TrimEnd('/');
            // The first credit whose code or CreditPlu equals the input wins; a null credit list
            // gives no match.
            this.SelectCredit = this.SourceCredit?.FirstOrDefault(c => c.CreditCode == code || c.model.CreditPlu == code);
            if (this.SelectCredit == null)
            {
                this.ShowErrMsg("查无此挂账: " + code);
                return;
            }
            // Presets a full repayment: with a payAmount of 120, TotalMoney and PaidMoney become
            // 120 and UnpaidMoney becomes 0.
            this.IsSelected = "1";
            this.TotalMoney = this.SelectCredit.model.payAmount;
            this.PaidMoney = this.TotalMoney;
            this.UnpaidMoney = 0;
            try
            {
                // Bills are requested by the credit's own code, not by the raw input, so a
                // CreditPlu match still loads that credit's bills; a null reply gives an empty
                // list.
                this.SourceBills = new ObservableCollection<TpDetailModel>(this.bea01Service.GetPkgTktsList(new { code = this.SelectCredit.CreditCode }) ?? new List<TpDetailModel>());
            }
            catch (BnException ex)
            {
                this.ShowErrMsg(ex.Message);
            }
        }

        /// <summary>
        /// 还款 (CreditRepayment); 成功后记下 (类型 3) 并刷新挂账
        /// </summary>
        public void Repay()
        {
            // The credit is checked first, so when neither is chosen only the credit prompt is
            // shown.
            if (this.SelectCredit == null || this.SelectPayMethod == null)
            {
                this.ShowErrMsg(this.SelectCredit == null ? "请选择挂账" : "请选择支付方式");
                return;
            }
            // A PaidMoney of zero or less falls back to the full payAmount, e.g. PaidMoney 0 with
            // payAmount 120 repays 120.
            double amount = this.PaidMoney > 0 ? this.PaidMoney : this.SelectCredit.model.payAmount;
            try
            {
                // The record is stored only when RepayCredit returns without throwing;
                // CLog.Read(3) then returns it.
                CLog.Write(3, this.bea01Service.RepayCredit(this.SelectCredit.model, amount, this.SelectPayMethod, this.payMethodCode, this.PayInstitution));
                // E.g. TotalMoney 120 and amount 80 leave UnpaidMoney at 40; the credit list is
                // reloaded afterwards.
                this.UnpaidMoney = this.TotalMoney - amount;
                this.GetCreditListByCode();
            }
            catch (BnException ex)
            {
                this.ShowErrMsg(ex.Message);
            }
        }
    }
}

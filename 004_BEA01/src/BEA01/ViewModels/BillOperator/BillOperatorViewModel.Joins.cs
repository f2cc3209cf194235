/*
 * Adds the payment, credit, staff-and-room and dialog helpers of the checkout view model.
 * AddPay(PaymethodViewModel) routes a method whose code starts with 07 to OpenCreditPay, and a
 * method with isCardValid "1" to OpenVIPCardPay followed by OpenVIPCardCoupons; any other method
 * asks for an amount. The card and amount branches end in AddPay(PayMethodModel, …), which builds
 * the payment through BillMoney.Pay and AddPayModel and shows change when more was received than
 * was unpaid. UnpaidAmount is recomputed on each read from TotalInfo, SourceDisc and SourcePay.
 * Dialogs are modal and owned by the checkout window. Background work and message boxes go through
 * the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using BEA01.Iservices;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.DealStaffAndRoom;
using BEA01.Views;
using BEA01.Views.CreditReturn;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Utils.Helpers;
using BEA01.Common;
using Newtonsoft.Json;

namespace BEA01.ViewModels.BillOperator
{
    /// <summary>
    /// 结账界面的提示、忙碌遮罩与界面线程
    /// </summary>
    public partial class BillOperatorViewModel
    {
        /// <summary>
        /// 界面线程
        /// </summary>
        public Dispatcher Dispatcher => BN_Utils.Utils.DispatcherHelper.UIDispatcher;

        /// <summary>
        /// 结算成功后 (结账窗口由房间结算打开时关闭它)
        /// </summary>
        public Action PaidCommand { get; set; } = () => { };

        /// <summary>
        /// 是否检查锁定的优惠 (锁定的优惠不能删除)
        /// </summary>
        public bool IsCheckLockDisc { get; set; } = true;

        /// <summary>
        /// 当前点选的单项
        /// </summary>
        public ItemDetailViewModel CurrentClickSelectItemVM { get; set; }

        /// <summary>
        /// 单项变更后重新读取账单
        /// </summary>
        public Task HandleBillItemsChangedDebounced()
        {
            // Only the first bill in SourceHandBill is reloaded. With no bill the method returns
            // an already completed task, so callers can await it either way.
            var bill = this.SourceHandBill != null && this.SourceHandBill.Count > 0 ? this.SourceHandBill[0] : null;
            return bill == null ? Task.FromResult(0) : Task.Run(() => this.UpdateBillItemDetail(bill.CardNoShow, bill.CardId, bill.RoomUidShow));
        }

        /// <summary>
        /// 选择支付方式 (参数为 PaymethodViewModel)
        /// </summary>
        public DelegateCommand OnAddPayCommand => new DelegateCommand(o => this.AddPay(o as PaymethodViewModel));

        /// <summary>
        /// 支付方式 (GetPaymentMethods)
        /// </summary>
        public void LoadPayMethods()
        {
            try
            {
                // A null reply from the service is treated as no methods, so the list ends up
                // empty rather than null.
                List<PayMethodModel> methods = this.bea01Service.GetPaymentMethods(new { }) ?? new List<PayMethodModel>();
                // Each method id is mapped to its payType in the shared PAYCODES table. A repeated
                // id overwrites the earlier entry, and null ids are skipped because they cannot be
                // dictionary keys.
                methods.Where(m => m.id != null).ToList().ForEach(m => BEA01.Model.PAYCODES[m.id] = m.payType);
                this.SourcePayMethod = new ObservableCollection<PaymethodViewModel>(methods.Select(m => new PaymethodViewModel(this, m)));
            }
            catch (BnException ex)
            {
                // After an error the method carries on, so the collections below are still
                // created.
                this.ShowErrMsg(ex.Message);
            }
            // Existing collections are kept, so reloading methods does not drop payments or
            // discounts already entered.
            this.SourcePay = this.SourcePay ?? new ObservableCollection<PayViewModel>();
            this.SourceDisc = this.SourceDisc ?? new ObservableCollection<DiscViewModel>();
        }

        /// <summary>
        /// 未付金额: 账单未付减去加入的优惠与支付
        /// </summary>
        public double UnpaidAmount => BillMoney.Unpaid(this.TotalInfo, this.SourceDisc, this.SourcePay);

        /// <summary>
        /// 加入一笔支付: 会员卡方式打开会员卡支付, 其他方式输入金额 (收款多于未付时多出的为找零)
        /// </summary>
        public void AddPay(PaymethodViewModel method)
        {
            // A null method gets the same hand-card message as a missing bill.
            if (method == null || this.SourceHandBill == null || this.SourceHandBill.Count == 0)
            {
                this.ShowErrMsg("请先查询手牌!");
                return;
            }
            PayMethodModel m = method.paymethodModel;
            // Captured before any dialog opens, so both the amount dialog and the payment use the
            // unpaid value from this moment.
            double unpaid = this.UnpaidAmount;
            // The 07 check comes first, so a credit method never reaches the card branch even if
            // its isCardValid is "1".
            if (m.payType != null && m.payType.StartsWith("07"))
            {
                this.OpenCreditPay(m);
                return;
            }
            if (m.isCardValid == "1")
            {
                this.OpenVIPCardPay(m, unpaid);
                return;
            }
            var input = new InputPayAmountView(m, unpaid) { Owner = Window.GetWindow(this.operatorView) };
            // The dialog returns the entered text. It is parsed as a double and added with the
            // unpaid amount captured above, and only then is the dialog closed.
            input.cbInputMoney = money =>
            {
                this.AddPay(m, double.Parse(money), unpaid);
                input.Close();
            };
            input.ShowDialog();
        }

        /// <summary>
        /// 会员卡支付: 读卡或输入卡号, 验证后以卡内余额付款 (不多于未付), 再可选用卡内优惠券
        /// </summary>
        public void OpenVIPCardPay(PayMethodModel m, double unpaid)
        {
            // One empty list instance is shared by the three list-valued request entries.
            var empty = new List<Dictionary<string, object>>();
            var req = new Dictionary<string, object>
            {
                { "originalHisslip", this.SourceHandBill[0].CardNoShow }, { "isNewUser", "0" }, { "payModel", m.payType }, { "payModelTradeCode", m.payType },
                { "settlementData", empty }, { "receivingGoodsProjectBaseObject", empty }, { "shopDetail", empty }
            };
            // Stored in VipPayDlg so the completion callback can close it. It is reset to null
            // once ShowDialog returns.
            this.VipPayDlg = new VIPCardPayView(m, req, this) { Owner = Window.GetWindow(this.operatorView) };
            var vip = (CreditReturn.VIPCardPayViewModel)this.VipPayDlg.DataContext;
            // Prefills the card payment with the unpaid amount; for example, 123.4 becomes
            // "123.40".
            vip.InputPayMoney = unpaid.ToString("0.00");
            vip.CompletedWithCallback += json =>
            {
                var res = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
                // A result carrying associationflag adds no payment; the dialog just closes.
                if (!res.ContainsKey("associationflag"))
                {
                    // Check returns an error text, or null together with the amount to pay in
                    // money.
                    string error = CreditReturn.VIPCardPayRule.Check(vip.InputPayMoney, vip.VipInfo?.cardBalance, unpaid, out double money);
                    // Returning on an error skips Close, so the card dialog stays open after a
                    // failed check.
                    if (error != null)
                    {
                        this.ShowErrMsg(error);
                        return;
                    }
                    // A password dialog is required when cardValidMethod is set and is not "0".
                    // Anything but a true result leaves the card dialog open without adding a
                    // payment.
                    if (!string.IsNullOrEmpty(m.cardValidMethod) && m.cardValidMethod != "0"
                        && new VIPPasswordView(vip.CardId) { Owner = this.VipPayDlg }.ShowDialog() != true)
                    {
                        return;
                    }
                    // The card id is recorded on the payment, and the card's coupons are offered
                    // only after the payment has been added.
                    this.AddPay(m, money, unpaid, vip.CardId);
                    this.OpenVIPCardCoupons(vip.CardId);
                }
                this.VipPayDlg?.Close();
            };
            this.VipPayDlg.ShowDialog();
            this.VipPayDlg = null;
        }

        /// <summary>
        /// 会员卡内的优惠券: 选用的券各为一条优惠 (券号 id, 张数, 面额 × 张数)
        /// </summary>
        public void OpenVIPCardCoupons(string cardNo)
        {
            try
            {
                // Coupons come from the first card in the reply. A missing card or an empty coupon
                // list ends the method with nothing shown.
                List<VIPCardCouponModel> coupons = this.bea01Service.GetVIPCardList(new { cardNo })?.cardlist?.FirstOrDefault()?.couponInfos;
                if (coupons == null || coupons.Count == 0)
                {
                    return;
                }
                List<CouponModel> usable = this.bea01Service.GetCoupList(new { cardNo })?.couplist ?? new List<CouponModel>();
                // Each coupon's face value is taken from the GetCoupList entry with the same
                // coupId. A coupon with no match passes a null amount to ToDecimal.
                coupons.ForEach(c => c.FMoney = (usable.FirstOrDefault(u => u.coupId == c.coupId)?.amount).ToDecimal());
                // VIPCouponInfo is cleared before the dialog opens, so a result left from an
                // earlier card cannot be read as this selection.
                Common.Session.Set("VIPCouponInfo", null);
                Common.Session.Set("DuePayMoney", (decimal)this.UnpaidAmount);
                Common.Session.Set("CashName", Common.Global.UserName);
                new VIPCardCouponView(coupons, new Dictionary<string, object> { { "cardNo", cardNo }, { "Price", 1 } }) { Owner = Window.GetWindow(this.operatorView) }.ShowDialog();
                var used = Common.Session.Get<ImpGoodsPayDiscountResult>("VIPCouponInfo");
                if (used != null)
                {
                    // Only coupons with a positive use count become discounts.
                    foreach (VIPCardPay.MemberCoupon c in ((IEnumerable<VIPCardPay.MemberCoupon>)used.Data["List"]).Where(c => c.UseCount > 0))
                    {
                        // Example: a face value of 20 used 3 times gives one discount of 60,
                        // written to amount, discAmt and discAmount.
                        double total = (double)(c.model.FMoney * c.UseCount);
                        this.SourceDisc.Add(new DiscViewModel(new DiscModel { discType = 2, discName = "会员卡券", postion = 1, id = c.model.FCouponID, discNum = c.UseCount, amount = total, discAmt = total, discAmount = total }));
                    }
                }
            }
            catch (BnException ex)
            {
                this.ShowErrMsg(ex.Message);
            }
        }

        /// <summary>
        /// 加入一笔支付: 支付金额不多于未付, 收款 (amount) 为输入的金额
        /// </summary>
        public PayViewModel AddPay(PayMethodModel m, double received, double unpaid, string cardId = null)
        {
            // BillMoney.Pay decides the stored amounts from received and unpaid. This method adds
            // only the change handling.
            PayViewModel pay = this.AddPayModel(BillMoney.Pay(m, received, unpaid, cardId));
            // Only when more was received than was unpaid is the change added to TotalMoney,
            // rounded to two places, and shown. For example, 100 received against 80 unpaid takes
            // this path, while an exact or short payment skips it.
            if (received > unpaid)
            {
                this.TotalMoney = Math.Round(this.TotalMoney + BillMoney.Change(pay), 2);
                new GiveChangeView(BillMoney.Change(pay)) { Owner = Window.GetWindow(this.operatorView) }.ShowDialog();
            }
            return pay;
        }

        /// <summary>
        /// 挂账 (代码以 07 起头的支付方式): 购物金付款窗口, 购物金来自 GetCreditList; m 为空时用第一个挂账方式
        /// </summary>
        public void OpenCreditPay(PayMethodModel m)
        {
            // With no method passed, the first credit method in the loaded list is used. An
            // unloaded list gives null and the message below.
            m = m ?? this.SourcePayMethod?.Select(p => p.paymethodModel).FirstOrDefault(p => p.payType != null && p.payType.StartsWith("07"));
            if (m == null)
            {
                this.ShowErrMsg("没有挂账支付方式");
                return;
            }
            try
            {
                // Credits are looked up by the first bill's card number. A null reply or a null
                // list leaves SourceCredit empty.
                var res = this.bea01Service.GetCreditList(new { cardNo = this.SourceHandBill?.FirstOrDefault()?.CardNoShow });
                this.SourceCredit = new ObservableCollection<CreditPay.CreditViewModel>((res?.creditCustList ?? new List<Models.CreditPay.CreditModel>()).Select(c => new CreditPay.CreditViewModel(c)));
            }
            catch (BnException ex)
            {
                this.ShowErrMsg(ex.Message);
                // A failed lookup stops here, before the credit window opens.
                return;
            }
            // These values feed the credit window. Discount is the bill discount plus every added
            // discount, the real amount starts at zero, and paid is the sum of the added payments.
            this.DiscMoney = (this.TotalInfo?.discAmount ?? 0) + (this.SourceDisc?.Sum(d => d.DiscAmt) ?? 0);
            this.RealMoney = 0;
            this.UnpaidMoney = this.UnpaidAmount;
            this.PaidMoney = this.SourcePay?.Sum(p => p.Total) ?? 0;
            var view = new CreditPayView(m, new Dictionary<string, object>(), this) { Owner = Window.GetWindow(this.operatorView) };
            ((CreditPay.CreditPayViewModel)view.DataContext).TotalMoney = this.TotalInfo?.totalAmount ?? 0;//挂账窗口显示的消费 (TotalMoney 本身为找零)
            view.ShowDialog();
        }

        /// <summary>
        /// 挂账的购物金
        /// </summary>
        public ObservableCollection<CreditPay.CreditViewModel> SourceCredit { get; set; } = new ObservableCollection<CreditPay.CreditViewModel>();

        /// <summary>
        /// 挂账窗口中的优惠与实收
        /// </summary>
        public double DiscMoney { get; set; }
        public double RealMoney { get; set; }

        /// <summary>
        /// 挂账日期
        /// </summary>
        public string ExamDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd");

        /// <summary>
        /// 本机单号的流水 (设定 BEA01_OrderSN 记下的值)
        /// </summary>
        public int orderSN { get; set; } = int.TryParse(System.Configuration.ConfigurationManager.AppSettings["BEA01_OrderSN"], out int sn) ? sn : 0;

        /// <summary>
        /// Writes orderSN into the executable's config file by removing and re-adding the key,
        /// which also creates the key if it was missing. The orderSN initializer reads this key at
        /// construction and falls back to 0 when the key is missing or not a number.
        /// </summary>
        public void SaveOrUpdateOrderSN()
        {
            var config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove("BEA01_OrderSN");
            config.AppSettings.Settings.Add("BEA01_OrderSN", this.orderSN.ToString());
            config.Save();
        }

        /// <summary>
        /// 挂账付出的支付方式: 加入即成为一笔支付
        /// </summary>
        public PayMethodList PayMethodList => new PayMethodList(this);

        /// <summary>
        /// 挂账后的去向: 付清后或须续付时关闭挂账窗口
        /// </summary>
        public DataModel.ShowViewType ShowViewContent
        {
            get => this.showViewContent;
            set
            {
                this.showViewContent = value;
                // Setting any value, even the current one, closes every open CreditPayView. The
                // windows are copied to a list first because closing a window changes
                // Application.Current.Windows.
                foreach (Window w in Application.Current.Windows.OfType<CreditPayView>().ToList())
                {
                    w.Close();
                }
            }
        }

        private DataModel.ShowViewType showViewContent;

        /// <summary>
        /// 结账界面
        /// </summary>
        public BillOperatorView view => this.operatorView;

        /// <summary>
        /// 离场前处理在钟的技师与房间 (DealStaffAndRoomView)
        /// </summary>
        public void OnDealStaffAndRoom()
        {
            if (this.SourceHandBill == null || this.SourceHandBill.Count == 0)
            {
                this.ShowErrMsg("请先查询手牌!");
                return;
            }
            // Card numbers come from every merged bill, but null hand-card uids are skipped, so
            // the two lists can differ in length.
            List<string> cardList = this.SourceHandBill.Select(h => h.CardNoShow).ToList();
            List<string> cardUidList = this.SourceHandBill.Select(h => h.HandUid).Where(u => u != null).ToList();
            List<DealJSStaffModel> staffList;
            List<DealRoomModel> roomList;
            // The dialog opens only when getOnServerList reports success. A new empty list is
            // passed for the third list argument in both calls.
            if (this.getOnServerList(cardList, cardUidList, new List<string>(), out staffList, out roomList))
            {
                new DealStaffAndRoomView(staffList, roomList, cardList, cardUidList, new List<string>()) { Owner = Window.GetWindow(this.operatorView) }.ShowDialog();
            }
        }

        /// <summary>
        /// 会员卡区
        /// </summary>
        public FrameworkElement _newCardView { get; } = new System.Windows.Controls.ContentControl { DataContext = new NewCardViewModel() };

        /// <summary>
        /// 储值区
        /// </summary>
        public RechargeAreaViewModel _recharge { get; } = new RechargeAreaViewModel();

        /// <summary>
        /// 界面所在的层 (0 账单)
        /// </summary>
        public int HierarchicalSwitch { get; set; }

        /// <summary>
        /// 强制注销: 清空当前账单
        /// </summary>
        public void forceCanceloperator()
        {
            this.CleanUIData();
        }

        /// <summary>
        /// 在忙碌遮罩下于后台执行
        /// </summary>
        public Task CallProgressDlg(Action action, string msg = null)
        {
            // The loading mask is shown synchronously on the UI thread before the work starts. The
            // finally block removes it even when the action throws.
            this.Dispatcher.Invoke(UIHelper.ShowLoading);
            return Task.Run(() =>
            {
                try
                {
                    // The action runs off the UI thread, so anything it shows must go through
                    // Dispatcher.
                    action();
                }
                catch (Exception ex)
                {
                    // Every exception is logged under msg, or under the default label when msg is
                    // null, and its message is shown. The action's exception therefore does not
                    // fault the returned task.
                    BN_Utils.LogHelper.Error(msg ?? "结账", ex);
                    this.Dispatcher.Invoke(() => this.ShowErrMsg(ex.Message));
                }
                finally
                {
                    this.Dispatcher.Invoke(UIHelper.CloseLoading);
                }
            });
        }

        /// <summary>
        /// 提示框
        /// </summary>
        public void CallTipMsgDlg(string msg, MsgBoxButtonType button, MsgBoxImageType image)
        {
            // Only the error image changes the title. OkCancel maps to OK and Cancel, anything
            // else to OK alone. The chosen button is not returned.
            this.Dispatcher.Invoke(() => MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, image == MsgBoxImageType.Error ? "错误" : "提示",
                button == MsgBoxButtonType.OkCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK));
        }
    }

    /// <summary>
    /// 挂账付出的支付方式: 每加入一个即加入一笔支付 (返回该支付)
    /// </summary>
    public class PayMethodList
    {
        private readonly BillOperatorViewModel owner;

        public PayMethodList(BillOperatorViewModel owner)
        {
            this.owner = owner;
        }

        public PayViewModel Add(PayMethodModel method)
        {
            // The amount is passed as both received and unpaid, so this path never produces
            // change.
            return this.owner.AddPay(method, method.PayAmount, method.PayAmount);
        }
    }

    public static class DataModel
    {
        /// <summary>
        /// 付款后的界面: 显示发票 (已付清), 选择支付方式 (须续付)
        /// </summary>
        public enum ShowViewType
        {
            ChoosePayMethod,
            ShowInvoice
        }
    }

    /// <summary>
    /// 锁定优惠的代码
    /// </summary>
    public static class OperationConstant
    {
        /// <summary>
        /// 这些优惠类型锁定后不能删除 (App.config appSettings "BEA01_LockedDiscCodes", 逗号分隔)
        /// </summary>
        public static readonly List<string> LockedDiscFlagCode = new List<string>(
            (System.Configuration.ConfigurationManager.AppSettings["BEA01_LockedDiscCodes"] ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
    }

    public enum MsgBoxButtonType
    {
        Ok,
        OkCancel
    }

    public enum MsgBoxImageType
    {
        Information,
        Error
    }
}

/*
 * Dispatches the checkout screen's extra functions by name and implements coupon, e-coupon,
 * QR-code and deposit payments, group-card merging, item staff changes and service evaluation.
 * OnMoreFunc first handles the functions that need no bill, then requires a bill and routes the
 * rest. Most of them open through ShowOwned, which shows each window modally, owned by the
 * checkout window. The payment helpers find their method with FindPayMethod, cap each amount at
 * UnpaidAmount as read at that moment, and add it through AddPayModel, which publishes a
 * payment-changed event. Group cards are merged through AddBill, which also adds their totals into
 * TotalInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BEA01.Dto;
using BEA01.Iservices;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.ServiceEval;
using BEA01.ViewModels.Coupons;
using BEA01.ViewModels.ECoupons;
using BEA01.Views;
using BEA01.Views.CreditReturn;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Utils.Utils.HandCard;
using DepositModel = BEA01.Models.DepositPay.DepositModel;

namespace BEA01.ViewModels.BillOperator
{
    /// <summary>
    /// 结账界面的更多功能: 券与扫码等支付, 组卡, 并单明细, 单项优惠, 后台窗口
    /// </summary>
    public partial class BillOperatorViewModel
    {
        /// <summary>
        /// 更多功能 (参数为功能名)
        /// </summary>
        public DelegateCommand OnMoreFuncCommand => new DelegateCommand(o => this.OnMoreFunc(o as string));

        public void OnMoreFunc(string name)
        {
            // Functions in this first switch open without a loaded bill. Any other name falls
            // through to the bill check.
            switch (name)
            {
                case "收银报表": this.ShowOwned(new CashierReportView()); return;
                case "线上支付异常": this.ShowOwned(new ExceptPayTransactionView()); return;
                case "取消转账": this.ShowOwned(new ReTransferView()); return;
                case "员工查询": this.ShowOwned(new StaffSearchView("员工查询")); return;
                case "挂账还款": this.ShowOwned(new CreditReturnView()); return;
                case "账单查询": this.ShowOwned(new QueryBillView()); return;
            }
            HandCardBillDetaiViewModel bill = this.SourceHandBill?.FirstOrDefault();
            if (bill == null)
            {
                this.ShowErrMsg("请先查询手牌!");
                return;
            }
            // This is the first order item of the first bill and may be null. Only the parking
            // ticket uses it, passing its orderId twice.
            OrderItemModel item = bill.OrderList?.FirstOrDefault()?.OrderItem;
            switch (name)
            {
                case "优惠券": this.OpenCoupons(); break;
                case "电子券": this.OpenECoupons(); break;
                case "扫码支付": this.OpenQRCodePay(); break;
                case "押金支付": this.OpenDepositPay(); break;
                case "组卡": this.OpenGroupCards(bill.CardNoShow); break;
                case "并单明细": this.ShowOwned(new MegerOrderView(this.SourceHandBill.Select(h => h.CardNoShow).ToList())); break;
                case "单项优惠":
                    if (this.CurrentClickSelectItemVM == null)
                    {
                        this.ShowErrMsg("请先选择项目");
                        return;
                    }
                    this.ShowOwned(new SingleItemDiscView(this.CurrentClickSelectItemVM, this.CurrentClickSelectItemVM.OrderItem));
                    break;
                // After clearing or rewriting a card, SetReadMode puts the reader back into read
                // mode once the modal window has closed.
                case "清卡": this.ShowOwned(new ClearCardView(bill.CardId)); ActDllHandler.SetReadMode(this); break;
                case "重写手牌": this.ShowOwned(new RewriteHandCardView(new Dictionary<string, string> { { bill.CardNoShow, bill.CardId } })); ActDllHandler.SetReadMode(this); break;
                case "停车票": this.ShowOwned(new ParkingTicketView(item?.orderId, item?.orderId)); break;
                case "评价": this.OpenServiceEval(bill.CardNoShow); break;
                case "确认开单": this.ShowOwned(new ConfirmingOrderView(this, 0)); break;
                case "转账": this.ShowOwned(new TransferView(this.SourceHandBill.ToList())); break;
                case "更换项目":
                    if (this.CurrentClickSelectItemVM == null)
                    {
                        this.ShowErrMsg("请先选择项目");
                        return;
                    }
                    // The static ChangeItem.BIllModel.Inst is filled with the bill's items, its
                    // start time formatted as yyyy-MM-dd HH:mm:ss and its card id before the
                    // change view is created.
                    ChangeItem.BIllModel.Inst = new ChangeItem.BIllModel { 订单商品 = bill.UpdateItemModelList, 下单时间 = bill.BeginTime.ToString("yyyy-MM-dd HH:mm:ss"), CardId = bill.CardId };
                    this.ShowOwned(new ChangeItemView(this.CurrentClickSelectItemVM.OrderItem));
                    break;
                case "更换员工":
                    if (this.CurrentClickSelectItemVM == null)
                    {
                        this.ShowErrMsg("请先选择项目");
                        return;
                    }
                    this.ChangeItemStaff(bill, this.CurrentClickSelectItemVM.OrderItem);
                    break;
            }
        }

        /// <summary>
        /// 更换单项的员工 (成就人): 员工查询中选定的员工 (ChgTpStaff), 成功后重新读取账单
        /// </summary>
        public void ChangeItemStaff(HandCardBillDetaiViewModel bill, OrderItemModel item)
        {
            var dialog = new BN_Base.Views.StaffSearchView("更换员工");
            // ChgTpStaff runs only when the staff dialog returns true. SelectDiscFunc runs only
            // when ChgTpStaff also succeeds.
            if (this.ShowOwned(dialog) == true && this.ChgTpStaff(bill.CardId, dialog.staffId, item.orderId))
            {
                this.SelectDiscFunc();
            }
        }

        /// <summary>
        /// 名字含 key 的支付方式 (没有时为该名字的支付方式)
        /// </summary>
        public PayMethodModel FindPayMethod(string key)
        {
            // The first method whose name contains key is returned. The key used by OpenCoupons is
            // contained in the e-coupon key, so for it whichever matching method comes first in
            // the list is chosen. With no match, or no methods loaded, a new model with only its
            // name set is returned, so its payType and id are null.
            return this.SourcePayMethod?.Select(p => p.paymethodModel).FirstOrDefault(p => p.name != null && p.name.Contains(key))
                ?? new PayMethodModel { name = key };
        }

        /// <summary>
        /// 加入一笔支付 (不找零)
        /// </summary>
        public PayViewModel AddPayModel(PayModel model)
        {
            // The payment is not put into any list here. It is only published with IsAdd true, and
            // subscribers of the event decide what to do with it.
            var pay = new PayViewModel(this, model);
            this.operatorView.EventAggregator.GetEvent<PaymentChangedChangedEventHandler>().Publish(new PaymentChangedEventModel { IsAdd = true, PayModel = pay });
            return pay;
        }

        /// <summary>
        /// 纸质优惠券: 选中的券各为一笔支付 (券面额 × 张数, 不多于未付; 券不找零)
        /// </summary>
        public void OpenCoupons()
        {
            PayMethodModel m = this.FindPayMethod("券");
            var view = new CouponsView(new Dictionary<string, object> { { "cardNo", this.SourceHandBill[0].CardNoShow }, { "tenantIdBill", "" }, { "chnCompId", "" }, { "assignStoreCode", "" } }, m.id);
            // Nothing is added unless the dialog returns true.
            if (this.ShowOwned(view) != true)
            {
                return;
            }
            foreach (CouponDetailViewModel c in (view.payRes as List<CouponDetailViewModel>) ?? new List<CouponDetailViewModel>())
            {
                // Example: a coupon of 50 used 3 times with 120 unpaid gives min(150, 120) = 120.
                // An unparseable amount gives 0. UnpaidAmount is read again for each coupon.
                double total = Math.Min(double.TryParse(c.couponModel.amount, out double price) ? price * c.CouponNum : 0, this.UnpaidAmount);
                // The amount is stored both as text and as payAmount. The coupon count is stored
                // as text in num.
                this.AddPayModel(new PayModel { payType = m.payType, payName = c.couponModel.coupName, typeName = m.type, coupId = c.couponModel.coupId, num = c.CouponNum.ToString(), amount = total.ToString(), payAmount = total });
            }
        }

        /// <summary>
        /// 电子券 (扫码核对): 选中的券各为一笔支付 (不多于未付; 券不找零)
        /// </summary>
        public void OpenECoupons()
        {
            PayMethodModel m = this.FindPayMethod("电子券");
            var view = new ECouponsView(new Dictionary<string, object> { { "cardNo", this.SourceHandBill[0].CardNoShow } }, m.id, this.SourcePay);
            if (this.ShowOwned(view) != true)
            {
                return;
            }
            foreach (ECouponDetailViewModel c in (view.payRes as List<ECouponDetailViewModel>) ?? new List<ECouponDetailViewModel>())
            {
                // Each e-coupon counts as one and is capped at the unpaid amount read for it. Its
                // barcode is stored as coupId.
                double total = Math.Min(c.modle.amt, this.UnpaidAmount);
                this.AddPayModel(new PayModel { payType = m.payType, payName = c.modle.name, typeName = m.type, coupId = c.modle.barCode, num = "1", amount = total.ToString(), payAmount = total });
            }
        }

        /// <summary>
        /// 扫码支付: 扫到付款码后提交 (GetOnlinePayInfo), 成功即为未付金额的一笔支付
        /// </summary>
        public void OpenQRCodePay()
        {
            PayMethodModel m = this.FindPayMethod("扫码");
            // The unpaid amount is fixed here and used both in the request and as the payment
            // amount.
            double unpaid = this.UnpaidAmount;
            var req = new Dictionary<string, object> { { "cardNo", this.SourceHandBill[0].CardNoShow }, { "payType", m.payType }, { "amount", unpaid } };
            // The request dictionary is shared with the dialogs. After the QR dialog returns true,
            // a code key must be present, or nothing is paid.
            if (this.ShowOwned(new QRCodePayView(req)) != true || !req.ContainsKey("code"))
            {
                return;
            }
            var paying = new PayingView(req);
            if (this.ShowOwned(paying) == true)
            {
                // outTradeNo comes from the paying dialog's result and terminalTrace from the
                // scanned code.
                this.AddPayModel(new PayModel { payType = m.payType, payName = m.name, typeName = m.type, outTradeNo = paying.payRes?.ToString(), terminalTrace = req["code"].ToString(), amount = unpaid.ToString(), payAmount = unpaid });
            }
        }

        /// <summary>
        /// 押金支付: 选中的押金为一笔支付 (不多于未付, 余下的仍为押金)
        /// </summary>
        public void OpenDepositPay()
        {
            PayMethodModel m = this.FindPayMethod("押金");
            // Card ids come from every merged bill; null room uids are skipped.
            var view = new DepositPayView(this.SourceHandBill.Select(h => h.CardId).ToList(), this.SourceHandBill.Select(h => h.RoomUidShow).Where(u => u != null).ToList());
            // Only a true result whose payRes is a DepositModel adds a payment.
            if (this.ShowOwned(view) == true && view.payRes is DepositModel d)
            {
                // Example: a deposit of 500 with 320 unpaid gives a payment of 320. The deposit's
                // name is used when present, otherwise the method name.
                double total = Math.Min(d.payAmount, this.UnpaidAmount);
                this.AddPayModel(new PayModel { payType = m.payType, payName = d.pmName ?? m.name, typeName = m.type, hardOrderDepositId = d.id, amount = total.ToString(), payAmount = total });
            }
        }

        /// <summary>
        /// 同组的手牌 (GetGroupRoomCard): 选中的手牌的账单 (GetOrderListByCardNoOrUid) 并入结账
        /// </summary>
        public void OpenGroupCards(string cardNo)
        {
            List<Models.GroupCards.RoomModel> roomList;
            // The group dialog opens only when GetGroupCards succeeds and returns at least one
            // room.
            if (this.GetGroupCards(cardNo, "", "", out roomList) && roomList != null && roomList.Count > 0)
            {
                var view = new GroupCardView(roomList);
                if (this.ShowOwned(view) != true)
                {
                    return;
                }
                try
                {
                    // Cards already on the bill list are skipped by CardId, and null bills are
                    // dropped. ToList runs every GetOrderList call before ForEach adds any bill,
                    // so a BnException during fetching adds none of them.
                    view.cardInfoList.Where(c => !this.SourceHandBill.Any(h => h.CardId == c.cardId))
                        .Select(c => this.GetOrderList(c.cardId, c.cardNo, c.cardUid)).Where(info => info != null).ToList().ForEach(this.AddBill);
                }
                catch (BnException ex)
                {
                    this.ShowErrMsg(ex.Message);
                }
            }
        }

        /// <summary>
        /// 并入一张账单 (组卡、组房): 加入账单列表, 合计加上它的合计
        /// </summary>
        public void AddBill(OrderInfo info)
        {
            // The bill is appended, and TotalInfo becomes BillMoney.Sum of the old total and this
            // bill's total. Calling AddBill twice for the same bill counts it twice.
            this.SourceHandBill.Add(new HandCardBillDetaiViewModel(this, info));
            this.TotalInfo = BillMoney.Sum(this.TotalInfo, BEA01ServiceExtensions.ToTotalInfo(info));
        }

        /// <summary>
        /// 评价技师服务: 手牌未评价的服务 (GetNotAssessItemByHardCard)
        /// </summary>
        public void OpenServiceEval(string cardNo)
        {
            try
            {
                ServiceEvalModel model = this.bea01Service.GetNotAssessItemByHardCard(new { cardNo });
                // A null reply means there is nothing left to evaluate, and a message is shown
                // instead of the window.
                if (model == null)
                {
                    this.ShowErrMsg("没有待评价的服务");
                    return;
                }
                this.ShowOwned(new ServiceEvalView(model));
            }
            catch (BnException ex)
            {
                this.ShowErrMsg(ex.Message);
            }
        }

        /// <summary>
        /// Sets the owner to the checkout window before ShowDialog and returns its result. Callers
        /// compare the result with true, so null and false both count as not confirmed.
        /// </summary>
        private bool? ShowOwned(Window window)
        {
            window.Owner = Window.GetWindow(this.operatorView);
            return window.ShowDialog();
        }
    }
}

/*
 * Runs the takeout checkout. OpenAccount sends the ordered lines to the settle service and reports
 * stock or limit problems, or else stores the result in SettleInfo and lists the payment methods.
 * Choosing a method calls OnSelectPayMethod, which builds a bill with CreateTab and opens the
 * no-hand-card confirmation dialog. Only a confirmed dialog clears the order and SettleInfo; a
 * cancelled one keeps both for another try.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BEA01.Iservices.BEA01Service;
using BEA01.Models.BillOperatorModel;
using BN_Base.Comm;
using BN_Base.Net;
using BN_Utils.Utils.Printer;
using BTakeOutCtrl.ViewModels;
using TakeOutCtrl.Dto;
using TakeOutCtrl.Views;

namespace TakeOutCtrl.ViewModels
{
    /// <summary>
    /// 结账: 网关结账, 选支付方式, 确认下单 (无手牌) 并打印账单
    /// </summary>
    public partial class TakeoutMainViewModel
    {
        private WmSettleAccountRes _settleInfo;
        private ObservableCollection<PaymethodViewModel> _sourcePayMethods = new ObservableCollection<PaymethodViewModel>();

        /// <summary>
        /// 网关的结账结果
        /// </summary>
        public WmSettleAccountRes SettleInfo
        {
            get { return _settleInfo; }
            set { SetProperty(ref _settleInfo, value); }
        }

        public ObservableCollection<PaymethodViewModel> SourcePayMethods
        {
            get { return _sourcePayMethods; }
            set { SetProperty(ref _sourcePayMethods, value); }
        }

        /// <summary>
        /// 点单明细交给网关结账 (IWmCtrlService.SettleAccount); 库存不足或超出限量时提示, 否则列出支付方式
        /// </summary>
        partial void OpenAccount()
        {
            // An empty order stops here with a prompt, before any service call.
            if (SourceItems.Count == 0)
            {
                ShowErr("请先点单");
                return;
            }
            try
            {
                var req = new WmSettleAccountReq { areaId = SelectArea?.areaId, orderInfos = SourceItems.Select(i => i.model).ToList() };
                // The service returns a plain object, so it is serialized and read back to get a
                // typed WmSettleAccountRes.
                var res = JsonUtil.str2Obj<WmSettleAccountRes>(JsonUtil.obj2Str(_dataService.SettleAccount(req)));
                // Stock errors are checked before limit errors. Each one names the ordered line
                // with the same itemId, or is blank if none matches, followed by its remaining
                // stock.
                if (res?.itemStoreNumErrors?.Count > 0)
                {
                    ShowErr("库存不足: " + string.Join(", ", res.itemStoreNumErrors.Select(e => SourceItems.FirstOrDefault(i => i.model.itemId == e.itemId)?.model.itemName + " 余 " + e.storeNum)));
                    return;
                }
                if (res?.itemValOutLimitList?.Count > 0)
                {
                    ShowErr("超出限量: " + string.Join(", ", res.itemValOutLimitList.Select(v => v.itemName + " 限 " + v.limitNum)));
                    return;
                }
                SettleInfo = res;
                // A null result gives an empty list, and so an empty method panel that is still
                // shown.
                List<PayMethodModel> methods = new BEA01Service().GetPaymentMethods(new { }) ?? new List<PayMethodModel>();
                SourcePayMethods = new ObservableCollection<PaymethodViewModel>(methods.Select(m => new PaymethodViewModel(this) { paymethodModel = m, PayName = m.name }));
                ErrMessage = string.Empty;
                IsShowPayMethods = true;
            }
            catch (BnException ex)
            {
                // Only BnException is shown here. Other exceptions leave OpenAccount.
                ShowErr(ex.Message);
            }
        }

        /// <summary>
        /// 账单: 结账结果的明细与金额 (无结果时为本界面的点单), 所选的支付方式
        /// </summary>
        public TabModel CreateTab(PaymethodViewModel method)
        {
            // Without a settle result, the lines and amounts fall back to this screen's own items
            // and totals. With one, each missing total still falls back to its own screen value.
            List<Models.WmItemModel> lines = SettleInfo?.orderInfos ?? SourceItems.Select(i => i.model).ToList();
            return new TabModel
            {
                orderId = Convert.ToString(lines.FirstOrDefault()?.orderId),
                items = lines.Select(l => new TabItemModel { itemName = l.itemName, num = l.num, price = l.price, amount = l.payAmount }).ToList(),
                totalAmount = SettleInfo?.totalInfo?.totalAmount ?? TotalAmount,
                discAmount = SettleInfo?.totalInfo?.discAmount ?? DiscAmount,
                payAmount = SettleInfo?.totalInfo?.noPayAmount ?? PayAmount,
                payType = method.paymethodModel?.payType,
                payName = method.PayName
            };
        }

        /// <summary>
        /// 选支付方式: 确认下单 (无手牌) 并打印账单; 确认后清空点单
        /// </summary>
        public void OnSelectPayMethod(PaymethodViewModel method)
        {
            // The panel is hidden before the dialog opens, so after a cancel it stays hidden until
            // OpenAccount runs again.
            IsShowPayMethods = false;
            var param = new Dictionary<string, object> { { "TabInfo", CreateTab(method) } };
            if (new ConfirmNoHandCardOrderView(param).ShowDialog() == true)
            {
                SourceItems.Clear();
                SettleInfo = null;
                UpdateTotal();
            }
        }
    }
}

/*
 * Confirms a pending send order from a WPF dialog, then prints it and records it. ConfirmOrder
 * first makes sure an operator is loaded and that the service accepts the order as valid. It then
 * claims the order in the shared ShopContext.SendOrderDic under a composite key and sends a print
 * job to the shop's printers. A print that fails completely cancels the settlement, and a partly
 * failed print only warns the user. ShowErrMsg re-enables the confirm button that ConfirmOrder
 * disables, so a rejected attempt can be retried.
 */
using BEA01.Dto;
using BEA01.Iservices;
using BEA01.Models;
using BEA01.Models.BillOperatorModel;
using BEA01.Views;
using BN_Base;
using BN_Base.Commands;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace BEA01.ViewModels.BillOperator
{
    public partial class ConfirmingOrderViewModel
    {
        private IBEA01Service bea01Service { get; set; }

        /// <summary>
        /// The dialog this model drives; ConfirmOrder and ShowErrMsg toggle its ButtonConfirm.
        /// </summary>
        public ConfirmingOrderView view { get; set; }

        private DelegateCommand _onCancelPay;


        /// <summary>
        /// 确认订单
        /// </summary>
        /// <param name="view"></param>
        /// <param name="typeId"></param>
        public ConfirmingOrderViewModel(ConfirmingOrderView view, object typeId = null)
        {
            this.view = view;

            this.OnCancelPayCommand = new DelegateCommand();
            // Cancelling only hides the dialog; no order or settlement state is touched.
            this.OnCancelPayCommand.ExecuteAction = new Action<object>((obj) =>
            {
                view.HideWindow();

            });

            this.typeId = typeId;
            bea01Service = new BEA01.Iservices.BEA01Service.BEA01Service();


        }


        public DelegateCommand OnCancelPayCommand
        {
            get
            {
                return this._onCancelPay;
            }
            set
            {
                this._onCancelPay = value;
            }
        }

        /// <summary>
        /// Used both as a string OrderId and, when cancelling, cast with (int), so it must hold a
        /// boxed int for the cancel path to work.
        /// </summary>
        public object typeId { get; set; }

        public async void ConfirmOrder()
        {
            // A missing operator, or one whose DB_STATE is -1, is reloaded from the remote service
            // by OpenId before anything else runs.
            if (ShopContext.Instance.SelectOperator == null || ShopContext.Instance.SelectOperator.DB_STATE == -1)
            {
                cn.bc.BCA01.BCA01 obj = new cn.bc.BCA01.BCA01();
                obj.Init(ShopContext.serverUrl, ShopContext.connId);
                var orderRes = await obj.Get_operator(new cn.bc.BCA01.Dto.RemoteGetOperatorReq
                {
                    openId = ShopContext.Instance.OpenId
                });
                // Any code other than 1 counts as failure and stops the confirmation before the
                // order is checked.
                if (orderRes.code != 1)
                {
                    this.ShowErrMsg(orderRes.message);
                    return;
                }
                ShopContext.Instance.SelectOperator = orderRes;
            }


            //校验订单是否已出库
            var checkRes = await this.bea01Service.Cashier_CheckValidOrder(new Enums.CheckValidOrderType()
            {
                OrderId = this.typeId.ToString()
            });
            // Only the exact text "success" passes; any other reply is shown to the user as the
            // error message.
            if (!string.Equals(checkRes, "success"))
            {
                this.ShowErrMsg(checkRes);
                return;
            }

            // Disabled from here on; only ShowErrMsg turns it back on, so the success and
            // partial-print paths leave it disabled.
            this.view.ButtonConfirm.IsEnabled = false;


            Dictionary<string, object> sendOrderResAryItemTemp;
            Dictionary<string, object> orderItemUserAryItem;
            sendOrderResAryItemTemp = new Dictionary<string, object>();
            sendOrderResAryItemTemp = ShopContext.Instance.SelectSendOrder.resAry[0] as Dictionary<string, object>;
            orderItemUserAryItem = new Dictionary<string, object>();
            orderItemUserAryItem = ShopContext.Instance.SelectSendOrder.itemUserAry[0] as Dictionary<string, object>;
            // The accNo of every entry tagged "vip" is written into the first user entry, so the
            // last vip entry wins and its account goes into the key.
            foreach (Dictionary<string, object> itemUserAry in ShopContext.Instance.SelectSendOrder.itemUserAry)
            {
                if (itemUserAry["tag"].ToString() == "vip")
                {
                    orderItemUserAryItem["accNo"] = itemUserAry["accNo"].ToString();
                }
            }

            // For example, typeId 7, accNo A1 and sourceIn 2 give the key "7_A1_2".
            string key = sendOrderResAryItemTemp["typeId"] + "_" + orderItemUserAryItem["accNo"] + "_" + sendOrderResAryItemTemp["sourceIn"];
            Thread.Sleep(50);
            // TryAdd fails when the key is already present, and the method then ends without
            // printing. This stops the same order from being printed twice.
            if (ShopContext.SendOrderDic.TryAdd(key, ShopContext.Instance.SelectSendOrder))
            {
                if (ShopContext.Instance.SelectShop == null)
                {
                    // Falls back to a fixed shop from ListShop when no shop is selected;
                    // printTimeout.Value below must then be set on that shop.
                    ShopContext.Instance.SelectShop = ShopContext.ListShop.FirstOrDefault(x => x.shopId == 25931118);
                }
                //组合订单打印前缀
                List<OrderItemModel> modelItemList = ShopContext.Instance.SelectSendOrder.itemList;
                List<string> itemPrintPrefixs = new List<string>();
                if (modelItemList != null && modelItemList.Count > 0)
                {
                    // Only non-empty item prefixes are passed on, together with the shop's own
                    // prefix.
                    foreach (OrderItemModel item in modelItemList)
                    {
                        if (!string.IsNullOrEmpty(item.ztatPrintNoPrefix))
                        {
                            itemPrintPrefixs.Add(item.ztatPrintNoPrefix);
                        }
                    }
                }
                cn.bc.BCA01.BCA01 bCA01 = new cn.bc.BCA01.BCA01();
                bCA01.Init(ShopContext.serverUrl, ShopContext.connId);
                var time_span = TimeSpan.FromSeconds(ShopContext.Instance.SelectShop.printTimeout.Value);
                var printRes = await bCA01.Gen_PrintOrder(ShopContext.Instance.OpenId, ShopContext.Instance.SelectSendOrder.SettleId.ToString(), ShopContext.Instance.SelectShop.macKeys, ShopContext.Instance.SelectShop.printTimes, time_span, ShopContext.MultiplePrintKey, ShopContext.Instance.SelectShop.ztatPrintNoPrefix, itemPrintPrefixs, ShopContext.Instance.SelectShop.paperType, ShopContext.Instance.SelectShop.ztatPrintNoMakerType);
                // No printer succeeded, so the settlement is cancelled with a
                // printer-not-responding reason. Execution then still reaches
                // ContinuePrintWorkspaceOrder below.
                if (printRes.successMacKeys.Length == 0)
                {
                    cn.bc.BCA01.Dto.RemoteCancelSettleReq remoteCancelSettleReq = new cn.bc.BCA01.Dto.RemoteCancelSettleReq();
                    remoteCancelSettleReq.openId = ShopContext.Instance.OpenId;
                    remoteCancelSettleReq.settleId = ShopContext.Instance.SelectSendOrder.SettleId.ToString();
                    remoteCancelSettleReq.reason = "打印机无响应";
                    remoteCancelSettleReq.typeId = (int)typeId;
                    var cancelRes = await bCA01.Sale_CancelSettle(remoteCancelSettleReq);
                    this.ShowErrMsg("打印机无响应，订单取消！");
                }
                else if (printRes.successMacKeys.Length > 0 && printRes.successMacKeys.Length < ShopContext.Instance.SelectShop.macKeys.Length)
                {
                    string str = "";
                    // For successes ["1","3"] the loop builds ",1,3", and TrimStart gives "1,3".
                    // Only the first failed key from macKeys is named in the message.
                    for (int i = 0; i < printRes.successMacKeys.Length; i++)
                    {
                        str = str + "," + printRes.successMacKeys[i];
                    }
                    string rtext = str.TrimStart(',') + "号打印机打印成功，" + (from d in ShopContext.Instance.SelectShop.macKeys where !printRes.successMacKeys.Contains(d) select d).ToList().FirstOrDefault().ToString() + "打印失败！";
                    MessageBox.Show(rtext, "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // A partial print returns early, so the workspace print queue is not
                    // continued.
                    return;
                }
                ShopContext.Instance.CheckPrint.ContinuePrintWorkspaceOrder();

            }

        }

        /// <summary>
        /// Re-enables the confirm button before showing the dialog. The dialog callback is empty,
        /// so OK and Cancel behave alike.
        /// </summary>
        private void ShowErrMsg(string msg)
        {
            this.view.ButtonConfirm.IsEnabled = true;

            MessageBoxDlg.MessageBoxDlg.Show(msg, "提示", MessageBoxButton.OKCancel, MessageBoxDlg.MessageBoxResultView.OK, MaterialDesignThemes.Wpf.PackIconKind.Null, result => { });
        }
    }
}

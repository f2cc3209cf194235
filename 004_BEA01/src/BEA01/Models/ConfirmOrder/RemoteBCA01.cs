/*
 * Serves the order-confirmation screens in three ways: it checks a request against the session,
 * prints a confirmed bill to several printers, and cancels a settlement. Gen_PrintOrder and
 * Sale_CancelSettle both find pending orders in ShopContext.SendOrderDic by comparing each order's
 * SettleId, converted to string, with the given settle id. Printing falls back to
 * ShopContext.Instance.SelectSendOrder when nothing matches. Cancelling removes every match before
 * it calls CancelBill. Get_operator compares against the connId stored by Init, so until Init runs
 * every check answers code 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BEA01.Models;
using BN_Base.Comm;
using BN_Utils;
using BN_Utils.Services;

namespace cn.bc.BCA01
{
    /// <summary>
    /// 确认开单的操作员、出品打印与撤销结算
    /// </summary>
    public class BCA01
    {
        private string serverUrl;
        private string connId;

        public void Init(string serverUrl, string connId)
        {
            this.serverUrl = serverUrl;
            this.connId = connId;
        }

        /// <summary>
        /// 会话的操作员: 已登录 (有会话) 时 code 1
        /// </summary>
        public Task<Dto.RemoteOperatorRes> Get_operator(Dto.RemoteGetOperatorReq req)
        {
            // A null or empty openId never counts as signed in; any other value must equal the
            // stored connId exactly.
            bool signedIn = !string.IsNullOrEmpty(req.openId) && req.openId == this.connId;
            return Task.FromResult(new Dto.RemoteOperatorRes { code = signedIn ? 1 : 0, message = signedIn ? string.Empty : "操作员未登录", openId = req.openId });
        }

        /// <summary>
        /// 在各打印机打印已确认的单 (printTimes 份); 超时未打完的打印机不算成功
        /// </summary>
        public async Task<Dto.RemotePrintRes> Gen_PrintOrder(string openId, string settleId, string[] macKeys, int printTimes, TimeSpan timeout, string multiplePrintKey,
            string ztatPrintNoPrefix, List<string> itemPrintPrefixs, string paperType, string ztatPrintNoMakerType)
        {
            // A pending order with a matching SettleId wins over the selected order; if both are
            // null the bill holds only the number line and a total of 0.00.
            SendOrder order = ShopContext.SendOrderDic.Values.FirstOrDefault(o => Convert.ToString(o.SettleId) == settleId) ?? ShopContext.Instance.SelectSendOrder;
            // The number is the shop prefix, then the item prefixes joined with no separator, then
            // settleId; for example "A", ["K","D"] and "123" give "单号: AKD123".
            var lines = new List<string> { "单号: " + ztatPrintNoPrefix + string.Join("", itemPrintPrefixs) + settleId };
            foreach (var item in order?.itemList ?? new List<BEA01.Models.BillOperatorModel.OrderItemModel>())
            {
                // Each item line has the name, the quantity after "x", and the amount to two
                // decimals, for example "Tea  x2  12.50".
                lines.Add(string.Format("{0}  x{1}  {2:0.00}", item.itemName, item.Quantity, item.amount));
            }
            lines.Add("合计: " + (order?.Request?.totalInfo?.totalAmount ?? 0).ToString("0.00"));
            var success = new List<string>();
            foreach (string key in macKeys)
            {
                Task print = Task.Run(() =>
                {
                    // A printTimes of zero or below still prints one copy.
                    for (int i = 0; i < Math.Max(printTimes, 1); i++)
                    {
                        BN_PrintService.Print("确认单 " + key, lines);
                    }
                });
                // Printers are handled one at a time, and each waits up to timeout, so the worst
                // case is macKeys.Length × timeout. A printer that times out is left out of the
                // result, but its task is not cancelled and may still print later.
                if (await Task.WhenAny(print, Task.Delay(timeout)) == print)
                {
                    success.Add(key);
                }
            }
            return new Dto.RemotePrintRes { successMacKeys = success.ToArray() };
        }

        /// <summary>
        /// 撤销结算 (CancelBill): 该单不再是送出中
        /// </summary>
        public Task<Dto.RemoteCancelSettleRes> Sale_CancelSettle(Dto.RemoteCancelSettleReq req)
        {
            return Task.Run(() =>
            {
                // The matches are copied to a list first and then removed by key; TryRemove does
                // nothing for a key that is already gone.
                foreach (var kv in ShopContext.SendOrderDic.Where(kv => Convert.ToString(kv.Value.SettleId) == req.settleId).ToList())
                {
                    SendOrder removed;
                    ShopContext.SendOrderDic.TryRemove(kv.Key, out removed);
                }
                // The orders are removed before CancelBill runs, so they stay removed even when
                // the cancel fails.
                try
                {
                    new BEA01.Iservices.BEA01Service.BEA01Service().CancelBill(new { orderNo = req.settleId, req.reason, req.typeId });
                    return new Dto.RemoteCancelSettleRes { code = 1 };
                }
                catch (BnException ex)
                {
                    LogHelper.Error("撤销结算 " + req.settleId, ex);
                    return new Dto.RemoteCancelSettleRes { code = 0, message = ex.Message };
                }
            });
        }
    }
}

namespace cn.bc.BCA01.Dto
{
    public class RemoteGetOperatorReq
    {
        public string openId { get; set; }
    }

    public class RemoteOperatorRes
    {
        public int code { get; set; }
        public string message { get; set; }
        public string openId { get; set; }

        /// <summary>
        /// -1: 已失效
        /// </summary>
        public int DB_STATE { get; set; }
    }

    /// <summary>
    /// The keys keep macKeys order and include only printers that finished within the timeout.
    /// </summary>
    public class RemotePrintRes
    {
        public string[] successMacKeys { get; set; }
    }

    public class RemoteCancelSettleReq
    {
        public string openId { get; set; }
        public string settleId { get; set; }
        public string reason { get; set; }
        public int typeId { get; set; }
    }

    public class RemoteCancelSettleRes
    {
        public int code { get; set; }
        public string message { get; set; }
    }
}

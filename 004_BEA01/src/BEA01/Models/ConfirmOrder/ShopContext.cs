/*
 * Holds the process-wide state for confirming orders. This includes session values read from
 * NetUtil, a concurrent dictionary of orders being sent, and a shop list built once from
 * configuration. A single Instance carries the selected operator, order and shop. BCA01 reads
 * SendOrderDic and Instance.SelectSendOrder when it prints or cancels, and PrintCheck removes the
 * selected order from the dictionary once printing is done.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using BEA01.Common;
using BEA01.Dto.request;
using BEA01.Models.BillOperatorModel;
using BN_Base.Net;

namespace BEA01.Models
{
    /// <summary>
    /// 确认开单的上下文: 操作员, 待确认 (送出) 的单, 门店的打印设定
    /// </summary>
    public class ShopContext
    {
        /// <summary>
        /// 服务地址与会话
        /// </summary>
        public static string serverUrl => NetUtil.ServerUrl;
        /// <summary>
        /// Both serverUrl and connId read NetUtil on every access, so they follow any later change
        /// of server or token.
        /// </summary>
        public static string connId => NetUtil.Token;

        /// <summary>
        /// 正在送出的单 (键: 类型_会员号_来源), 送出中的单不再送
        /// </summary>
        public static ConcurrentDictionary<string, SendOrder> SendOrderDic { get; } = new ConcurrentDictionary<string, SendOrder>();

        /// <summary>
        /// 门店 (设定)
        /// </summary>
        public static List<ShopModel> ListShop { get; } = new List<ShopModel> { ShopModel.FromSettings() };

        /// <summary>
        /// Static initializers run in textual order, so ListShop already exists when Instance is
        /// built and its SelectShop default reads ListShop[0].
        /// </summary>
        public static ShopContext Instance { get; } = new ShopContext();

        /// <summary>
        /// 多联打印的标识 (设定 MultiplePrintKey)
        /// </summary>
        public static string MultiplePrintKey => ConfigParam.GetValue("MultiplePrintKey");

        /// <summary>
        /// 操作员 (会话的用户)
        /// </summary>
        public cn.bc.BCA01.Dto.RemoteOperatorRes SelectOperator { get; set; }

        /// <summary>
        /// Returns the current session token on each read rather than a stored copy.
        /// </summary>
        public string OpenId => connId;

        /// <summary>
        /// 待确认的单
        /// </summary>
        public SendOrder SelectSendOrder { get; set; }

        /// <summary>
        /// The default shop is the one built from settings, which is the only entry ListShop starts
        /// with.
        /// </summary>
        public ShopModel SelectShop { get; set; } = ListShop[0];

        public PrintCheck CheckPrint { get; } = new PrintCheck();
    }

    /// <summary>
    /// 待确认的单: 类型与来源 (resAry), 手牌与会员卡 (itemUserAry, tag/accNo), 项目, 确认的请求; 确认后 SettleId 为单号
    /// </summary>
    public class SendOrder
    {
        public List<object> resAry { get; set; } = new List<object>();
        public List<object> itemUserAry { get; set; } = new List<object>();
        public List<OrderItemModel> itemList { get; set; } = new List<OrderItemModel>();
        public ConfirmOrderReq Request { get; set; }
        /// <summary>
        /// Lookups compare Convert.ToString(SettleId), so the number 123 and the string "123" match
        /// the same settle id, and a null SettleId matches an empty id.
        /// </summary>
        public object SettleId { get; set; }
    }

    /// <summary>
    /// 门店的打印设定 (App.config: ConfirmPrinters 打印机, 逗号分隔; ConfirmPrintTimes 份数; ConfirmPrintTimeout 秒; ZtatPrintNoPrefix 单号前缀)
    /// </summary>
    public class ShopModel
    {
        public long shopId { get; set; }
        public int? printTimeout { get; set; }
        public string[] macKeys { get; set; }
        public int printTimes { get; set; }
        public string ztatPrintNoPrefix { get; set; }
        public string paperType { get; set; }
        public string ztatPrintNoMakerType { get; set; }

        public static ShopModel FromSettings()
        {
            string printers = ConfigParam.GetValue("ConfirmPrinters");
            int times, timeout;
            return new ShopModel
            {
                macKeys = (string.IsNullOrEmpty(printers) ? "1" : printers).Split(',').Select(p => p.Trim()).ToArray(),
                printTimes = int.TryParse(ConfigParam.GetValue("ConfirmPrintTimes"), out times) && times > 0 ? times : 1,
                printTimeout = int.TryParse(ConfigParam.GetValue("ConfirmPrintTimeout"), out timeout) && timeout > 0 ? timeout : 30,
                ztatPrintNoPrefix = ConfigParam.GetValue("ZtatPrintNoPrefix"),
                paperType = "80"
            };
        }
    }

    /// <summary>
    /// 打印完成: 该单不再是送出中
    /// </summary>
    public class PrintCheck
    {
        /// <summary>
        /// Removes every key whose value is the same object as the selected order. If no order is
        /// selected, it removes the entries that hold null.
        /// </summary>
        public void ContinuePrintWorkspaceOrder()
        {
            SendOrder order = ShopContext.Instance.SelectSendOrder;
            foreach (var key in ShopContext.SendOrderDic.Where(kv => kv.Value == order).Select(kv => kv.Key).ToList())
            {
                SendOrder removed;
                ShopContext.SendOrderDic.TryRemove(key, out removed);
            }
        }
    }
}

/*
 * Supports guest checkout from the room detail window, together with its request and reply models.
 * LeaveService.LeaveRoomV3 calls KfLeaveEarly and reports the outcome as a JSON string with code
 * and msg, which ResponseObject.From reads back into D1 and D2. KfHouseList.Load gathers a guest's
 * unsettled items from the billing service. KfNLeaveViewModel totals those items, and
 * ResetNoLeaveDetailViewModel shapes them, with the logged-in user as closer, for a DBLiInfo
 * request. KfDPersonInfoChgViewModel fetches a guest's details in GetCustInfo and saves edits
 * through KfEditIdenInfo, using the ids kept from that fetch.
 */
using System;
using System.Linq;
using BBA01.Models;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 客房详情: 住客离店 (客单模式, 按房单)
    /// </summary>
    public partial class KfDetailViewModel
    {
        /// <summary>
        /// 离店的房单
        /// </summary>
        public class LeaveOrder
        {
            public string AccNo { get; set; }
            public string GroupKeepId { get; set; }
        }

        public class MixedMode
        {
            public bool IsMixedMode { get; set; }
        }

        /// <summary>
        /// 住客离店 (KfLeaveEarly): 返回应答 {"code","msg"}
        /// </summary>
        public class LeaveService
        {
            public string LeaveRoomV3(string accNo, DBLiInfo req)
            {
                try
                {
                    new Services.BBA01Service().KfLeaveEarly(req);
                    // Code 0 with an empty msg marks success; ResponseObject.From turns it into D1
                    // = 0.
                    return Newtonsoft.Json.JsonConvert.SerializeObject(new { code = 0, msg = "" });
                }
                catch (Exception ex)
                {
                    // Any exception becomes code -1 with its message, so callers get a reply
                    // string instead of an exception.
                    return Newtonsoft.Json.JsonConvert.SerializeObject(new { code = -1, msg = ex.Message });
                }
            }
        }

        /// <summary>
        /// 本店为客单模式 ("1")
        /// </summary>
        public string CounterExecType => "1";

        public string msgOfNotCounter => "非客单模式不允许离店";

        public System.Windows.DependencyObject UC => view;

        public MixedMode MixedVM { get; } = new MixedMode();

        /// <summary>
        /// AccNo holds the room uid; GroupKeepId stays null.
        /// </summary>
        public LeaveOrder downData => new LeaveOrder { AccNo = RoomUid };

        public LeaveService bdSN { get; } = new LeaveService();
    }
}

namespace BBA01.Models
{
    /// <summary>
    /// 住客的未结商品
    /// </summary>
    public class KfHouseList
    {
        public System.Collections.Generic.List<KfNoLeaveItem> NoLeaveRansV2 { get; set; } = new System.Collections.Generic.List<KfNoLeaveItem>();

        /// <summary>
        /// 取住客手牌未结的账单 (结账的 GetOrderListByCardNoOrUid); 返回错误信息, 成功为 null
        /// </summary>
        public string Load(KfEnterInfo guest)
        {
            try
            {
                // Queries by the guest's cardId and cardno; a null guest throws, and the message
                // is returned.
                var bill = BEA01.Iservices.BEA01ServiceExtensions.GetOrderList(new BEA01.Iservices.BEA01Service.BEA01Service(), guest.cardId, guest.cardno, null);
                // A null bill or order list yields an empty list; Quantity goes through an
                // explicit int cast, so any fraction is dropped.
                NoLeaveRansV2 = bill?.orderinfo?.Select(o => new KfNoLeaveItem { ItemName = o.itemName, Num = (int)o.Quantity, Amount = o.RealAmount }).ToList()
                    ?? new System.Collections.Generic.List<KfNoLeaveItem>();
                return null;
            }
            catch (Exception ex)
            {
                // On failure NoLeaveRansV2 keeps its previous contents.
                return ex.Message;
            }
        }
    }

    public class KfNoLeaveItem
    {
        public string ItemName { get; set; }
        public int Num { get; set; }
        public double Amount { get; set; }
    }
}

namespace BBA01
{
    /// <summary>
    /// 住客离店请求: 房单, 住客, 结账人, 账款, 商品与续住明细
    /// </summary>
    public class DBLiInfo
    {
        public string HouseId { get; set; }
        public string CustomId { get; set; }
        public string ClosePeople { get; set; }
        public double CheckOutAcount { get; set; }
        public double RealConsume { get; set; }
        public string CheckAcountAction { get; set; }
        public object CommodityDetailInfo { get; set; }
        public object ExStayList { get; set; }
        public string GroupKeepId { get; set; }
    }

    /// <summary>
    /// 服务应答: D1 编码 (0 成功), D2 信息
    /// </summary>
    public class ResponseObject<T>
    {
        public int D1 { get; set; }
        public string D2 { get; set; }

        public static ResponseObject<T> From(string reply)
        {
            // An empty or null reply is parsed as code -1; text that is not a JSON object makes
            // JObject.Parse throw.
            var obj = Newtonsoft.Json.Linq.JObject.Parse(string.IsNullOrEmpty(reply) ? "{\"code\":-1}" : reply);
            // A missing code also gives -1, and a missing msg leaves D2 null.
            return new ResponseObject<T> { D1 = (int?)obj["code"] ?? -1, D2 = (string)obj["msg"] };
        }
    }

    /// <summary>
    /// 住客: 客户号, 房间
    /// </summary>
    public class BAeInfo
    {
        public string customId { get; set; }
        public string roomUid { get; set; }
    }
}

namespace BBA01.ViewModels.KfMode
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// 离店前核对的未结商品
    /// </summary>
    public class KfNLeaveViewModel
    {
        public KfNLeaveViewModel(List<KfNoLeaveItem> items)
        {
            // A null list becomes empty, so TotalExtended is 0 instead of throwing.
            ListCabinetSale = items ?? new List<KfNoLeaveItem>();
        }

        public List<KfNoLeaveItem> ListCabinetSale { get; }

        /// <summary>
        /// Sum of Amount; for example, items of 30 and 12.5 give 42.5.
        /// </summary>
        public double TotalExtended => ListCabinetSale.Sum(i => i.Amount);
    }

    /// <summary>
    /// 离店结算: 结账人, 最低消费, 商品与续住明细
    /// </summary>
    public class ResetNoLeaveDetailViewModel
    {
        private readonly List<KfNoLeaveItem> items;

        public ResetNoLeaveDetailViewModel(string custId, List<KfNoLeaveItem> items, double total)
        {
            this.items = items ?? new List<KfNoLeaveItem>();
            // The closer is the logged-in user's UID at the time of construction.
            this.closePeople = BN_Base.Common.LoginInfo.UID;
            // total is stored unchanged as the minimum charge.
            this.dMinCharge = total;
        }

        public string closePeople { get; }
        public double dMinCharge { get; }

        public object GetCommodityDetailInfoNoCounter()
        {
            // Projects each item to an anonymous object with ItemName, Num and Amount, for the
            // request's CommodityDetailInfo.
            return items.Select(i => new { i.ItemName, i.Num, i.Amount }).ToList();
        }

        public object GetExStayList()
        {
            // An empty list, so no extension entries are sent.
            return new List<object>();
        }
    }

    /// <summary>
    /// 住客信息的修改 (KfGetEnterInfo / KfEditIdenInfo)
    /// </summary>
    public class KfDPersonInfoChgViewModel : BN_Base.ViewModels.BaseViewModel
    {
        public class Reply
        {
            public bool T { get; set; }
            public string D2 { get; set; }
        }

        private BAeInfo info;

        private KfCustInfoModel custInfo;

        /// <summary>
        /// 住客信息 (窗口先建, 取到后通知表单)
        /// </summary>
        public KfCustInfoModel CustInfo
        {
            get { return custInfo; }
            set { custInfo = value; OnPropertyChanged(); }
        }

        public BN_Base.Commands.DelegateCommand OnSaveCommand { get; }

        public KfDPersonInfoChgViewModel()
        {
            OnSaveCommand = new BN_Base.Commands.DelegateCommand(o =>
            {
                try
                {
                    // Uses the customId and roomUid remembered by the last GetCustInfo; before any
                    // fetch both are null.
                    new Services.BBA01Service().KfEditIdenInfo(new { customId = info?.customId, roomUid = info?.roomUid, custInfo = CustInfo });
                    // The dialog closes with success only when the command parameter is the
                    // window; on an error the message is shown and the window stays open.
                    if (o is System.Windows.Window window)
                    {
                        window.DialogResult = true;
                    }
                }
                catch (System.Exception ex)
                {
                    MessageBoxDlg.MsgBox.ShowOK(ex.Message);
                }
            });
        }

        /// <summary>
        /// 取住客信息
        /// </summary>
        public System.Threading.Tasks.Task<Reply> GetCustInfo(BAeInfo info)
        {
            // Stored before the fetch, so a later save refers to this guest even if the fetch
            // fails.
            this.info = info;
            return System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    // Runs on a worker thread, so the CustInfo change notification is raised from
                    // that thread.
                    CustInfo = new Services.BBA01Service().KfGetEnterInfo(new { customId = info.customId, roomUid = info.roomUid });
                    // T is true when details were found; otherwise D2 carries 没有住客信息.
                    return new Reply { T = CustInfo != null, D2 = CustInfo == null ? "没有住客信息" : "" };
                }
                catch (System.Exception ex)
                {
                    return new Reply { T = false, D2 = ex.Message };
                }
            });
        }
    }
}

/*
 * Maps the calls that the checkout view models make onto IBEA01Service members, adapting arguments
 * and reshaping replies into the dictionaries, JSON texts and result types those screens read.
 * Most wrappers catch BnException, the service's refusal, and turn it into false, null, an error
 * code or a red snack tip; other exceptions propagate. Many methods wrap the call in Task.Run so
 * screens can await it off the UI thread. Several query methods answer locally with empty lists or
 * fixed values, without calling the service. Some edit the in-memory bill (BIllModel.Inst) or the
 * shared ShopContext order instead of the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BEA01.Common;
using BEA01.Dto;
using BEA01.Dto.request;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.DealStaffAndRoom;
using BEA01.Models.GroupCards;
using BEA01.ViewModels.BillOperator;
using BN_Base.Comm;
using BN_Utils;
using BN_Utils.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BEA01.Iservices
{
    /// <summary>
    /// 账单明细请求的结果
    /// </summary>
    public class PostResult
    {
        /// <summary>
        /// False whenever the request was refused or the url is unsupported; Message then carries
        /// the reason.
        /// </summary>
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public object Model { get; set; }
    }

    /// <summary>
    /// 优惠券查询的结果
    /// </summary>
    public class CouponsResult
    {
        /// <summary>
        /// "200" on success and "500" after a refusal. couponList is an empty list rather than null
        /// in both cases.
        /// </summary>
        public string code { get; set; }
        public string msg { get; set; }
        public string detailMsg { get; set; }
        public List<CouponModel> couponList { get; set; }
    }

    /// <summary>
    /// 会员卡券使用的结果: Data 放入选用的券与合计
    /// </summary>
    public class ImpGoodsPayDiscountResult
    {
        public bool IsMatch { get; set; }
        public string Message { get; set; }
        public Dictionary<string, object> Data { get; } = new Dictionary<string, object>();

        /// <summary>
        /// Overwrites an existing key.
        /// </summary>
        public void SetData(string key, object value)
        {
            this.Data[key] = value;
        }
    }

    /// <summary>
    /// 会员密码验证的结果
    /// </summary>
    public class VIPPasswordRes
    {
        /// <summary>
        /// 200 when the check passed, 500 after a refusal.
        /// </summary>
        public int ErrCode { get; set; }
        public string ErrMsg { get; set; }
        public VIPPasswordData Data { get; set; }
    }

    public class VIPPasswordData
    {
        /// <summary>
        /// 通过验证的卡
        /// </summary>
        public List<string> reservation { get; set; }
    }

    /// <summary>
    /// 调用方的写法 => IBEA01Service 已声明的成员
    /// </summary>
    public static class BEA01ServiceExtensions
    {
        #region 结账 (BillOperatorViewModel)

        /// <summary>
        /// 同组的房间与手牌 (GetGroupRoomCard); 服务端拒绝时 false
        /// </summary>
        public static bool GetSameGroupCardListByReadCard(this IBEA01Service service, string cardNo, string roomNo, string rfid, out List<RoomModel> roomList)
        {
            try
            {
                // A null reply or a missing roomList gives an empty list, so roomList is never
                // null on success.
                roomList = service.GetGroupRoomCard(new { cardNo, roomNo, rfid })?.roomList ?? new List<RoomModel>();
                return true;
            }
            catch (BnException ex)
            {
                LogHelper.Error("查询同组手牌", ex);
                // The out list is also set on failure, so callers can bind it in either case.
                roomList = new List<RoomModel>();
                return false;
            }
        }

        /// <summary>
        /// 手牌的账单 (GetOrderListByCardNoOrUid)
        /// </summary>
        public static OrderInfo GetOrderList(this IBEA01Service service, string cardId, string cardNo, string rfid)
        {
            // No catch here, so a refusal reaches the caller as BnException. cardNo is sent as
            // cardno and rfid as cardUid.
            return service.GetOrderListByCardNoOrUid(new GetOrderListByCardReq { cardId = cardId, cardno = cardNo, cardUid = rfid });
        }

        /// <summary>
        /// 房间的账单 (GetOrderListByRoom)
        /// </summary>
        public static OrderInfo GetOrderRoomList(this IBEA01Service service, string roomUid)
        {
            // Sends only roomUid, unlike the room overload of UpdateBillList, which also sends
            // mode.
            return service.GetOrderListByRoom(new { roomUid });
        }

        /// <summary>
        /// 离开前在钟的技师与房间 (GetOnServerListById); 服务端拒绝时 false
        /// </summary>
        public static bool getOnServerList(this IBEA01Service service, List<string> cardList, List<string> cardUidList, List<string> leaveRoomList,
            out List<DealJSStaffModel> staffList, out List<DealRoomModel> roomList)
        {
            try
            {
                DealStaffAndRoomRes res = service.GetOnServerListById(new { cardList, cardUidList, leaveRoomList });
                // Both out lists fall back to empty lists, and they are also empty after a
                // refusal.
                staffList = res?.onServer ?? new List<DealJSStaffModel>();
                roomList = res?.restRoom ?? new List<DealRoomModel>();
                return true;
            }
            catch (BnException ex)
            {
                LogHelper.Error("查询在钟信息", ex);
                staffList = new List<DealJSStaffModel>();
                roomList = new List<DealRoomModel>();
                return false;
            }
        }

        /// <summary>
        /// 重新读取手牌的账单 (GetOrderListByCardNoOrUid): false 表示账单有未成交的项目或读取失败
        /// </summary>
        public static bool UpdateBillList(this IBEA01Service service, string cardNo, Dictionary<string, object> param, string roomNo)
        {
            // Copies param so the caller's dictionary is left unchanged; cardno and roomNo then
            // overwrite any keys of the same name.
            var req = new Dictionary<string, object>(param ?? new Dictionary<string, object>());
            req["cardno"] = cardNo;
            req["roomNo"] = roomNo;
            try
            {
                OrderInfo info = service.GetOrderListByCardNoOrUid(req);
                // A null reply counts as false, the same as an order with unconcluded items.
                return info != null && info.purOrderStatus;
            }
            catch (BnException ex)
            {
                LogHelper.Error("读取账单", ex);
                return false;
            }
        }

        /// <summary>
        /// 账单转到另一房间 (TransferRoomAct): formParam 有 sourceOrderId, toCardNo, toCardId, toRomUid, toRomNo, toFloorNo
        /// </summary>
        public static bool UpdateBillList(this IBEA01Service service, string cardNo, out OnBillUpdateFlagDto toRoomInfo, Dictionary<string, object> formParam)
        {
            // Stays null when the transfer is refused.
            toRoomInfo = null;
            try
            {
                service.TransferRoomAct(formParam);
            }
            catch (BnException ex)
            {
                LogHelper.Error("转房", ex);
                return false;
            }
            // Values that are missing or not strings become null. The exception is cardNo, which
            // falls back to the cardNo argument when toCardNo is absent.
            toRoomInfo = new OnBillUpdateFlagDto
            {
                cardNo = formParam.TryGetValue("toCardNo", out object no) ? no as string : cardNo,
                cardId = formParam.TryGetValue("toCardId", out object id) ? id as string : null,
                roomUid = formParam.TryGetValue("toRomUid", out object uid) ? uid as string : null
            };
            return true;
        }

        /// <summary>
        /// 房间的账单 (GetOrderListByRoom) 转为结账界面 owner 的数据: model 有 TotalInfo 与 HandCardList, 房间无账单时为 null
        /// </summary>
        public static bool UpdateBillList(this IBEA01Service service, string roomUid, out dynamic model, BillOperatorViewModel owner, bool isRoom, int mode)
        {
            model = null;
            OrderInfo info;
            try
            {
                // mode is sent along with roomUid.
                info = service.GetOrderListByRoom(new { roomUid, mode });
            }
            catch (BnException ex)
            {
                LogHelper.Error("读取房间账单", ex);
                return false;
            }
            // A room counts as having a bill when the reply has card info or at least one order
            // item. Otherwise model stays null but the method still returns true, so callers check
            // model as well as the result.
            if (info != null && (info.cardinfo != null || (info.orderinfo != null && info.orderinfo.Count > 0)))
            {
                // One HandCardBillDetaiViewModel is built for the whole room reply.
                model = new BillData
                {
                    TotalInfo = ToTotalInfo(info),
                    HandCardList = new List<HandCardBillDetaiViewModel> { new HandCardBillDetaiViewModel(owner, info) }
                };
            }
            return true;
        }

        /// <summary>
        /// 刷新结账界面 owner 的房间账单 (GetOrderListByRoom)
        /// </summary>
        public static bool RefreshBillList(this IBEA01Service service, string roomUid, out dynamic model, int mode, BillOperatorViewModel owner)
        {
            // Same as the room overload of UpdateBillList with isRoom true; mode comes before
            // owner in this signature.
            return service.UpdateBillList(roomUid, out model, owner, true, mode);
        }

        /// <summary>
        /// 账单的合计: 消费、优惠、未付 (押金不在其中: 押金支付时才作为一笔支付 hardOrderDepositId 付出)
        /// </summary>
        public static TotalInfoModel ToTotalInfo(OrderInfo info)
        {
            // Sums amount and discAmount over all items: amounts 100 and 50 with discounts 10 and
            // 0 give total 150, discount 10 and unpaid 140. No items or a null list give three
            // zeros.
            var items = info.orderinfo ?? new List<OrderItemModel>();
            double total = items.Sum(o => o.amount);
            double disc = items.Sum(o => o.discAmount);
            return new TotalInfoModel { totalAmount = total, discAmount = disc, noPayAmount = total - disc };
        }

        /// <summary>
        /// 结账界面的数据
        /// </summary>
        public class BillData
        {
            public TotalInfoModel TotalInfo { get; set; }
            public List<HandCardBillDetaiViewModel> HandCardList { get; set; }
        }

        /// <summary>
        /// 预打账单 (打印到默认打印机)
        /// </summary>
        public static bool PrintBillInfo(this IBEA01Service service, BillOperatorPrintModel model)
        {
            // The header lines come first, then one line per order, then the discount and the
            // amount due.
            var lines = new List<string> { "手牌: " + model.CardNo, "服务员: " + model.station };
            foreach (var order in model.orderList ?? new List<Dictionary<string, string>>())
            {
                // Missing keys print as empty text: orderTm "20:15", itemNo "A01" and qty "2" give
                // "20:15  A01 x 2".
                lines.Add(string.Format("{0}  {1} x {2}", order.TryGetValue("orderTm", out string tm) ? tm : "", order.TryGetValue("itemNo", out string item) ? item : "", order.TryGetValue("qty", out string qty) ? qty : ""));
            }
            lines.Add("优惠: " + model.TotalDiscount.ToString("0.00"));
            lines.Add("应收: " + model.cashMoney.ToString("0.00"));
            // Returns true once printing returns; a print failure surfaces as an exception.
            BN_PrintService.Print("预结单", lines);
            return true;
        }

        /// <summary>
        /// 结算 (SettleAccount): res 为服务端的数据; 失败时 res["Item2"] 为原因
        /// </summary>
        public static bool DealPayInfo(this IBEA01Service service, Dictionary<string, object> req, out Dictionary<string, object> res)
        {
            try
            {
                object data = service.SettleAccount(req);
                // A JSON object reply becomes its top-level key/value dictionary. Any other reply,
                // including null, is wrapped under the single key "data".
                res = data is JObject obj ? obj.ToObject<Dictionary<string, object>>() : new Dictionary<string, object> { { "data", data } };
                return true;
            }
            catch (BnException ex)
            {
                // On refusal res mimics a tuple: Item1 is false and Item2 is the message.
                res = new Dictionary<string, object> { { "Item1", false }, { "Item2", ex.Message } };
                return false;
            }
        }

        /// <summary>
        /// 项目已结 (记入日志)
        /// </summary>
        public static void EventOrderPaid(this IBEA01Service service, List<OrderItemModel> paidList)
        {
            // Only writes the paid order ids to the log, comma-separated.
            LogHelper.Info("结账: 已结项目 " + string.Join(",", paidList.Select(o => o.orderId)));
        }

        /// <summary>
        /// 转房 (TransferRoomAct): 账单转到所选房间
        /// </summary>
        public static bool RoomFilp(this IBEA01Service service, List<DealRoomModel> rooms, out OnBillUpdateFlagDto toRoomInfo)
        {
            // Only the first room is used; an empty list throws ArgumentOutOfRangeException.
            DealRoomModel room = rooms[0];
            //与转房同一表单: 转出的单与手牌, 转入房间 (SourceRoomCode 为其 uid)
            return service.UpdateBillList(room.SourceCardNoShow, out toRoomInfo, new Dictionary<string, object>
            {
                { "sourceOrderId", room.SourceOrderId },
                { "toCardNo", room.SourceCardNoShow },
                { "toCardId", room.SourceCardId },
                { "toRomUid", room.SourceRoomCode },
                { "toRomNo", room.RoomNo },
                { "toFloorNo", room.FloorNo }
            });
        }

        /// <summary>
        /// 转出的手牌现在的账单 (GetOrderListByCardNoOrUid)
        /// </summary>
        public static bool CreateOrder(this IBEA01Service service, List<string> cardIds, out OnBillUpdateFlagDto toRoomInfo)
        {
            // cardId is the first id, or null for an empty list. It stays in toRoomInfo even when
            // the lookup fails.
            toRoomInfo = new OnBillUpdateFlagDto { cardId = cardIds.FirstOrDefault() };
            try
            {
                OrderInfo info = service.GetOrderListByCardNoOrUid(new GetOrderListByCardReq { cardId = toRoomInfo.cardId });
                // cardNo and roomUid are null when the reply has no card or room info.
                toRoomInfo.cardNo = info?.cardinfo?.cardno;
                toRoomInfo.roomUid = info?.roominfo?.roomUid;
                return true;
            }
            catch (BnException ex)
            {
                LogHelper.Error("读取转出手牌", ex);
                return false;
            }
        }

        /// <summary>
        /// 能否结这些手牌 (GetHardInfo): flg 0 手牌, 1 房间 (房间不查)
        /// </summary>
        public static bool CheckStaffAccess(this IBEA01Service service, List<string> cardIds, int flg, string assessId)
        {
            // Any flg other than 0, such as rooms, passes without asking the server.
            if (flg != 0)
            {
                return true;
            }
            try
            {
                // All stops at the first card whose lookup returns null, and an empty list passes.
                // A refusal for any card shows a red tip and denies the whole set.
                return cardIds.All(cardNo => service.GetHardInfo(new { cardNo, assessId }) != null);
            }
            catch (BnException ex)
            {
                SnackTip(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 更换手牌项目的成就人 (EditAchiMan)
        /// </summary>
        public static bool ChgTpStaff(this IBEA01Service service, string cardId, string staffId, string orderId)
        {
            try
            {
                // Success means the call returned without a refusal; the reply is not inspected.
                service.EditAchiMan(new { cardId, staffId, orderId });
                return true;
            }
            catch (BnException ex)
            {
                SnackTip(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 订单的储值合计 (GetOrderDepositList)
        /// </summary>
        public static double GetDepositList(this IBEA01Service service, object req = null)
        {
            // Sums payAmount over the returned deposits, so 200 and 50 give 250. A null req sends
            // an empty object, and a null reply gives 0. Refusals are not caught here.
            return (service.GetOrderDepositList(req ?? new { }) ?? new List<Models.DepositPay.DepositModel>()).Sum(d => d.payAmount);
        }

        #endregion

        #region 离场处理 (DealStaffAndRoomViewModel)

        /// <summary>
        /// 离场处理的各操作 => 已声明的方法
        /// </summary>
        private static readonly Dictionary<string, Func<IBEA01Service, Dictionary<string, object>, object>> dealFunctions =
            new Dictionary<string, Func<IBEA01Service, Dictionary<string, object>, object>>
            {
                // 关闭服务: result "true" 表示已有消费
                { "StopProductionOrder", (s, req) => { s.EndServer(req); return "false"; } },
                // 停止计时: result "false" 表示计时已停止
                { "HaltTiming", (s, req) => { s.CancelServer(req); return "false"; } },
                { "PreSettlement", (s, req) => { s.PreSett(req); return "true"; } },
                { "ChargeBack", (s, req) => { s.ChargeOrderBack(req); return "true"; } },
                { "cancelRoom", (s, req) => { s.LeaveRoom(req); return "true"; } },
                { "getOrderChargeBack", (s, req) =>
                    {
                        // getOrderChargeBack is the only entry that returns an object instead of
                        // text, and both of its lists are non-null. The other entries return fixed
                        // texts that do not depend on the reply.
                        DealStaffAndRoomRes res = s.GetOnServerListByNew(req);
                        return new UpdateDataResult
                        {
                            dealJSStaffs = res?.onServer ?? new List<DealJSStaffModel>(),
                            dealRooms = res?.restRoom ?? new List<DealRoomModel>()
                        };
                    }
                }
            };

        /// <summary>
        /// 离场处理的一个操作 (url 为结账服务的路径前缀, function 为操作名): 应答为 JSON, code "0000" 成功, result 为结果; 服务端拒绝时 code 为其代码
        /// </summary>
        public static string Post(this IBEA01Service service, string url, string function, List<BN_Base.Models.KeyValueModel> param)
        {
            // A later parameter with the same key overwrites an earlier one.
            var req = new Dictionary<string, object>();
            foreach (var kv in param ?? new List<BN_Base.Models.KeyValueModel>())
            {
                req[kv.Key] = kv.Value;
            }
            Func<IBEA01Service, Dictionary<string, object>, object> call;
            // An unknown operation name gets code "9999" without any call to the service.
            if (!dealFunctions.TryGetValue(function, out call))
            {
                return JsonConvert.SerializeObject(new { code = "9999", msg = "不支持的操作: " + function });
            }
            try
            {
                // result is embedded as JSON: a string for most operations, and an object with the
                // staff and room lists for getOrderChargeBack.
                return JsonConvert.SerializeObject(new { code = "0000", msg = string.Empty, result = call(service, req) });
            }
            catch (BnException ex)
            {
                LogHelper.Error("离场处理 " + function, ex);
                // Only BnException maps to "9999"; other exceptions reach the caller.
                return JsonConvert.SerializeObject(new { code = "9999", msg = ex.Message });
            }
        }

        #endregion

        #region 挂账支付 (CreditPayViewModel)

        /// <summary>
        /// 用购物金付款前的核对 (GetCreditList): 该购物金的余额够付 unpaid 时 isOk 为 true, curr_amount 为付后的余额
        /// </summary>
        public static System.Threading.Tasks.Task<Dictionary<string, object>> SaleCredit(this IBEA01Service service, double total, double real, double disc, double unpaid, string creditCode, string examDate)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                // The arguments are echoed as input_data on both success and refusal; total, real
                // and disc are only echoed.
                var input = JsonConvert.SerializeObject(new { total, real, disc, unpaid, creditCode, examDate });
                try
                {
                    // The reply may hold several credits; only one whose code equals creditCode
                    // exactly is used.
                    var credit = (service.GetCreditList(new { code = creditCode, examDate })?.creditCustList ?? new List<Models.CreditPay.CreditModel>())
                        .FirstOrDefault(c => c.code == creditCode);
                    // A balance of 300 with unpaid 120 gives isOk true and curr_amount 180. A
                    // balance of 100 with unpaid 120 gives isOk false, curr_amount 100 and the
                    // insufficient-balance message.
                    bool ok = credit != null && credit.currAmount >= unpaid;
                    return new Dictionary<string, object>
                    {
                        { BEA01Service.BEA01Service.Result_Is_OK, ok },
                        { "curr_amount", credit == null ? 0 : credit.currAmount - (ok ? unpaid : 0) },
                        { "rtn_msg", credit == null ? "查无此购物金" : ok ? string.Empty : "购物金余额不足" },
                        { "input_data", input }
                    };
                }
                catch (BnException ex)
                {
                    // The refusal dictionary has no curr_amount key, so readers must not assume it
                    // is there.
                    return new Dictionary<string, object> { { BEA01Service.BEA01Service.Result_Is_OK, false }, { "rtn_msg", ex.Message }, { "input_data", input } };
                }
            });
        }

        #endregion

        #region 会员密码 (VIPPasswordViewModel)

        /// <summary>
        /// 会员卡密码验证 (CheckMemberCardPwd): ErrCode 200 通过, Data.reservation 为该卡; 否则 ErrMsg 为原因
        /// </summary>
        public static System.Threading.Tasks.Task<VIPPasswordRes> VIPLookUpReservationAsync(this IBEA01Service service, string cardId, string password, bool isNoCard)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    // Success is taken from the call completing without a refusal. Its reply is
                    // not read, and reservation simply echoes cardId.
                    service.CheckMemberCardPwd(new { cardId, password, isNoCard });
                    return new VIPPasswordRes { ErrCode = 200, Data = new VIPPasswordData { reservation = new List<string> { cardId } } };
                }
                catch (BnException ex)
                {
                    // Any refusal, whether a wrong password or another server error, gives 500
                    // with the server's message.
                    return new VIPPasswordRes { ErrCode = 500, ErrMsg = ex.Message };
                }
            });
        }

        /// <summary>
        /// 记入日志
        /// </summary>
        public static void Trace(this IBEA01Service service, string msg)
        {
            // Only logs; nothing goes to the service.
            LogHelper.Info(msg);
        }

        #endregion

        #region 会员短信验证 (VIPAuthMethodsViewModel, VIPAuthInputViewModel)

        /// <summary>
        /// 会员卡验证: 无验证码时发送短信 (SendSmsCardVcode), 有验证码时校验 (CheckMemberCardVcode); RetCode "00000" 成功
        /// </summary>
        public static authCardResponse authCard(this IBEA01Service service, authCardRequest req)
        {
            try
            {
                string rawData;
                // A null or empty authcode means the first step: request an SMS code for the card,
                // with flag passed as isNoCard.
                if (string.IsNullOrEmpty(req.authcode))
                {
                    rawData = JsonConvert.SerializeObject(service.SendSmsCardVcode(new SendSmsVcodeReq { cardId = req.cdno, isNoCard = req.flag }));
                }
                else if (service.CheckMemberCardVcode(new CheckMemberVcodeReq { cardId = req.cdno, vcode = req.authcode }))
                {
                    // After a successful check, rawData holds the accepted code itself.
                    rawData = req.authcode;
                }
                else
                {
                    // A false check result is reported as "00001" without an exception.
                    return new authCardResponse { RetCode = "00001", ErrMsg = "验证码不正确" };
                }
                // memid is the card number from the request, not a value from the server.
                return new authCardResponse { RetCode = "00000", rawData = rawData, Response = new authCardResult { memid = req.cdno } };
            }
            catch (BnException ex)
            {
                return new authCardResponse { RetCode = "99999", ErrMsg = ex.Message };
            }
        }

        #endregion

        #region 优惠券 (CouponsViewModel)

        /// <summary>
        /// 可用的优惠券 (GetCoupList): code "200" 成功
        /// </summary>
        public static CouponsResult GetCoupons(this IBEA01Service service, object req)
        {
            try
            {
                // A null reply or list gives an empty couponList.
                return new CouponsResult { code = "200", couponList = service.GetCoupList(req)?.couplist ?? new List<CouponModel>() };
            }
            catch (BnException ex)
            {
                return new CouponsResult { code = "500", msg = "读取优惠券失败", detailMsg = ex.Message, couponList = new List<CouponModel>() };
            }
        }

        /// <summary>
        /// 按券号或名称查找优惠券 (GetCoupList)
        /// </summary>
        public static CouponsResult FuzzyQueryCouponByPluBarcode(this IBEA01Service service, string plu, string tenantId, string compId, string storeCode)
        {
            // Asks for every coupon of the store and filters locally. A refused request keeps code
            // "500" and an empty list.
            CouponsResult all = service.GetCoupons(new { tenantId, compId, storeCode });
            // An empty plu keeps everything. Otherwise the match is a case-sensitive substring
            // test on number or name, so "88" matches coupon number "A8801".
            all.couponList = all.couponList.Where(c => string.IsNullOrEmpty(plu) || (c.coupno ?? string.Empty).Contains(plu) || (c.coupName ?? string.Empty).Contains(plu)).ToList();
            return all;
        }

        #endregion

        #region 电子券 (ECouponsViewModel)

        /// <summary>
        /// 可用的电子券 (GetECoupList)
        /// </summary>
        public static Models.ResLargessInfo GetLargessInfo(this IBEA01Service service, Models.ReqLargessInfo req)
        {
            // Every returned ticket is tagged with the first requested pay method, or with null
            // when none was given.
            string paymethodId = req.paymethodIds?.FirstOrDefault();
            // No catch here, so refusals reach the caller.
            var tickets = service.GetECoupList(req)?.ticketlist ?? new List<CouponModel>();
            // Amount text that does not parse becomes 0.
            return new Models.ResLargessInfo
            {
                data = new Models.LargessInfoData
                {
                    ecoupons = tickets.Select(t => new Models.ECouponModel
                    {
                        barCode = t.coupno,
                        paymethodId = paymethodId,
                        amt = double.TryParse(t.amount, out double amt) ? amt : 0,
                        stageId = t.coupId,
                        name = t.coupName
                    }).ToList()
                }
            };
        }

        /// <summary>
        /// 电子券可用的金额 (GetECoupList 按券号 cardNo): 不可用时为 0
        /// </summary>
        public static Models.PayModeAttributeRes GetPayModeAttribute(this IBEA01Service service, Dictionary<string, object> req)
        {
            // The key must hold a string; any other type gives null, which then matches only
            // tickets with a null number.
            string cardNo = req.TryGetValue("cardNo", out object no) ? no as string : null;
            CouponModel ticket = (service.GetECoupList(req)?.ticketlist ?? new List<CouponModel>()).FirstOrDefault(t => t.coupno == cardNo);
            // The amount is 0 when no ticket matches or its amount text does not parse.
            return new Models.PayModeAttributeRes { data = new Models.PayModeAttribute { amount = ticket != null && double.TryParse(ticket.amount, out double amt) ? amt : 0 } };
        }

        /// <summary>
        /// 选中一张电子券: 交给接收的界面
        /// </summary>
        public static void AnalogListViewSelectedEvent(this IBEA01Service service, Views.PledgeInputControl pledge)
        {
            (pledge.thisControl as Views.IPledgeReceiver)?.Receive(pledge);
        }

        #endregion

        #region 收银报表 (CashierReportViewModel)

        /// <summary>
        /// 期间的收款 (GetPayInfoRecords); 服务端拒绝时为 null
        /// </summary>
        public static CashierReport GetCashierReport(this IBEA01Service service, string startDate, string endDate)
        {
            try
            {
                // Returns null after a refusal, once the red tip has been shown.
                return service.GetPayInfoRecords(new { startDate, endDate });
            }
            catch (BnException ex)
            {
                SnackTip(ex.Message);
                return null;
            }
        }

        #endregion

        #region 线上支付异常 (ExceptPayTransactionViewModel)

        /// <summary>
        /// 有操作时处理该异常 (RefundOnlinePayment), 否则查询下拉项与记录 (GetOnlinePaymentList); StatuCode "0" 成功
        /// </summary>
        public static ViewModels.ExceptPayTransaction.ExcpetPayTransactionResDto ExceptPayTransactionInfo(this IBEA01Service service, ViewModels.ExceptPayTransaction.ExcpetPayTransactionReqDto req)
        {
            // Starts as success, so the refund branch returns "0" with the default lists.
            var res = new ViewModels.ExceptPayTransaction.ExcpetPayTransactionResDto { StatuCode = "0" };
            try
            {
                // Any non-empty operation triggers the refund and skips the list query.
                if (!string.IsNullOrEmpty(req.transactionOperation))
                {
                    service.RefundOnlinePayment(req);
                    return res;
                }
                ExcpetPayRes list = service.GetOnlinePaymentList(req);
                // Lists missing from the reply keep the result's defaults.
                res.PayTypeList = list?.payTypeList ?? res.PayTypeList;
                res.PayStatusList = list?.statusList ?? res.PayStatusList;
                res.OpTypeList = list?.opTypeList ?? res.OpTypeList;
                res.OnlinePaymentList = list?.onlinePaymentList ?? res.OnlinePaymentList;
            }
            catch (BnException ex)
            {
                // "1" marks a refusal and carries the server's message.
                res.StatuCode = "1";
                res.Message = ex.Message;
            }
            return res;
        }

        #endregion

        #region 停车票 (ParkingTicketViewModel)

        /// <summary>
        /// 订单的停车票票面 (GetParkingTicketMode)
        /// </summary>
        public static IList<Models.ParkingTicket.InvoiceDetailModel> GetInvoiceDetailListByOrderNo(this IBEA01Service service, string orderNo)
        {
            // Each print mode becomes one invoice row; no reply gives an empty list.
            return (service.GetParkingTicketMode(new { orderNo })?.printModes ?? new List<BN_Base.Dto.ParkingTicketPrint>())
                .Select(p => new Models.ParkingTicket.InvoiceDetailModel { printModeId = p.printModeId, modeName = p.modeName, orderNo = p.orderNo, printNum = p.printNum }).ToList();
        }

        /// <summary>
        /// 订单已打的停车票张数 (GetParkingTicketMode)
        /// </summary>
        public static Models.ParkingTicket.CashierDispModel GetCashierDisplayViewByOrderNo(this IBEA01Service service, string orderNo)
        {
            // The count is 0 when the reply is null.
            return new Models.ParkingTicket.CashierDispModel { orderNo = orderNo, orderTotalPrintNum = service.GetParkingTicketMode(new { orderNo })?.orderTotalPrintNum ?? 0 };
        }

        /// <summary>
        /// 票面上的公司名 (设定 CompanyName)
        /// </summary>
        public static Models.ParkingTicket.MemberDirectiveModel MemberDirectiveInfo(this IBEA01Service service)
        {
            // CompanyName is null when the key is absent from appSettings.
            return new Models.ParkingTicket.MemberDirectiveModel { CompanyName = System.Configuration.ConfigurationManager.AppSettings["CompanyName"] };
        }

        /// <summary>
        /// 打印机 (打印设定中该票的打印机)
        /// </summary>
        public static string GetPrintPort(this IBEA01Service service, Dictionary<string, string> printConfig, string printName, string printTypeName)
        {
            // Looks up by printName only; the result is null when the config or the entry is
            // missing.
            return printConfig != null && printConfig.TryGetValue(printName, out string port) ? port : null;
        }

        #endregion

        #region 员工查询 (StaffSearchViewModel)

        /// <summary>
        /// 按关键字查员工 (GetStaffList)
        /// </summary>
        public static List<StaffSearchModel> SearchStaffList(this IBEA01Service service, string keyword, string staffType, string areaId)
        {
            try
            {
                return service.GetStaffList(new { keyword, staffType, areaId })?.stafflist ?? new List<StaffSearchModel>();
            }
            catch (BnException ex)
            {
                // A refusal is only logged, so the screen sees it like a search with no matches.
                LogHelper.Error("查询员工", ex);
                return new List<StaffSearchModel>();
            }
        }

        #endregion

        #region 取消转账 (ReTransferViewModel)

        /// <summary>
        /// 手牌的转账记录 (GetTransOrderList), 按手牌分组为 JSON: HandNo, HandId, SellAmount, SourceBillItem (model 为项目)
        /// </summary>
        public static System.Threading.Tasks.Task<T> GetReTransferInfo<T>(this IBEA01Service service, string cardNo) where T : class
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    var items = service.GetTransOrderList(new { cardNo })?.itemlist ?? new List<OrderItemModel>();
                    // Groups by card number, taking card id, room id and room uid from the first
                    // item of each group. Items for card "A" with amounts 30 and 20 give one entry
                    // with SellAmount 50 and two SourceBillItem entries.
                    var bills = items.GroupBy(i => i.cardNo).Select(g => new
                    {
                        HandNo = g.Key,
                        HandId = g.First().cardId,
                        RoomId = g.First().roomId,
                        RoomUid = g.First().roomUid,
                        SellAmount = g.Sum(i => i.amount),
                        SourceBillItem = g.Select(i => new { model = i })
                    });
                    // The result is JSON text, so T must be string or object; for any other type
                    // the as-cast yields null.
                    return JsonConvert.SerializeObject(bills) as T;
                }
                catch (BnException ex)
                {
                    LogHelper.Error("转账记录", ex);
                    // Returns null after a refusal.
                    return null;
                }
            });
        }

        /// <summary>
        /// 取消转账: 订单类型 (orderType) 为 "1" 房间时 CancelTransRoomAct, 否则 CancelTransAct; 服务端拒绝时为 null
        /// </summary>
        public static System.Threading.Tasks.Task<object> saveApply(this IBEA01Service service, Dictionary<string, object> apply)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    // A missing orderType reads as empty text and goes to CancelTransAct.
                    if (apply.TryGetString("orderType") == "1")
                    {
                        service.CancelTransRoomAct(apply);
                    }
                    else
                    {
                        service.CancelTransAct(apply);
                    }
                    // The request itself is returned on success, so a non-null result means the
                    // cancellation went through.
                    return (object)apply;
                }
                catch (BnException ex)
                {
                    LogHelper.Error("取消转账", ex);
                    return null;
                }
            });
        }

        #endregion

        #region 扫码支付 (PayingViewModel)

        /// <summary>
        /// 提交扫码支付 (GetOnlinePayInfo): req 含扫到的付款码 code
        /// </summary>
        public static object IFTradeRequest(this IBEA01Service service, object req)
        {
            // Passes the request through unchanged; refusals are not caught.
            return service.GetOnlinePayInfo(req);
        }

        #endregion

        #region 会员卡支付 (CreditReturn.VIPCardPayViewModel, VIPCardCouponViewModel)

        /// <summary>
        /// 会员卡列表 (GetVIPCardList) 的字典形式: code "0" 成功 (否则 message), response 为 JSON {cardList, note}
        /// </summary>
        public static Dictionary<string, object> getVIPCardList(this IBEA01Service service, Dictionary<string, object> req)
        {
            try
            {
                List<VIPCardInfo> cards = service.GetVIPCardList(req)?.cardlist ?? new List<VIPCardInfo>();
                // Most fields are fixed texts, and cardUid is copied from the request into every
                // card. The balance is split by sign: amount -80 gives overdueBalance "80" and
                // cardBalance "0", while amount 150 gives "0" and "150".
                var cardList = cards.Select(c => new Dictionary<string, object>
                {
                    { "cardNo", c.cardId }, { "cardUid", req.TryGetString("cardUid") }, { "qrID", c.cardId },
                    { "memberName", c.memberName }, { "mobile", c.phone }, { "PositionName", null },
                    { "isMain", "1" }, { "memberFlag", "1" }, { "memberCreditFlag", "0" }, { "phoneVerifyFlag", "1" },
                    { "holdBillBatchFlag", "0" }, { "linkRelation", "1" }, { "linkRelationCn", "本人" }, { "unpaidOrderFlag", "1" },
                    { "dailyConsumeLimit", "1" }, { "basicCreditDays", "0" },
                    { "monthaccapresent", "0" }, { "monthamt", "0" }, { "monthcapamt", "0" }, { "monthAmt", "0" }, { "dailyAmt", "0" },
                    { "creditLimit", "0" }, { "creditBalance", "0" }, { "overdueBalance", c.amount < 0 ? (-c.amount).ToString() : "0" },
                    { "cardBalance", Math.Max(c.amount, 0).ToString() }, { "cardBalance2", "0" }, { "cardBalance3", "0" },
                    { "cardBalance4", "0" }, { "cardBalance5", "0" }, { "freebalance", "0" }, { "temporaryFreeBalance", "0" }
                }).ToList();
                // note carries the not-found text only when the list is empty.
                string response = JsonConvert.SerializeObject(new { cardList, note = cardList.Count == 0 ? "会员卡信息不存在" : string.Empty });
                return new Dictionary<string, object> { { "code", "0" }, { "message", string.Empty }, { "response", response } };
            }
            catch (BnException ex)
            {
                // The refusal dictionary has no "response" key.
                return new Dictionary<string, object> { { "code", "1" }, { "message", ex.Message } };
            }
        }

        /// <summary>
        /// 会员卡的待付清算款 (GetVIPCardList): 余额为负的卡, totalAmt 为欠款
        /// </summary>
        public static Dictionary<string, object> VIPAccountingQuery(this IBEA01Service service, Dictionary<string, object> req)
        {
            // Refusals are not caught here.
            List<VIPCardInfo> cards = service.GetVIPCardList(req)?.cardlist ?? new List<VIPCardInfo>();
            // Only cards with a negative amount count, so amount -45.5 gives totalAmt "45.50".
            // With no such card, response is the JSON text of an empty array.
            var owed = cards.Where(c => c.amount < 0).Select(c => new Dictionary<string, object> { { "totalAmt", (-c.amount).ToString("0.00") } }).ToList();
            return new Dictionary<string, object> { { "response", JsonConvert.SerializeObject(owed) } };
        }

        /// <summary>
        /// 会员卡券的使用 (GetCoupList): 选用的券 (list 中的 FCouponID) 都在可用优惠券中时 IsMatch
        /// </summary>
        public static ImpGoodsPayDiscountResult GetImpGoodsPayDiscount(this IBEA01Service service, Dictionary<string, object> req)
        {
            try
            {
                List<CouponModel> usable = service.GetCoupList(req)?.couplist ?? new List<CouponModel>();
                // The "list" entry holds the chosen coupons as JSON text.
                var chosen = JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(req.TryGetString("list")) ?? new List<Dictionary<string, object>>();
                // Each chosen entry needs an FCouponID key, since the indexer throws for a missing
                // key. missing is the first chosen id not found among the usable coupIds. With no
                // chosen coupons nothing is missing, so IsMatch is true.
                string missing = chosen.Select(c => c["FCouponID"]?.ToString()).FirstOrDefault(id => !usable.Any(u => u.coupId == id));
                return new ImpGoodsPayDiscountResult { IsMatch = missing == null, Message = missing == null ? string.Empty : "优惠券" + missing + "不可用" };
            }
            catch (BnException ex)
            {
                // IsMatch stays false on refusal.
                return new ImpGoodsPayDiscountResult { Message = ex.Message };
            }
        }

        #endregion

        #region 确认开单 (ConfirmingOrderViewModel)

        /// <summary>
        /// 确认待确认的单 (ConfirmOrder): 成功时为 "success", 单的 SettleId 为单号; 否则为原因
        /// </summary>
        public static System.Threading.Tasks.Task<string> Cashier_CheckValidOrder(this IBEA01Service service, Enums.CheckValidOrderType type)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                // Reads the order currently selected in the shared ShopContext; whatever the
                // screen selected before this call is what gets confirmed.
                Models.SendOrder order = Models.ShopContext.Instance.SelectSendOrder;
                if (order?.Request == null)
                {
                    // Returns a message without contacting the service when there is no request to
                    // confirm.
                    return "没有待确认的单";
                }
                try
                {
                    // SettleId is written to the shared order object, so other readers of
                    // ShopContext see the new number.
                    order.SettleId = service.ConfirmOrder(order.Request);
                    LogHelper.Info("确认开单: 类型 " + type.OrderId + " 单号 " + order.SettleId);
                    // Callers compare against the literal "success"; every other text is an error
                    // message.
                    return "success";
                }
                catch (BnException ex)
                {
                    return ex.Message;
                }
            });
        }

        #endregion

        #region 更换项目 (ChangeItemViewModel)

        /// <summary>
        /// 更换项目的请求 (url 为 JLY_Parameter 的路径): 可选项目 (GetStaffItemList) 的 Data 为 [{Id, Name, Price}];
        /// 更换 (ChangeItem) 的 Data 为 {foodPrice}, 新项目在该员工项目 (GetStaffInfoByStaffNoOrStaffUid) 中的价格
        /// </summary>
        public static ViewModels.ChangeItem.CentreServerResult<T> PushDataToCentreServer<T>(this IBEA01Service service, string url, Dictionary<string, object> param) where T : class
        {
            var res = new ViewModels.ChangeItem.CentreServerResult<T>();
            try
            {
                object data;
                // The url selects the operation by exact equality with the JLY_Parameter
                // constants.
                if (url == ViewModels.ChangeItem.JLY_Parameter.OrderGetFoodMenuApiUrl)
                {
                    // Lists the items the staff member can do, as Id, Name and Price.
                    data = (service.GetStaffItemList(param)?.itemList ?? new List<JsCanDoModel>()).Select(i => new { Id = i.itemId, Name = i.name, Price = i.price });
                }
                else if (url == ViewModels.ChangeItem.JLY_Parameter.OrderUpdateFoodInfoApiUrl)
                {
                    service.ChangeItem(param);
                    // After the change, the staff member's items are fetched by the "staffID"
                    // value to read the new item's price.
                    var items = service.GetStaffInfoByStaffNoOrStaffUid(new { staffNo = param.TryGetString("staffID") })?.serverItem;
                    // foodPrice is null when the item given by "foodPLU" is not among them.
                    data = new { foodPrice = items?.FirstOrDefault(i => i.item_id == param.TryGetString("foodPLU"))?.price };
                }
                else
                {
                    // OperationIsSuccess is not set for an unsupported url.
                    res.ErrMessage = "不支持的请求: " + url;
                    return res;
                }
                // Data is JSON text, so T must be string or object for the as-cast to keep it.
                res.Data = JsonConvert.SerializeObject(data) as T;
                res.OperationIsSuccess = true;
            }
            catch (BnException ex)
            {
                // A refusal from ChangeItem skips the price lookup and leaves its text in
                // ErrMessage.
                res.ErrMessage = ex.Message;
            }
            return res;
        }

        /// <summary>
        /// 结账中的单 (BIllModel.Inst) 里该项目 (订单条码) 换为 itemId 与新价格
        /// </summary>
        public static bool UpData_ItemID(this IBEA01Service service, string itemId, double price, string orderBarcode, string accountBookId, string orderId, ViewModels.ChangeItem.OperationType type)
        {
            // Only the local bill model changes, and nothing is sent to the service. The first
            // item with the barcode is updated.
            OrderItemModel item = ViewModels.ChangeItem.BIllModel.Inst.订单商品.FirstOrDefault(i => i.订单条码 == orderBarcode);
            if (item == null)
            {
                return false;
            }
            item.itemId = itemId;
            item.price = price;
            return true;
        }

        /// <summary>
        /// 记下更换前的项目
        /// </summary>
        public static void InsertItemBeforeChange(this IBEA01Service service, string key, string itemId, string itemName, string orderBarcode)
        {
            LogHelper.Info(string.Format("更换项目 {0}: 原项目 {1} {2}", orderBarcode, itemId, itemName));
        }

        /// <summary>
        /// 记下更换后的项目
        /// </summary>
        public static void InsertItemAfterChange(this IBEA01Service service, string key, string itemId, string itemName, string orderBarcode)
        {
            // Besides logging, renames the matching item in the local bill, if there is one.
            LogHelper.Info(string.Format("更换项目 {0}: 新项目 {1} {2}", orderBarcode, itemId, itemName));
            OrderItemModel item = ViewModels.ChangeItem.BIllModel.Inst.订单商品.FirstOrDefault(i => i.订单条码 == orderBarcode);
            if (item != null)
            {
                item.itemName = itemName;
            }
        }

        /// <summary>
        /// 该项目已更换: 结账中的单有此项目
        /// </summary>
        public static bool UpdataItemChangeFlag(this IBEA01Service service, string key, string orderBarcode)
        {
            // True while the local bill still has an item with this barcode.
            return ViewModels.ChangeItem.BIllModel.Inst.订单商品.Any(i => i.订单条码 == orderBarcode);
        }

        #endregion

        #region 挂账还款 (CreditReturnViewModel)

        /// <summary>
        /// 挂账列表 (GetCreditList): Code 为 Success 时 CreditDatas 为挂账, 否则 Message 为原因
        /// </summary>
        public static ViewModels.CreditReturn.CreditListResult GetCreditListByCode(this IBEA01Service service, string code = null)
        {
            try
            {
                // Code tells success from refusal. CreditDatas is an empty list rather than null
                // after a refusal or a null reply.
                return new ViewModels.CreditReturn.CreditListResult
                {
                    Code = ViewModels.CreditReturn.StatusCode.Success,
                    CreditDatas = service.GetCreditList(new { code })?.creditCustList ?? new List<Models.CreditPay.CreditModel>()
                };
            }
            catch (BnException ex)
            {
                return new ViewModels.CreditReturn.CreditListResult { Code = ViewModels.CreditReturn.StatusCode.Fail, Message = ex.Message, CreditDatas = new List<Models.CreditPay.CreditModel>() };
            }
        }

        /// <summary>
        /// 挂账还款 (CreditRepayment): 返回还款的记录, orderNo 为还款单号
        /// </summary>
        public static Dictionary<string, object> RepayCredit(this IBEA01Service service, Models.CreditPay.CreditModel credit, double amount, PayMethodModel pay, string payMethodCode, string payInstitution)
        {
            // The request fields come from the credit and the chosen payment method.
            var req = new Dictionary<string, object>
            {
                { "code", credit.code }, { "coupId", credit.coupId }, { "amount", amount }, { "paymethodId", pay.id }, { "payType", pay.payType },
                { "payMethodCode", payMethodCode }, { "payInstitution", payInstitution }
            };
            // The reply is stored as orderNo in the same dictionary, so the return value is the
            // request plus that number. Refusals are not caught.
            req["orderNo"] = service.CreditRepayment(req);
            return req;
        }

        #endregion

        #region 账单查询与明细 (QueryBillViewModel, QueryBillDetailViewModel, OnLinePayViewModel)

        /// <summary>
        /// Runs the query on the thread pool. A refusal is captured as IsExcuteSuccess false with
        /// its message; other exceptions fault the task.
        /// </summary>
        private static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<T>> Query<T>(Func<T> query)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    return new ViewModels.QueryBillOrder.QueryResult<T> { data = query() };
                }
                catch (BnException ex)
                {
                    return new ViewModels.QueryBillOrder.QueryResult<T> { IsExcuteSuccess = false, ErrorMessage = ex.Message };
                }
            });
        }

        /// <summary>
        /// 一张已结账单的明细 (GetOrderDetail, 按付款单号)
        /// </summary>
        private static OrderDetailListRes DetailOf(IBEA01Service service, string orderNo)
        {
            // The order number is sent as orderSn. A null reply becomes an empty object, so
            // callers reading its lists or orderInfo get null instead of an exception.
            return service.GetOrderDetail(new { orderSn = orderNo }) ?? new OrderDetailListRes();
        }

        /// <summary>
        /// 期间内已结的账单 (GetPayOrderList), 每单一行: code 与 subOrder 为付款单号
        /// </summary>
        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<List<ViewModels.QueryBillOrder.CashierRow>>> QueryCashiers(this IBEA01Service service,
            string startDate, string endDate, int typeId, string cardNo, string staffNo, string phone, string roomNo, string orderNo, string workNo)
        {
            // One row per paid order: code and subOrder both carry the order number, and printRow
            // is 1-based.
            return Query(() => (service.GetPayOrderList(new { startDate, endDate, typeId, cardNo, staffNo, phone, roomNo, orderNo, workNo })?.orderinfo ?? new List<Models.QueryBillOrder.OrderInfoModel>())
                .Select((o, i) => new ViewModels.QueryBillOrder.CashierRow
                {
                    code = o.orderNo, subOrder = o.orderNo, items = o.cardNo, amt = o.amount, printRow = i + 1, staffMName = o.staffName, taxNo = o.orderSerialNo, time = o.createTime
                }).ToList());
        }

        /// <summary>
        /// 账单的线上支付 (GetOrderDetail)
        /// </summary>
        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<List<Models.QueryBillOrder.OnLinePayModel>>> QueryOnLinePay2(this IBEA01Service service, string code, string billItemNo)
        {
            return Query(() => (DetailOf(service, billItemNo).onlinePaymentList ?? new List<Models.QueryBillOrder.OnLinePayModel>()).Select(p =>
            {
                // Stamps the caller's code and order number onto each returned payment object.
                p.code = code;
                p.subOrder = billItemNo;
                return p;
            }).ToList());
        }

        /// <summary>
        /// 第三方平台的订单项 (本系统无)
        /// </summary>
        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<List<ViewModels.QueryBillOrder.CleanCrystalOrderItemModel>>> QueryCleanCrystalOrderItem(this IBEA01Service service, string logId)
        {
            // These queries answer locally with an empty list and make no call.
            return Query(() => new List<ViewModels.QueryBillOrder.CleanCrystalOrderItemModel>());
        }

        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<List<ViewModels.QueryBillOrder.CleanCrystalNewOrderMasterModel>>> QueryCleanCrystalNewOrderMaster(this IBEA01Service service, string logId)
        {
            return Query(() => new List<ViewModels.QueryBillOrder.CleanCrystalNewOrderMasterModel>());
        }

        /// <summary>
        /// 线下支付明细 (本系统的线上支付不分明细)
        /// </summary>
        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<List<ViewModels.QueryBillOrder.OnLinePayItemModel>>> QueryOnLinePayItem2(this IBEA01Service service, string code, string billItemNo)
        {
            return Query(() => new List<ViewModels.QueryBillOrder.OnLinePayItemModel>());
        }

        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<List<ViewModels.QueryBillOrder.OrderRefundState>>> QueryOrdersByIdList(this IBEA01Service service, List<string> orderIds, List<string> alignGoodsNos)
        {
            return Query(() => new List<ViewModels.QueryBillOrder.OrderRefundState>());
        }

        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.CHRefundLogData> QueryCHRefundLogDataAsync(this IBEA01Service service, string code, string payCode, string staffNo, int logType, string logId)
        {
            // Completes at once with an empty log object.
            return System.Threading.Tasks.Task.FromResult(new ViewModels.QueryBillOrder.CHRefundLogData());
        }

        /// <summary>
        /// 账单的收银记录 (GetOrderDetail): 单号与状态
        /// </summary>
        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<List<ViewModels.QueryBillOrder.CashierHisItemModel>>> QueryCashierHisById(this IBEA01Service service, string code, string billItemNo)
        {
            return Query(() =>
            {
                var info = DetailOf(service, billItemNo).orderInfo;
                // Returns at most one row: the order number and its status.
                return info == null ? new List<ViewModels.QueryBillOrder.CashierHisItemModel>()
                    : new List<ViewModels.QueryBillOrder.CashierHisItemModel> { new ViewModels.QueryBillOrder.CashierHisItemModel { code = info.orderno, CookeLog = info.statusVal } };
            });
        }

        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<string>> QueryRoomNo(this IBEA01Service service, string code, string billItemNo)
        {
            // data is null when the detail has no orderInfo.
            return Query(() => DetailOf(service, billItemNo).orderInfo?.rooms);
        }

        /// <summary>
        /// 会员卡类型、卡号与流水号
        /// </summary>
        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<ViewModels.QueryBillOrder.OtherMessage>> QueryOtherMessage(this IBEA01Service service, string code, string billItemNo)
        {
            return Query(() =>
            {
                var info = DetailOf(service, billItemNo).orderInfo;
                // Each field is null when the detail has no orderInfo.
                return new ViewModels.QueryBillOrder.OtherMessage { vip = info?.cardType, vipNo = info?.cardNo, bdOrderNo = info?.orderSerialNo };
            });
        }

        /// <summary>
        /// 账单的项目
        /// </summary>
        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<ViewModels.QueryBillOrder.BigRowData>> GetBigRowAmtData(this IBEA01Service service, string code, string billItemNo)
        {
            // The detail list becomes BigItemData, or an empty list when it is absent.
            return Query(() => new ViewModels.QueryBillOrder.BigRowData { BigItemData = DetailOf(service, billItemNo).detailList ?? new List<Models.QueryBillOrder.OrderItemModel>() });
        }

        /// <summary>
        /// 联系人 (会员名)
        /// </summary>
        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.ContactInfo> GetContactInfoAsync(this IBEA01Service service, string code, string billItemNo)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    // Unlike the Query helpers, a refusal here gives null rather than a failed
                    // result.
                    return new ViewModels.QueryBillOrder.ContactInfo { contactName = DetailOf(service, billItemNo).orderInfo?.memberName };
                }
                catch (BnException ex)
                {
                    LogHelper.Error("账单联系人", ex);
                    return null;
                }
            });
        }

        /// <summary>
        /// 客源与市场 (本系统无)
        /// </summary>
        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<ViewModels.QueryBillOrder.MarketSource>> GetMarketNameAndSourceNameAsync(this IBEA01Service service, string code, string billItemNo, string subOrder)
        {
            // Answers locally with an empty object; no call is made.
            return Query(() => new ViewModels.QueryBillOrder.MarketSource());
        }

        /// <summary>
        /// 联合账户 (本系统无: "N")
        /// </summary>
        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<ViewModels.QueryBillOrder.ValueData>> JudgeIsRelateAsync(this IBEA01Service service, string typeId, string code)
        {
            // Always answers "N" without calling the service.
            return Query(() => new ViewModels.QueryBillOrder.ValueData { value = "N" });
        }

        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<ViewModels.QueryBillOrder.ValueData>> NewVirtualAccountAsync(this IBEA01Service service, string accountCode)
        {
            return Query(() => new ViewModels.QueryBillOrder.ValueData { value = "N" });
        }

        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<object>> ConsolidatedAccountAsync(this IBEA01Service service, string accountCode)
        {
            // data is always null; no call is made.
            return Query(() => (object)null);
        }

        /// <summary>
        /// 账单的收款 (GetOrderDetail 的线上支付): 支付方式与金额, 收款工号
        /// </summary>
        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<ViewModels.QueryBillOrder.MoneyData>> GetMonyeAsync(this IBEA01Service service, string code, string billItemNo)
        {
            return Query(() =>
            {
                // One PayMethodModel per online payment. All of them share the order's operator
                // code as workNo and have empty userName.
                OrderDetailListRes detail = DetailOf(service, billItemNo);
                return new ViewModels.QueryBillOrder.MoneyData
                {
                    PayMethodList = (detail.onlinePaymentList ?? new List<Models.QueryBillOrder.OnLinePayModel>())
                        .Select(p => new PayMethodModel { name = p.payTypeName, payType = p.payType, PayAmount = p.amount, userName = string.Empty, workNo = detail.orderInfo?.operatorCode }).ToList()
                };
            });
        }

        /// <summary>
        /// 账单明细的请求 (url 为 UrlHelper.BEA01UrlProvider 的名字): 明细 (GetOrderDetail) 的 Model 为 OrderDetailListRes; 作废 (CancelBill) 的 Message 为应答
        /// </summary>
        public static System.Threading.Tasks.Task<PostResult> PostWithResult(this IBEA01Service service, string url, object request)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    // url must equal one of the BEA01UrlProvider constants.
                    switch (url)
                    {
                        case UrlHelper.BEA01UrlProvider.ORDERDETAIL:
                            // Model may be null when the service returns nothing.
                            return new PostResult { IsSuccess = true, Message = string.Empty, Model = service.GetOrderDetail(request) };
                        case UrlHelper.BEA01UrlProvider.CANCELORDER:
                            // The cancel reply text is returned as Message, or empty text when it
                            // is null.
                            return new PostResult { IsSuccess = true, Message = service.CancelBill(request) ?? string.Empty };
                        default:
                            // Unsupported urls report failure without a call.
                            return new PostResult { Message = "不支持的请求: " + url };
                    }
                }
                catch (BnException ex)
                {
                    // A null message becomes empty text.
                    return new PostResult { Message = ex.Message ?? string.Empty };
                }
            });
        }

        /// <summary>
        /// 线上支付退款 (RefundOnlinePayment)
        /// </summary>
        public static System.Threading.Tasks.Task<ViewModels.QueryBillOrder.QueryResult<object>> RefundMoney(this IBEA01Service service, string logId, string billNo, string workNo)
        {
            return Query(() =>
            {
                service.RefundOnlinePayment(new { logId, billNo, workNo });
                // On success, data is the logId.
                return (object)logId;
            });
        }

        /// <summary>
        /// 作废账单时一并作废其尚未失效的结算二维码; 服务端拒绝 (如二维码已过期) 时为 false
        /// </summary>
        public static bool TerminateBillOrderWithBarCodePayMode(this IBEA01Service service, string orderNo)
        {
            try
            {
                // Calls the endpoint directly over HTTP with only the order number; success means
                // no refusal.
                BN_Base.Net.NetUtil.httpRequest("bea01/terminatebillorderwithbarcodepaymode", BN_Base.Net.HttpType.Post, new { orderNo });
                return true;
            }
            catch (BnException ex)
            {
                LogHelper.Error("作废的二维码", ex);
                return false;
            }
        }

        /// <summary>
        /// 重打付款小票 (ReprintOrder) 与二维码 (RePrintQrCode, 打印二维码内容与有效期)
        /// </summary>
        public static List<QrCodeInfo> ReprintReceipt(this IBEA01Service service, string orderNo)
        {
            // The receipt is reprinted before the QR codes, so a refusal here throws before any QR
            // code is printed.
            service.ReprintOrder(new { orderNo });
            List<QrCodeInfo> codes = service.RePrintQrCode(new { orderNo }) ?? new List<QrCodeInfo>();
            foreach (QrCodeInfo code in codes)
            {
                // Each QR code prints as its own job with card number, content and expiry.
                BN_PrintService.Print("二维码 " + code.hardCardNo, new[] { "手牌: " + code.hardCardNo, code.qrData, "有效期至: " + code.expirationDate });
            }
            return codes;
        }

        #endregion

        #region 转账 (TransferViewModel)

        /// <summary>
        /// 手牌 (GetHardInfo): s 为手牌, e 为 {retData: {HANDCARD_ITEM: 手牌及 canUse (已开单为 "1"), cardType, CARD_TYPE, SYSTEM_CODE, HANDCARD_UID, PLATFORM_TYPE}}
        /// </summary>
        public static async System.Threading.Tasks.Task GetQueryCardByCardId(this IBEA01Service service, Dictionary<string, object> para, Action<HandCardDetailModel, JObject> callback)
        {
            // The card is queried with the same value as both card number and card id.
            string cardId = para.TryGetString("CARD_ID");
            HandCardDetailModel card;
            try
            {
                // The service call runs on the thread pool and is awaited; a null reply gives an
                // empty model.
                card = await System.Threading.Tasks.Task.Run(() => service.GetHardInfo(new { cardNo = cardId, cardId })) ?? new HandCardDetailModel();
            }
            catch (BnException ex)
            {
                SnackTip(ex.Message);
                // On refusal the callback is never called, and the screen only sees the red tip.
                return;
            }
            // Upper-case fields that the reply left empty are filled from their lower-case
            // counterparts or from fixed defaults.
            card.CARD_ID = card.CARD_ID ?? card.id ?? cardId;
            card.CARD_TYPE = card.CARD_TYPE ?? card.type.ToString();
            card.SYSTEM_CODE = card.SYSTEM_CODE ?? "BEA01";
            card.HANDCARD_UID = card.HANDCARD_UID ?? card.cardIds ?? string.Empty;
            card.PLATFORM_TYPE = card.PLATFORM_TYPE ?? string.Empty;
            JObject item = JObject.FromObject(card);
            // canUse is "1" for any status above 0.
            item["canUse"] = card.status > 0 ? "1" : "0";
            item["cardType"] = "1";
            item["DepositAmount"] = card.HOUSE_PLAY_CREDIT;
            // Wraps the card JSON as retData.HANDCARD_ITEM.
            callback(card, new JObject { ["retData"] = new JObject { ["HANDCARD_ITEM"] = item } });
        }

        /// <summary>
        /// 手牌的账单 (GetOrderListByCardNoOrUid) 为一个房间行: 消费 (HOUSE_PLAY_CREDIT) 与储值 (WALLET_DEPOSIT_AF); cardAvailable "2" 为账单有未成交的项目
        /// </summary>
        public static void GetTransferData(this IBEA01Service service, Dictionary<string, object> para, Action<OrderInfo, JObject> callback)
        {
            string cardId = para.TryGetString("CARD_ID");
            OrderInfo info;
            try
            {
                // Queries by card id and the HANDCARD_UID from the parameters; a null reply counts
                // as an empty order.
                info = service.GetOrderListByCardNoOrUid(new GetOrderListByCardReq { cardId = cardId, cardUid = para.TryGetString("HANDCARD_UID") }) ?? new OrderInfo();
            }
            catch (BnException ex)
            {
                SnackTip(ex.Message);
                // No callback on refusal.
                return;
            }
            // Orders of 120 and 80 with one deposit of 300 give HOUSE_PLAY_CREDIT 200 and
            // WALLET_DEPOSIT_AF 300.
            double consumption = (info.orderinfo ?? new List<OrderItemModel>()).Sum(o => o.amount);
            var deposits = info.depositInfos ?? new List<Models.DepositPay.DepositModel>();
            double deposit = deposits.Sum(d => d.payAmount);
            // Before and after values are equal and the offsets are 0, since nothing moves here.
            // DEPOSIT_TYPE is the first deposit's method name, or empty text.
            var room = new JObject
            {
                ["CARD_ID"] = cardId, ["ROOM_UID"] = info.roominfo?.roomUid ?? string.Empty, ["roomUid"] = string.Empty, ["REMARK"] = string.Empty,
                ["HOUSE_PLAY_CREDIT"] = consumption, ["DEPOSIT_AMOUNT"] = deposit,
                ["HOUSE_PLAY_CREDIT_BF"] = consumption, ["HOUSE_PLAY_CREDIT_OS"] = 0, ["HOUSE_PLAY_CREDIT_AF"] = consumption,
                ["WALLET_DEPOSIT_BF"] = deposit, ["WALLET_DEPOSIT_OS"] = 0, ["WALLET_DEPOSIT_AF"] = deposit, ["WALLET_POINT_OS"] = 0, ["ROOM_REBATE"] = 0,
                ["DEPOSIT_TYPE"] = deposits.Select(d => d.pmName).FirstOrDefault() ?? string.Empty
            };
            // Exactly one room row is returned per card.
            callback(info, new JObject { ["roomList"] = new JArray(room), ["cardAvailable"] = info.purOrderStatus ? "1" : "2" });
        }

        private static List<Models.DepositPay.DepositModel> DepositsOf(IBEA01Service service, string cardId)
        {
            // Queries deposits for a single card id; a null reply gives an empty list.
            return service.GetOrderDepositList(new { cardIds = new List<string> { cardId } }) ?? new List<Models.DepositPay.DepositModel>();
        }

        /// <summary>
        /// 手牌的储值记录 (GetOrderDepositList)
        /// </summary>
        public static void GetHouseDepositRecords(this IBEA01Service service, Dictionary<string, object> para, Action<object, ViewModels.Transfer.HouseDepositRecords> callback)
        {
            try
            {
                var records = new ViewModels.Transfer.HouseDepositRecords();
                // Before and after balances both equal the deposit's amount.
                records.houseDepositList.AddRange(DepositsOf(service, para.TryGetString("CARD_ID")).Select(d => new ViewModels.Transfer.HouseDepositRecord
                {
                    DEPOSIT_LOG_UID = d.id, DEPOSIT_TYPE = d.pmName, DEPOSIT_AMOUNT = d.payAmount, WALLET_DEPOSIT_BF = d.payAmount, WALLET_DEPOSIT_AF = d.payAmount, DEP_INFO = d.remark
                }));
                callback(para, records);
            }
            catch (BnException ex)
            {
                SnackTip(ex.Message);
            }
        }

        /// <summary>
        /// 转入手牌的储值 (GetOrderDepositList)
        /// </summary>
        public static void GetDepositItem(this IBEA01Service service, Dictionary<string, object> para, Action<object, List<Models.DepositPay.DepositModel>> callback)
        {
            try
            {
                // The deposit list goes to the callback as returned; a refusal only shows a red
                // tip.
                callback(para, DepositsOf(service, para.TryGetString("CARD_ID")));
            }
            catch (BnException ex)
            {
                SnackTip(ex.Message);
            }
        }

        /// <summary>
        /// 储值转账: SRC_CARD_ID 的储值转到 DST_CARD_ID_LIST; 转出手牌在房钟时 TransferRoomDeposit (加 roomUid), 否则 TransferDeposit.
        /// i 为转入的手牌, HOUSE_PLAY_CREDIT 为转出的储值
        /// </summary>
        public static void GetTransfer(this IBEA01Service service, Dictionary<string, object> para, Action<object, HandCardDetailModel> callback)
        {
            string src = para.TryGetString("SRC_CARD_ID");
            try
            {
                // The source card's order is read first to get its deposits and its room.
                OrderInfo info = service.GetOrderListByCardNoOrUid(new GetOrderListByCardReq { cardId = src }) ?? new OrderInfo();
                // The amount reported is the source's deposit total before the transfer.
                double amount = (info.depositInfos ?? new List<Models.DepositPay.DepositModel>()).Sum(d => d.payAmount);
                // Copies para so that adding roomUid leaves the caller's dictionary unchanged.
                var req = new Dictionary<string, object>(para);
                // A room uid on the source order selects the room transfer and is added to the
                // request.
                if (!string.IsNullOrEmpty(info.roominfo?.roomUid))
                {
                    req["roomUid"] = info.roominfo.roomUid;
                    service.TransferRoomDeposit(req);
                }
                else
                {
                    service.TransferDeposit(req);
                }
                // CARD_ID carries the DST_CARD_ID_LIST text as given. The callback is skipped on
                // refusal.
                callback(para, new HandCardDetailModel { CARD_ID = para.TryGetString("DST_CARD_ID_LIST"), HOUSE_PLAY_CREDIT = amount });
            }
            catch (BnException ex)
            {
                SnackTip(ex.Message);
            }
        }

        /// <summary>
        /// 服务转账 (TransferAct): 选中的项目 (所在手牌与单号) 转入 toCardId
        /// </summary>
        public static void TransferItems(this IBEA01Service service, string toCardId, List<OrderItemModel> items)
        {
            // fromCardIds lists each source card once, even when several items share it, while
            // orderIds keeps every item. Refusals are not caught.
            service.TransferAct(new
            {
                toCardId,
                fromCardIds = items.Select(i => i.cardId).Distinct().ToList(),
                orderIds = items.Select(i => i.orderId).ToList()
            });
        }

        #endregion

        #region 押金退款 (DepositItemViewModel)

        /// <summary>
        /// 退押金 (ClearHardOrderDeposit): 手牌的该押金, 退到的卡号与金额; 返回退款小票的内容
        /// </summary>
        public static List<string> RefundDeposit(this IBEA01Service service, Models.DepositPay.DepositModel deposit, string cardNo, double amount)
        {
            // Refusals are not caught, so no receipt lines are produced when the refund fails.
            service.ClearHardOrderDeposit(new { cardId = deposit.hardCardId, depositId = deposit.id, cardNo, amount });
            // The receipt time is the local clock when the refund call returns.
            return new List<string> { "手牌: " + deposit.hardCardNo, deposit.pmName + ": " + amount.ToString("0.00"), "时间: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
        }

        #endregion

        private static void SnackTip(string msg)
        {
            // Red tips appear only when a checkout screen has registered its Snackbar; otherwise
            // the text is only logged.
            Common.SnackMessageSetting.MessageSetting(msg, System.Drawing.Color.Red);
        }
    }
}

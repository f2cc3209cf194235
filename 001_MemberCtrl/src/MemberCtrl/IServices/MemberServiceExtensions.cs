/*
 * Adapts IMemberService to the call shapes the member views use, turning each service result into
 * a dictionary, a JSON string, an HttpResult, a ServiceResult or a status object. Methods that
 * return Task run the service call on the thread pool through Task.Run, off the calling thread.
 * Call and Result turn a BnException into a failure object. Methods that use neither helper and
 * have no catch let the exception fault their Task or reach the caller. Most card lookups go
 * through GetMemberInfo and use only the first card returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using MemberCtrl.APIRepository;
using System.Threading.Tasks;
using BN_Base.Commands;
using BN_Base.Comm;
using BN_Utils;
using BN_Utils.HttpConnect;
using BN_Utils.Utils.MemberCard;
using MemberCtrl.Dto;
using MemberCtrl.Dto.Reprint;
using MemberCtrl.Models;
using Newtonsoft.Json;

namespace MemberCtrl.IServices
{
    /// <summary>
    /// 视图模型的调用写法 => IMemberService 已声明的方法
    /// </summary>
    public static class MemberServiceExtensions
    {
        /// <summary>
        /// 按卡查会员 (GetMemberInfo): "Error_code" 0 查到 ("Data" 为第一张卡), -1 无此会员
        /// </summary>
        public static Task<Dictionary<string, string>> GetCardInfo(this IMemberService service, Dictionary<string, string> req)
        {
            // Error_code "0" with the first card serialized into "Data" when GetMemberInfo returns
            // a card, otherwise "-1" with a null Data; a BnException faults the returned task.
            return Task.Run(() =>
            {
                MemberCardModel card = service.GetMemberInfo(req)?.cardList?.FirstOrDefault();
                return card == null
                    ? new Dictionary<string, string> { { "Error_code", "-1" }, { "Data", null } }
                    : new Dictionary<string, string> { { "Error_code", "0" }, { "Data", JsonConvert.SerializeObject(card) } };
            });
        }

        /// <summary>
        /// 换卡 (ChangeCard)
        /// </summary>
        public static Task<HttpResult> Change_Card_MembersApiMembersChangeCardMcardIdPostAsync(this IMemberService service, string memberCardId, string oldCardId, string cardUid)
        {
            return Task.Run(() => Result(() =>
            {
                // The value is always empty on success; a BnException becomes success false with
                // the message.
                service.ChangeCard(new { memberCardId, oldCardId, cardUid });
                return string.Empty;
            }));
        }

        /// <summary>
        /// 换卡前查卡费 (GetCardFee): 未付时失败, errorCode 为服务端的提示
        /// </summary>
        public static HttpResult GetRentHoursCtrl_CardFeeApi_CardFee_(this IMemberService service, string memberCardId, string oldCardId)
        {
            return Result(() =>
            {
                // Only success or failure matters here; on failure, errorCode carries the
                // service's message, as filled by Result.
                service.GetCardFee(new { memberCardId, oldCardId });
                return string.Empty;
            });
        }

        /// <summary>
        /// 收卡费 (PayCardFee)
        /// </summary>
        public static HttpResult RentHoursCtrl_CardFeeApi_CardFee_(this IMemberService service, string memberCardId, string oldCardId)
        {
            return Result(() =>
            {
                service.PayCardFee(new { memberCardId, oldCardId });
                return string.Empty;
            });
        }

        /// <summary>
        /// 新卡已属的会员 (GetMemberInfo): value 为 {"cardCode"}, 空卡为 ""
        /// </summary>
        public static HttpResult GetMemberByCardIdApiMembersMcardIdGet(this IMemberService service, string memberCardId, string cardUid)
        {
            return Result(() =>
            {
                // An empty string means no card came back for the uid; otherwise the value is JSON
                // whose cardCode is that card's cardNo, e.g. {"cardCode":"1001"}.
                MemberCardModel card = service.GetMemberInfo(new { cardUid })?.cardList?.FirstOrDefault();
                return card == null ? string.Empty : JsonConvert.SerializeObject(new SimpleMemberModel { cardCode = card.cardNo });
            });
        }

        /// <summary>
        /// 会员卡详情 (GetMemberCardDetail) 的 JSON
        /// </summary>
        public static Task<string> GetMember_CardMcardIdAsync(this IMemberService service, string memberCardId)
        {
            // A null detail or a null cardinfo serializes to the text "null", not to null.
            return Task.Run(() => JsonConvert.SerializeObject(service.GetMemberCardDetail(new { memberCardId })?.cardinfo));
        }

        /// <summary>
        /// 余额转移 (TransferBalance), 成功时为转出卡转移后的详情 (GetMemberCardDetail)
        /// </summary>
        public static Task<ServiceResult<MemberCardDetailRes>> MemberShift(this IMemberService service, string cardNo, Dictionary<string, string> transferAmt)
        {
            return Task.Run(() => Call(() =>
            {
                // Each dictionary entry becomes one transfer, with the key as cardId and the value
                // as amount, e.g. {"C2":"50"} gives [{cardId:"C2",amount:"50"}].
                service.TransferBalance(new { cardNo, transfers = transferAmt.Select(t => new { cardId = t.Key, amount = t.Value }).ToList() });
                // The detail is read after the transfer; if it comes back null, Call reports the
                // failure "查无数据" even though the transfer call returned normally.
                return service.GetMemberCardDetail(new { cardNo });
            }));
        }

        /// <summary>
        /// 会员卡详情 (GetMemberCardDetail)
        /// </summary>
        public static ServiceResult<MemberCardDetailRes> QueryMemberCardDetail(this IMemberService service, string memberCardId)
        {
            return Call(() => service.GetMemberCardDetail(new { memberCardId }));
        }

        /// <summary>
        /// 按卡的物理号查会员卡详情 (GetMemberCardDetail)
        /// </summary>
        public static Task<ServiceResult<MemberCardDetailRes>> QueryMemberCardDetailByUId(this IMemberService service, string cardUid)
        {
            return Task.Run(() => Call(() => service.GetMemberCardDetail(new { cardUid })));
        }

        /// <summary>
        /// 卡种 (GetMemberTypeList 的名称 + GetCardTypeInfo 的详情)
        /// </summary>
        public static ServiceResult<CardTypeInfoList> QueryMemberType(this IMemberService service, CardTypeReq req)
        {
            return Call(() =>
            {
                var result = new CardTypeInfoList();
                foreach (MemberTypeModel type in service.GetMemberTypeList()?.typelist ?? new List<MemberTypeModel>())
                {
                    // A null TypeId keeps every type; otherwise only a type with an equal typeId
                    // is looked up.
                    if (req.TypeId != null && type.typeId != req.TypeId)
                    {
                        continue;
                    }
                    // One GetCardTypeInfo call per kept type; a null detail still gives an entry
                    // with id and name. A BnException on any type makes the whole result a
                    // failure.
                    CardTypeInfo info = service.GetCardTypeInfo(new { typeId = type.typeId }) ?? new CardTypeInfo();
                    info.Id = type.typeId;
                    info.Name = type.typeName;
                    result.List.Add(info);
                }
                return result;
            });
        }

        /// <summary>
        /// 读一张会员卡 (读卡器) 并查出它的会员 (GetMemberInfo)
        /// </summary>
        public static Task<List<ReadCardMember>> OnClickReading(this IMemberService service)
        {
            return Task.Run(() =>
            {
                // null means no card was read, which gives an empty list without calling the
                // service.
                string cardUid = MemberCardOriginExcute.ReadCardUid(null);
                if (cardUid == null)
                {
                    return new List<ReadCardMember>();
                }
                // One row per card GetMemberInfo returns for the uid, each carrying the same uid.
                return (service.GetMemberInfo(new { cardUid })?.cardList ?? new List<MemberCardModel>())
                    .Select(card => new ReadCardMember
                    {
                        MemberCardUid = cardUid,
                        MemberTypeId = card.typeId,
                        MemberType = card.cardName,
                        MemberNo = card.cardNo,
                        Phone = card.phone,
                        Name = card.memberName
                    }).ToList();
            });
        }

        /// <summary>
        /// 会员类型列表 (GetMemberTypeList): 每个类型的 SelectCommand 调用 onSelect(类型, 参数)
        /// </summary>
        public static List<MemberTypeList> MemberTypeSelect(this IMemberService service, int pageSize, Action<object, object> onSelect)
        {
            var list = new List<MemberTypeList>();
            List<MemberTypeModel> types;
            try
            {
                types = service.GetMemberTypeList()?.typelist ?? new List<MemberTypeModel>();
            }
            catch (BnException ex)
            {
                // A listing failure is logged and gives an empty list instead of an exception.
                LogHelper.Error("会员类型列表", ex);
                return list;
            }
            // Take caps the list at pageSize entries; zero or a negative value gives none.
            foreach (MemberTypeModel type in types.Take(pageSize))
            {
                // The foreach variable is fresh on each iteration, so each command passes its own
                // type, together with the command parameter, to onSelect; the command is stored on
                // the model object itself.
                type.SelectCommand = new DelegateCommand(o => onSelect(type, o));
                list.Add(new MemberTypeList { model = type });
            }
            return list;
        }

        /// <summary>
        /// 选定该类型 (GetCardTypeInfo 查到该卡种时): 调用 onSelected
        /// </summary>
        public static bool MemberTypeSelect(this IMemberService service, MemberTypeList item, MemberTypeModel model, Action<object> onSelected)
        {
            // An explicit model wins over the list item's model, and item is not read when model
            // is given.
            MemberTypeModel type = model ?? item.model;
            try
            {
                // The type can be selected only when its card-type info can be read; null info or
                // a BnException returns false without calling onSelected.
                if (service.GetCardTypeInfo(new { typeId = type.typeId }) == null)
                {
                    return false;
                }
            }
            catch (BnException)
            {
                return false;
            }
            onSelected(type);
            return true;
        }

        /// <summary>
        /// 删除会员类型 (DeleteMemberType): 失败时 errorMessage 为原因
        /// </summary>
        public static bool MemberTypeDelete(this IMemberService service, MemberTypeList item, out string errorMessage, Action<object> onDeleted)
        {
            errorMessage = string.Empty;
            try
            {
                // onDeleted runs only after this returns normally; errorMessage stays empty on
                // success.
                service.DeleteMemberType(new { typeId = item.model.typeId });
            }
            catch (BnException ex)
            {
                errorMessage = ex.Message;
                return false;
            }
            onDeleted(item.model);
            return true;
        }

        /// <summary>
        /// 充送规则校验: 金额须大于0, 须已授权, 非自定义的规则须仍是该卡种的规则 (GetCardTypeInfo)
        /// </summary>
        public static bool MemberAccountRechargeVerify(this IMemberService service, RcgGiveModel rule, bool isAuth, out string msg)
        {
            msg = null;
            // Fails only when both amounts are zero or less: pay 0 with give 10 passes, while pay
            // 0 with give 0 fails.
            if (rule.PayMoney <= 0 && rule.GiveMoney <= 0)
            {
                msg = "充值金额必须大于0";
                return false;
            }
            // When not authorized, this returns false with msg left null, so the caller gets no
            // text to show.
            if (!isAuth)
            {
                return false;
            }
            // Self-defined rules (IsSelfDefine "1") are accepted without asking the server.
            if ("1".Equals(rule.IsSelfDefine))
            {
                return true;
            }
            try
            {
                List<RcgGiveModel> grades = service.GetCardTypeInfo(new { typeId = rule.typeId })?.rcgGiveGrades;
                // The rule's id must still appear among the type's current grades; a null list
                // counts as not found.
                if (grades == null || !grades.Any(g => g.id == rule.id))
                {
                    msg = "该充送规则已失效";
                    return false;
                }
            }
            catch (BnException ex)
            {
                msg = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 会员卡使用记录 (GetMemberUseList); 失败时 IsSuccess 为 false
        /// </summary>
        public static MemberUseRes Search(this IMemberService service, MemberUseSearchReq req)
        {
            try
            {
                // A null reply becomes an empty result that still reports success, with Data as an
                // empty list.
                return service.GetMemberUseList(req) ?? new MemberUseRes();
            }
            catch (BnException ex)
            {
                return new MemberUseRes { IsSuccess = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// 会员卡使用记录详情 (GetMemberUseDetail); 失败时 IsSuccess 为 false
        /// </summary>
        public static MemberUseDetailRes GetMemberUserDetail(this IMemberService service, string orderId)
        {
            try
            {
                // Same shape as Search: null becomes an empty success, and a BnException becomes a
                // failure carrying the message.
                return service.GetMemberUseDetail(new { orderId }) ?? new MemberUseDetailRes();
            }
            catch (BnException ex)
            {
                return new MemberUseDetailRes { IsSuccess = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// 售卡记录 (GetCardSaleList, recordType 0)
        /// </summary>
        public static Task<IEnumerable<SaleListModel>> GetMemberSaleList(this IMemberService service, string recordNo, string memberNo, string startTime, string endTime,
            string memberName, string memberPhone, string startDate, string endDate, string operId, string staffId)
        {
            // recordType 0 selects sale records from the same list call the refund query makes
            // with 1.
            return Task.Run(() => SaleList(service, 0, recordNo, memberNo, startTime, endTime, memberName, memberPhone, operId, staffId));
        }

        /// <summary>
        /// 退款记录 (GetCardSaleList, recordType 1)
        /// </summary>
        public static Task<IEnumerable<RefundListModel>> GetMemberDealList(this IMemberService service, string recordNo, string memberNo, string startTime, string endTime,
            string memberName, string memberPhone, string startDate, string endDate, string operId, string staffId)
        {
            // Each sale row becomes a refund row, with the sale's CardAmt as RefundMoney. The
            // projection is deferred, so each enumeration builds new rows.
            return Task.Run(() => SaleList(service, 1, recordNo, memberNo, startTime, endTime, memberName, memberPhone, operId, staffId)
                .Select(sale => new RefundListModel
                {
                    MemberNo = sale.MemberNo,
                    RecordNo = sale.RecordNo,
                    MemberName = sale.MemberName,
                    MemberPhone = sale.MemberPhone,
                    RecordTime = sale.RecordTime,
                    RefundMoney = sale.CardAmt,
                    OperId = sale.OperId,
                    OperName = sale.OperName,
                    StaffId = sale.StaffId,
                    StaffName = sale.StaffName,
                    Comment = sale.Comment
                }));
        }

        private static IEnumerable<SaleListModel> SaleList(IMemberService service, int recordType, string recordNo, string memberNo, string startTime, string endTime,
            string memberName, string memberPhone, string operId, string staffId)
        {
            // Renames fields for the service: memberNo is sent as cardNo and memberPhone as phone.
            SaleListRes res = service.GetCardSaleList(new { recordType, recordNo, cardNo = memberNo, startTime, endTime, memberName, phone = memberPhone, operId, staffId });
            // A null reply or a null list gives an empty sequence.
            return res?.saleList ?? new List<SaleListModel>();
        }

        /// <summary>
        /// 一笔记录的详情 (GetSellRechgDetail): 退款、退卡用的信息
        /// </summary>
        public static Task<GetConsumeInfoResponse> GetConsumeInfo(this IMemberService service, string recordId)
        {
            return Task.Run(() =>
            {
                string detail = service.GetSellRechgDetail(new { recordId });
                // The card number is read from the first record of the detail JSON; it is null if
                // absent or if the detail is not valid JSON.
                string cardNo = DetailValue(detail, "cardNo");
                // The same id, card number and raw detail fill both the response and its Info,
                // which is a DacardMemberModel.
                return new GetConsumeInfoResponse
                {
                    RecordId = recordId,
                    CardNo = cardNo,
                    Detail = detail,
                    Info = new DacardMemberModel { RecordId = recordId, CardNo = cardNo, Detail = detail }
                };
            });
        }

        /// <summary>
        /// 该记录的退款详情 (GetSellRechgDetail)
        /// </summary>
        public static Task<string> GetRefundHistoryMoneyNew(this IMemberService service, string recordId)
        {
            // recordType 1 asks for the refund side of the record; the raw string is returned
            // unchanged.
            return Task.Run(() => service.GetSellRechgDetail(new { recordId, recordType = 1 }));
        }

        private static string DetailValue(string detail, string key)
        {
            try
            {
                // A null detail parses as the JSON literal null, which is neither array nor
                // object, so the result is null.
                Newtonsoft.Json.Linq.JToken token = Newtonsoft.Json.Linq.JToken.Parse(detail ?? "null");
                // For an array, only the first element is used, e.g.
                // [{"cardNo":"A1"},{"cardNo":"A2"}] gives "A1"; an empty array gives null.
                Newtonsoft.Json.Linq.JToken first = token is Newtonsoft.Json.Linq.JArray array ? array.FirstOrDefault() : token;
                return (first as Newtonsoft.Json.Linq.JObject)?[key]?.ToString();
            }
            catch (JsonException)
            {
                // Malformed text throws a JsonReaderException, which is a JsonException, so it
                // gives null instead of failing the caller.
                return null;
            }
        }

        /// <summary>
        /// 会员充值 (RechargeCard)
        /// </summary>
        public static ServiceResult<PayInfoRes> Member_Recharge(this IMemberService service, Dictionary<string, object> args)
        {
            // Because of the null substitute, Call reports success whenever the service returns
            // without a BnException.
            return Call(() => service.RechargeCard(args) ?? new PayInfoRes());
        }

        /// <summary>
        /// 读到的卡的卡号 (GetMemberInfo)
        /// </summary>
        public static CardNoResult GetCardNo(this IMemberService service, string cardUid)
        {
            try
            {
                MemberCardModel card = service.GetMemberInfo(new { cardUid })?.cardList?.FirstOrDefault();
                // When no card is found, msg holds the uid; when the lookup fails, msg holds the
                // exception message instead.
                return card == null
                    ? new CardNoResult { IsSuccess = false, errorMsg = "未找到该会员卡", msg = cardUid }
                    : new CardNoResult { IsSuccess = true, no = card.cardNo };
            }
            catch (BnException ex)
            {
                return new CardNoResult { IsSuccess = false, errorMsg = "查卡失败", msg = ex.Message };
            }
        }

        /// <summary>
        /// 收款 (DaoApi.Pay: 售卡或充值); 已取消时不再发起
        /// </summary>
        public static OpTxStatus GetOpTxStatus(this IMemberService service, object req, int useType, CancellationToken token)
        {
            // Cancellation is checked once, before paying; once DaoApi.Pay has started, the token
            // is not checked again.
            if (token.IsCancellationRequested)
            {
                return new OpTxStatus { Err = new OperationCanceledException("支付已取消") };
            }
            try
            {
                // A request that is not a string-to-object dictionary is replaced by an empty one,
                // which has no scene and so is paid as a sale. The pay result is discarded, and
                // success means only that no BnException was thrown.
                DaoApi.Pay(service, req as Dictionary<string, object> ?? new Dictionary<string, object>(), useType);
                return new OpTxStatus { Tip = "支付成功" };
            }
            catch (BnException ex)
            {
                return new OpTxStatus { Err = ex };
            }
        }

        /// <summary>
        /// 界面空闲时执行 poll (未取消时)
        /// </summary>
        public static void PollStatus(this IMemberService service, Action poll, CancellationToken token)
        {
            // Queued on the calling thread's dispatcher at Background priority, so it runs after
            // pending input and rendering; the token is checked when poll is about to run, not
            // when it is queued.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                if (!token.IsCancellationRequested)
                {
                    poll();
                }
            }), DispatcherPriority.Background);
        }

        /// <summary>
        /// 售卡 (SaleCard; 已有该会员的卡时为充值 RechargeCard), 返回售卡后的会员和卡 (GetMemberInfo);
        /// 已由收款界面售卡时 (paid 为其结果) 只读回会员和卡
        /// </summary>
        public static Task<MemberInfoModel> MemberUpdate(this IMemberService service, CardUpdateRequest req, PayInfoRes paid = null)
        {
            return Task.Run(() =>
            {
                // A non-null paid skips the service call. Otherwise, a request whose member has no
                // card sells one, and a request with a card recharges it.
                PayInfoRes pay = paid ?? (req.First?.Card == null ? service.SaleCard(req) : service.RechargeCard(req));
                // The card's number wins over the member's; if both are missing, a null cardNo is
                // sent.
                string cardNo = req.First?.Card?.cardNo ?? req.First?.cardNo;
                MemberQueryRes res = service.GetMemberInfo(new { cardNo });
                // The server's first member is preferred, then the request's member, so the
                // returned object may be req.First itself, changed in place.
                MemberInfoModel info = res?.memberInfo?.FirstOrDefault() ?? req.First ?? new MemberInfoModel();
                info.Card = res?.cardList?.FirstOrDefault() ?? req.First?.Card;
                // UpdateId is the pay result's RelationOrderId, or null when there is no pay
                // result.
                info.UpdateId = pay?.RelationOrderId;
                return info;
            });
        }

        /// <summary>
        /// 卡种的充送规则、起充金额和卡种详情 (GetCardTypeInfo)
        /// </summary>
        public static Task<Tuple<List<RcgGiveModel>, decimal, MemberTypeInfoModel>> MemberTypeRcgGive(this IMemberService service, string typeId, int state)
        {
            return Task.Run(() =>
            {
                CardTypeInfo info = service.GetCardTypeInfo(new { typeId, state });
                // Missing info gives an empty rule list, a starting amount of 0 and an empty type
                // detail; payAmount is converted to decimal.
                return Tuple.Create(info?.rcgGiveGrades ?? new List<RcgGiveModel>(), (decimal)(info?.typeinfo?.payAmount ?? 0), info?.typeinfo ?? new MemberTypeInfoModel());
            });
        }

        /// <summary>
        /// 按卡查会员 (GetMemberInfo): type 0 为卡号 ("@" 开头), 1 为卡的物理号; 查不到时 MemberInfo 为 null
        /// </summary>
        public static HandleTypeInfo QueryMemberByCard(this IMemberService service, string card, int type)
        {
            try
            {
                // Type 0 drops the first character, so "@1001" queries cardNo "1001"; any other
                // type sends the text unchanged as cardUid.
                MemberQueryRes res = service.GetMemberInfo(type == 0 ? (object)new { cardNo = card.Substring(1) } : new { cardUid = card });
                MemberCardModel found = res?.cardList?.FirstOrDefault();
                if (found == null)
                {
                    return new HandleTypeInfo();
                }
                // The member is matched to the found card by memberId; with no match, a member is
                // built from the card's number, name and phone.
                MemberInfoModel info = res.memberInfo?.FirstOrDefault(m => m.memberId == found.memberId) ?? new MemberInfoModel { cardNo = found.cardNo, memberName = found.memberName, phone = found.phone };
                info.Card = found;
                return new HandleTypeInfo { MemberInfo = info };
            }
            catch (BnException ex)
            {
                // To the caller, a lookup error looks the same as a card that was not found; the
                // error is only logged.
                LogHelper.Error("按卡查会员失败", ex);
                return new HandleTypeInfo();
            }
        }

        private static ServiceResult<T> Call<T>(Func<T> call) where T : class
        {
            try
            {
                T model = call();
                // A null model counts as the failure "查无数据", so Model is set whenever IsSuccess is
                // true; exceptions other than BnException are not caught.
                return model == null
                    ? new ServiceResult<T> { IsSuccess = false, ErrorMsg = "查无数据" }
                    : new ServiceResult<T> { IsSuccess = true, Model = model };
            }
            catch (BnException ex)
            {
                return new ServiceResult<T> { IsSuccess = false, ErrorMsg = ex.Message };
            }
        }

        private static HttpResult Result(Func<string> call)
        {
            try
            {
                return new HttpResult { success = true, value = call() };
            }
            catch (BnException ex)
            {
                // msg and errorCode both get the exception message.
                return new HttpResult { success = false, msg = ex.Message, errorCode = ex.Message };
            }
        }
    }
}

/*
 * Maps the calls that the card-management screens make onto members IBAA01Service declares, and
 * reshapes the replies. It covers paged and grouped hand-card lists, abnormal counts, today's
 * summary, card lookups, issuing and batch opening, deposit payments, quick goods entry and
 * special-card actions. Number lookups go through GetCardInfoByCardno, which builds a
 * GetHandCardInfoReq for GetHardInfo. The quick-entry calls share Rest, which runs the work on the
 * thread pool and turns a null result or BnException into a RestResult message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BN_Base.Comm;
using BN_Base.Dto;
using BN_Base.Model.TodaySum;
using BN_Base.ViewModels.TodaySum;
using DRAROTRA.Dto;
using DRAROTRA.Dto.request;
using DRAROTRA.Dto.response;
using DRAROTRA.Models;
using DRAROTRA.Models.WebModels;
using DRAROTRA.ViewModels.QuickInsert;

namespace DRAROTRA.IServices
{
    /// <summary>
    /// 调用方的写法 => IBAA01Service 已声明的成员
    /// </summary>
    public static partial class BAA01ServiceExtensions
    {
        /// <summary>
        /// 手牌一览的一页 (GetHandCardList)
        /// </summary>
        public static PageResult<T> PageAsync<T>(this IBAA01Service service, PageInfo page)
        {
            // The page request is passed to GetHandCardList unchanged.
            HandCardList res = service.GetHandCardList(page);
            var result = new PageResult<T>();
            // OfType keeps only the items that are T, so an unrelated T yields an empty page
            // rather than a cast error. A null reply or null list gives an empty page with Total
            // 0.
            result.PageInfo.List = res?.list?.OfType<T>().ToList() ?? new List<T>();
            // Total is the server's overall total, not the number of items on this page.
            result.PageInfo.Total = res?.total ?? 0;
            return result;
        }

        /// <summary>
        /// 手牌数 (GetHandCardList 全部手牌): PageInfo 按状态 (一览的状态按钮, 编码在 HandCardType, 字典 D15),
        /// Result 按类型 (一览的类型按钮, 编码在 HandCardStatus, 字典 D46)
        /// </summary>
        public static PageResult<HandCardCountModel> HandCardStatusWithType(this IBAA01Service service)
        {
            // A default HandCardListReq is sent, and every count below is computed locally from
            // whatever list comes back.
            List<HandCardModel> cards = service.GetHandCardList(new HandCardListReq())?.list ?? new List<HandCardModel>();
            var result = new PageResult<HandCardCountModel>();
            // For example, statuses 1, 1, 2 give two rows: "1" with CardCount 2 and "2" with
            // CardCount 1.
            result.PageInfo.List = cards.GroupBy(c => c.status).Select(g => new HandCardCountModel { HandCardType = g.Key.ToString(), CardCount = g.Count() }).ToList();
            // Grouping by typeId fills HandCardStatus, so each of the two fields carries the other
            // grouping's code.
            result.Result.List = cards.GroupBy(c => c.typeId).Select(g => new HandCardCountModel { HandCardStatus = g.Key.ToString(), CardCount = g.Count() }).ToList();
            // Both totals are the full card count, not the number of groups.
            result.PageInfo.Total = result.Result.Total = cards.Count;
            return result;
        }

        /// <summary>
        /// 异常手牌计数: 超时 (GetOvertimeHardCardList) 、额度溢出 (GetExcessHardCardList)
        /// </summary>
        public static HandCardUnusualCountModel HandCardUnusualWithType(this IBAA01Service service)
        {
            // Overtime cards are counted into CardPeriodOverflowCount and excess cards into
            // OweTimeCount, and a null list counts as 0.
            return new HandCardUnusualCountModel
            {
                CardPeriodOverflowCount = service.GetOvertimeHardCardList()?.Count ?? 0,
                OweTimeCount = service.GetExcessHardCardList()?.Count ?? 0
            };
        }

        /// <summary>
        /// 今日统计 (GetTodaySum): 在场、入场、离场
        /// </summary>
        public static PageList<SumDetailViewModel> GetPanichiTodaySum(this IBAA01Service service, DateTime beginTime, DateTime endTime)
        {
            // A null reply gives an empty list with Total 0. Otherwise there are always three
            // rows, with missing lists treated as empty.
            TodaySumRes res = service.GetTodaySum();
            var result = new PageList<SumDetailViewModel>();
            if (res != null)
            {
                result.List.Add(new SumDetailViewModel(res.onCount ?? new List<TodaySumModel>(), "在场"));
                result.List.Add(new SumDetailViewModel(res.inCount ?? new List<TodaySumModel>(), "入场"));
                result.List.Add(new SumDetailViewModel(res.exitCount ?? new List<TodaySumModel>(), "离场"));
            }
            result.Total = result.List.Count;
            return result;
        }

        /// <summary>
        /// 支付方式 (GetPaymentMethods)
        /// </summary>
        public static PayMethodModel[] GetPayMethodList(this IBAA01Service service)
        {
            // Passes null as the request, and a null reply returns null rather than an empty
            // array.
            return service.GetPaymentMethods(null)?.ToArray();
        }

        /// <summary>
        /// 刷卡的手牌 (GetHardInfo, 物理编号)
        /// </summary>
        public static HandCardDetailModel GetCardInfo(this IBAA01Service service, string cardUid)
        {
            // The lookup is keyed by cardUid rather than cardno.
            return service.GetHardInfo(new GetHandCardInfoReq { cardUid = cardUid });
        }

        /// <summary>
        /// 卡号的手牌 (GetHardInfo)
        /// </summary>
        public static HandCardDetailModel GetCardInfoByCardno(this IBAA01Service service, string cardNo)
        {
            // Callers in these extensions treat a null result as an unknown card.
            return service.GetHardInfo(new GetHandCardInfoReq { cardno = cardNo });
        }

        /// <summary>
        /// 手牌的持卡人信息 (GetHardDetail)
        /// </summary>
        public static HandCardDetail GetPersonInfo(this IBAA01Service service, string id)
        {
            // Sends an anonymous object whose only property is id.
            return service.GetHardDetail(new { id });
        }

        /// <summary>
        /// 手牌 ID 的手牌 (GetHardInfo): 是否已发卡
        /// </summary>
        public static HandCardDetailModel Checkissued(this IBAA01Service service, string id)
        {
            // Makes the same GetHardInfo call keyed by id instead of card number, leaving the
            // caller to inspect the returned model.
            return service.GetHardInfo(new { id });
        }

        /// <summary>
        /// 手牌的押金明细 (GetHardInfo 的 depositList)
        /// </summary>
        public static ObservableCollection<DepositPayDetail> GetDepositPayDetail(this IBAA01Service service, string cardNo)
        {
            // A missing card or null depositList gives an empty collection, never null.
            return new ObservableCollection<DepositPayDetail>(service.GetCardInfoByCardno(cardNo)?.depositList ?? new List<DepositPayDetail>());
        }

        /// <summary>
        /// 发卡 (BatchHandCards), 可带备注与数量 (手牌备注)
        /// </summary>
        public static Task<bool> IssueCard(this IBAA01Service service, string cardNo, string remark = null, string num = null)
        {
            // Issues a single card whose id is cardNo, passing remark and childnum from the
            // optional arguments; the task yields BatchHandCards' bool result.
            return Task.Run(() => service.BatchHandCards(new BatchHardCardsReq { cardinfo = new List<CardInfo> { new CardInfo { id = cardNo, remark = remark, childnum = num } } }));
        }

        /// <summary>
        /// 批量开牌 (BatchHandCards): CardIDList 的各手牌, 备注为登记人; Code 0 为成功
        /// </summary>
        public static Task<BatchResult> BatchHardCardsAsync(this IBAA01Service service, BatchHardCardsReq req)
        {
            return Task.Run(() =>
            {
                // Replaces any cardinfo already on req with one CardInfo per CardIDList entry,
                // each remarked with BookName, so the caller's req is changed. For example, ids
                // ["7","8"] give two entries.
                req.cardinfo = (req.CardIDList ?? new List<string>()).Select(id => new CardInfo { id = id, remark = req.BookName }).ToList();
                try
                {
                    // The default Code 0 means success, while a false reply or a BnException gives
                    // Code 1.
                    return service.BatchHandCards(req) ? new BatchResult() : new BatchResult { Code = 1, Msg = "开牌失败" };
                }
                catch (BnException ex)
                {
                    return new BatchResult { Code = 1, Msg = ex.Message };
                }
            });
        }

        public class BatchResult
        {
            public int Code { get; set; }

            public string Msg { get; set; }
        }

        /// <summary>
        /// 保存押金付款 (SaveHardOrderDeposit); 扫码支付时带付款码
        /// </summary>
        public static string CreateDepositPay(this IBAA01Service service, string cardNo, string amount, PayMethodModel payMethod, string payCode = null)
        {
            double payAmount;
            // Parsing uses the current culture. Unparseable text leaves payAmount at 0, which is
            // still sent; for example "12.5" gives 12.5.
            double.TryParse(amount, out payAmount);
            // A null payMethod sends a null pmName, and the service's returned string is passed
            // straight back.
            return service.SaveHardOrderDeposit(new DepositPayDetail { hardCardNo = cardNo, payAmount = payAmount, pmName = payMethod?.name, onlinePayId = payCode });
        }
        /// <summary>
        /// 快速录入: 卡号的手牌ID (GetHardInfo); 无此手牌时 Data 为 null
        /// </summary>
        public static Task<RestResult<FaseEnterRes>> FaseEnter(this IBAA01Service service, FaseEnterReq req)
        {
            return Rest(() =>
            {
                HandCardDetailModel card = service.GetCardInfoByCardno(req.cardNo);
                // A missing card gives Data null with the "无此手牌" message; otherwise cardId is the
                // card's id, not its number.
                return card == null ? null : new FaseEnterRes { cardId = card.id };
            }, "无此手牌: " + req.cardNo);
        }

        /// <summary>
        /// 可录入的物品 (GetItemList)
        /// </summary>
        public static Task<RestResult<QueryGoodsListRes>> GetGoodsList(this IBAA01Service service, QueryGoodsListReq req)
        {
            // Each item model is wrapped in a GoodsItemViewModel, and a null item list yields an
            // empty goodsList.
            return Rest(() => new QueryGoodsListRes
            {
                goodsList = (service.GetItemList() ?? new List<GoodsItemModel>()).Select(m => new GoodsItemViewModel { goodsItemModel = m }).ToList()
            }, "没有可录入的物品");
        }

        /// <summary>
        /// 把数量大于 0 的物品录入手牌 (FastEnter)
        /// </summary>
        public static Task<RestResult<object>> SaveInvoiceInfo(this IBAA01Service service, SaveInvoiceInfoReq req)
        {
            return Rest(() =>
            {
                // Only goods with ItemCount above zero are sent, each as id and num; for example,
                // counts 0, 2 and 1 send two items.
                service.FastEnter(new FaseEnterReq
                {
                    id = req.cardId,
                    items = (req.goodsList ?? new ObservableCollection<GoodsItemViewModel>()).Where(g => g.ItemCount > 0).Select(g => new FastItem { id = g.goodsItemModel.Id, num = g.ItemCount }).ToList()
                });
                // A non-null result marks success, so Message is empty even though emptyMessage is
                // null.
                return new object();
            }, null);
        }

        /// <summary>
        /// 录入结束: 查卡 (FaseEnter) 未作登记, 无可取消的
        /// </summary>
        public static Task<RestResult<object>> FaseEnterCancel(this IBAA01Service service, FaseEnterCancelReq req)
        {
            // Completes at once without calling the service and echoes cardId as Data.
            return Task.FromResult(new RestResult<object> { Data = req.cardId });
        }

        /// <summary>
        /// Runs call on the thread pool. Null data yields emptyMessage with HasError false, a
        /// BnException yields HasError true with its message, and any other exception faults the
        /// task.
        /// </summary>
        private static Task<RestResult<T>> Rest<T>(Func<T> call, string emptyMessage) where T : class
        {
            return Task.Run(() =>
            {
                try
                {
                    T data = call();
                    return new RestResult<T> { Data = data, Message = data == null ? emptyMessage : string.Empty };
                }
                catch (BnException ex)
                {
                    return new RestResult<T> { HasError = true, Message = ex.Message };
                }
            });
        }

        /// <summary>
        /// 特殊卡的操作 (按 method_type): change_SpecialCardRemark => SetLimitRemark;
        /// get_giftCardNo => 卡号的手牌 (GetHardInfo), special_type 为选中的特殊卡种, 无此手牌时 error_name 为 "not maintain"
        /// </summary>
        public static Task<SpecialCardTypeModel_Response> ChangeSpecialCardTypeAsync(this IBAA01Service service, SpecialCardTypeModel_Request req)
        {
            return Task.Run(() =>
            {
                // get_giftCardNo only checks that the card exists and echoes special_type back;
                // nothing is written.
                if (req.method_type == "get_giftCardNo")
                {
                    try
                    {
                        HandCardDetailModel card = service.GetCardInfoByCardno(req.card_no);
                        // A missing card returns result_code false with error_name "not maintain".
                        return card == null
                            ? new SpecialCardTypeModel_Response { error_name = "not maintain" }
                            : new SpecialCardTypeModel_Response { result_code = true, special_type = req.special_type };
                    }
                    catch (BnException ex)
                    {
                        return new SpecialCardTypeModel_Response { error_msg = ex.Message };
                    }
                }
                // Any other method_type is refused without calling the service, and the type is
                // named in error_name.
                if (req.method_type != "change_SpecialCardRemark")
                {
                    return new SpecialCardTypeModel_Response { error_name = req.method_type, error_msg = "未知的操作: " + req.method_type };
                }
                try
                {
                    // Writes the remark for card_no; a return without BnException counts as
                    // success.
                    service.SetLimitRemark(new { cardno = req.card_no, remark = req.remark });
                    return new SpecialCardTypeModel_Response { result_code = true };
                }
                catch (BnException ex)
                {
                    return new SpecialCardTypeModel_Response { error_msg = ex.Message };
                }
            });
        }
    }
}

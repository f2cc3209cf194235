/*
 * Adapts bill-screen calls onto IBAA01Service. Card lookups go through GetCardInfoByCardno, and a
 * card's bill combines GetCardConsumeInfo with the deposit total from a second lookup. A band swap
 * looks up both cards before calling ChangeHardCard, and staff reassignment wraps EditAchiMan.
 * BnException becomes null or an error code, while other exception types are not caught.
 */
using System;
using System.Threading.Tasks;
using BN_Base.Comm;
using DRAROTRA.Dto;
using DRAROTRA.Dto.request;
using DRAROTRA.Models;

namespace DRAROTRA.IServices
{
    /// <summary>
    /// 账单查询界面的写法 => IBAA01Service 已声明的成员
    /// </summary>
    public static partial class BAA01ServiceExtensions
    {
        /// <summary>
        /// 卡号的手牌 (GetHardInfo); 无此卡时为 null
        /// </summary>
        public static HandCardDetailModel QueryByCardNo(this IBAA01Service service, string cardNo)
        {
            try
            {
                // A BnException from the lookup is treated the same as a card that does not exist.
                return service.GetCardInfoByCardno(cardNo);
            }
            catch (BnException)
            {
                return null;
            }
        }

        /// <summary>
        /// 手环与其押金 (GetHardInfo 的 depositList, 见 HandPrice)
        /// </summary>
        public static HandCardDetailModel GetHandCardData(this IBAA01Service service, string handNo)
        {
            // Delegates to QueryByCardNo, so service errors also come back as null.
            return service.QueryByCardNo(handNo);
        }

        /// <summary>
        /// 卡的持卡人与账单 (GetCardConsumeInfo), 卡上的押金合计 (GetHardInfo 的 HandPrice); 查不到时为 null
        /// </summary>
        public static WorkUserCardModel GetTourisCardInfo(this IBAA01Service service, string cardNo)
        {
            try
            {
                QueryCardBill bill = service.GetCardConsumeInfo(new GetHandCardInfoReq { cardno = cardNo });
                if (bill == null)
                {
                    return null;
                }
                // DepositAmt comes from a second GetHardInfo call; if that lookup finds no card,
                // the deposit is 0 and the bill is still returned.
                return new WorkUserCardModel
                {
                    cardinfo = bill.cardinfo,
                    consumeList = bill.consumeList,
                    pkgInfo = bill.pkgInfo,
                    DepositAmt = service.GetCardInfoByCardno(cardNo)?.HandPrice ?? 0
                };
            }
            catch (BnException)
            {
                return null;
            }
        }

        /// <summary>
        /// 换手环 (ChangeHardCard, 两张卡的手牌 ID 由 GetHardInfo 查得): Suc 成功, NoStaus 新手环不可用, Err 服务端拒绝
        /// </summary>
        public static Task<int> ChangeTouristHandCard(this IBAA01Service service, string cardNo, string newHandNo)
        {
            // Runs on the thread pool, and a BnException maps to Err instead of faulting the task.
            return Task.Run(() =>
            {
                try
                {
                    HandCardDetailModel oldCard = service.GetCardInfoByCardno(cardNo);
                    HandCardDetailModel newCard = service.GetCardInfoByCardno(newHandNo);
                    // A missing old or new card, or ChangeHardCard returning false, both yield
                    // NoStaus. A non-numeric id makes Convert.ToInt64 throw FormatException, which
                    // faults the task.
                    if (oldCard == null || newCard == null || !service.ChangeHardCard(new ChangeHandCard { oldCardId = Convert.ToInt64(oldCard.id), newCardId = Convert.ToInt64(newCard.id) }))
                    {
                        return (int)CommonEnums.ServerMessageEnum.NoStaus;
                    }
                    return (int)CommonEnums.ServerMessageEnum.Suc;
                }
                catch (BnException)
                {
                    return (int)CommonEnums.ServerMessageEnum.Err;
                }
            });
        }

        /// <summary>
        /// 消费记到员工名下 (EditAchiMan); Ret 为 Suc 即成功, 否则 Remark 为服务端的说明
        /// </summary>
        public static ChgResult ChgTpStaff(this IBAA01Service service, string orderId, string cardNo, string staffId)
        {
            try
            {
                // cardNo is sent as cardId, and any normal return counts as success because only a
                // BnException produces Err.
                service.EditAchiMan(new { cardId = cardNo, staffId, orderId });
                return new ChgResult { Ret = (int)CommonEnums.ServerMessageEnum.Suc };
            }
            catch (BnException ex)
            {
                return new ChgResult { Ret = (int)CommonEnums.ServerMessageEnum.Err, Remark = ex.Message };
            }
        }

        /// <summary>
        /// Ret holds a ServerMessageEnum value cast to int.
        /// </summary>
        public class ChgResult
        {
            public int Ret { get; set; }

            public string Remark { get; set; }
        }
    }
}

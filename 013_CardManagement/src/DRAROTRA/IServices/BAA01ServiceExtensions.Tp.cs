/*
 * Adapts transfer and hand-card screens onto IBAA01Service. Card queries and package openings go
 * through Answer, which wraps a card list in a Response. A null list means failure with a preset
 * message, a BnException means failure with its own message, and data is never null. Batch issuing
 * and status changes run via Task.Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BN_Base.Comm;
using BN_Base.Model.ChgTpItem;
using DRAROTRA.Dto;
using DRAROTRA.Dto.request;
using DRAROTRA.Dto.response;
using DRAROTRA.Models;

namespace DRAROTRA.IServices
{
    /// <summary>
    /// 套票 (转派) 与手牌操作界面的写法 => IBAA01Service 已声明的成员
    /// </summary>
    public static partial class BAA01ServiceExtensions
    {
        /// <summary>
        /// 扫到的手牌批量发牌 (BatchHandCards); data 为发出的卡
        /// </summary>
        public static Task<Response> BatchHardCards(this IBAA01Service service, BatchHardCardsReq req)
        {
            // On success, data echoes the requested card ids as cardno rather than server data,
            // and false gives success false with "发牌失败". An empty cardinfo that the service
            // accepts gives success with an empty list.
            return Task.Run(() => Answer(() => service.BatchHandCards(req)
                ? (req.cardinfo ?? new List<CardInfo>()).Select(c => new TpCardModel { cardno = c.id }).ToList()
                : null, "发牌失败"));
        }

        /// <summary>
        /// 卡号的手牌 (GetHardInfo); 无此手牌时不成功
        /// </summary>
        public static Response QueryHardCardInfo(this IBAA01Service service, GetHandCardInfoReq req)
        {
            return Answer(() =>
            {
                HandCardDetailModel card = service.GetHardInfo(req);
                // The found card is wrapped in a one-item list that carries only id, cardno and
                // typeName.
                return card == null ? null : new List<TpCardModel> { new TpCardModel { id = card.id, cardno = card.cardno, typeName = card.typeName } };
            }, "无此手牌: " + req.cardno);
        }

        /// <summary>
        /// 套票开卡 (OpenPkgCards): 卡号、套票、转派的员工
        /// </summary>
        public static Response UploadHardCardTransferInfo(this IBAA01Service service, object req)
        {
            return Answer(() =>
            {
                TpCardModel card = service.OpenPkgCards(req);
                return card == null ? null : new List<TpCardModel> { card };
            }, "套票开卡失败");
        }

        /// <summary>
        /// 批量设置手牌状态 (SetHandCardStatus); 超时时带审核人
        /// </summary>
        public static Task<OperatorData> ChangeHandCardStatus(this IBAA01Service service, List<string> cardList, int status, string staffId = null)
        {
            return Task.Run(() =>
            {
                try
                {
                    // A null reply becomes an empty OperatorData, and a BnException becomes a
                    // single Err whose msg is the exception message.
                    return service.SetHandCardStatus(new { cardList, status, staffId }) ?? new OperatorData();
                }
                catch (BnException ex)
                {
                    return new OperatorData { errList = new List<Err> { new Err { msg = ex.Message } } };
                }
            });
        }

        /// <summary>
        /// For example, if call returns null with "套票开卡失败", the result is success false, error set
        /// to that text and data an empty list. An empty list still counts as success.
        /// </summary>
        private static Response Answer(Func<List<TpCardModel>> call, string emptyMessage)
        {
            try
            {
                List<TpCardModel> data = call();
                return new Response { success = data != null, error = data == null ? emptyMessage : string.Empty, data = data ?? new List<TpCardModel>() };
            }
            catch (BnException ex)
            {
                // success keeps its default false here.
                return new Response { error = ex.Message, data = new List<TpCardModel>() };
            }
        }
    }
}

namespace DRAROTRA.Dto.response
{
    /// <summary>
    /// 转派界面的应答: 是否成功、错误信息、涉及的卡
    /// </summary>
    public class Response
    {
        public bool success { get; set; }

        public string error { get; set; }

        public List<TpCardModel> data { get; set; }
    }
}

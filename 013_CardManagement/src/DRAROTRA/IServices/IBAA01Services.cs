/*
 * Declares the service contract for hand-card operations: listing, issuing single or batched
 * cards, setting status, swapping cards, deposits and bill lookups, plus helpers grouped for room
 * and technician modules. Many operations take a dynamic request, so its field names and types are
 * checked only when the implementation binds them at run time.
 */
using DRAROTRA.Dto;
using DRAROTRA.Models;
using BN_Base.Dto;
using BN_Base.Model.ChgTpItem;
using BN_Base.Model.TodaySum;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DRAROTRA.IServices
{
    /// <summary>
    /// Every Task-returning member sits in the final region; all earlier members are synchronous.
    /// </summary>
    public interface IBAA01Service
    {
       //获取下拉框选项列表
        SelectList GetSelectList();


        HandCardList GetHandCardList(dynamic req);

        /// <summary>
        /// Returns a detail model, whereas BatchHandCards reports only a bool, so per-card data
        /// comes back from single saves alone.
        /// </summary>
        HandCardDetailModel SaveHardCards(dynamic req);

        /// <summary>
        /// Both the overtime and excess lists take no request, so the implementation alone decides
        /// which cards qualify.
        /// </summary>
        List<HandCardOverTimeModel> GetOvertimeHardCardList();
        List<HandCardExcessModel> GetExcessHardCardList();

        /// <summary>
        /// 批量发牌
        /// </summary>
        /// <param name="cardInfoList"></param>
        /// <returns></returns>
        bool BatchHandCards(dynamic cardInfoList);

        HandCardDetailModel GetHardInfo(dynamic req);

        List<GoodsItemModel> GetItemList();

        /// <summary>
        /// Returns nothing, so no outcome is reported through a return value.
        /// </summary>
        void FastEnter(dynamic req);

        /// <summary>
        /// 设置手牌状态
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        OperatorData SetHandCardStatus(dynamic req);
        /// <summary>
        /// 换牌
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        bool ChangeHardCard(dynamic req);

        void SetLimitRemark(dynamic req);
        /// <summary>
        /// 查询账单消费信息（卡券分离）
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        QueryCardBill GetCardConsumeInfo(dynamic req);

        /// <summary>
        /// Takes no request, so the implementation fixes the scope of the summary.
        /// </summary>
        TodaySumRes GetTodaySum();

        List<GroupHandCardModel> GetHardCardGroupList(dynamic req);

        List<SpecialCardTypeModel> GetSpecialTypeList(dynamic req);
        //提牌分类
        List<HandCardTypeCountModel> GetHandCardTypeList();

        /// <summary>
        /// 获取账单支付方式
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        List<PayMethodModel> GetPaymentMethods(dynamic req);
        /// <summary>
        /// 保存定金
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        string SaveHardOrderDeposit(dynamic req);

        /// <summary>
        /// 手牌查询
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        HandCardDetail GetHardDetail(dynamic req);

        List<TpDetailModel> GetPkgTktsList(dynamic req);

        TpCardModel OpenPkgCards(dynamic req);

        void EditAchiMan(dynamic req);

        /// <summary>
        /// 取消读卡（仅读）
        /// </summary>
        void CancelAsReadingReadOnlyMode(string cardId);

        /// <summary>
        /// 取消读卡（全部）
        /// </summary>
        void CancelAsReadingAllMode(string cardId, string cardUid);

        /// <summary>
        /// 套票按钮
        /// </summary>
        void TpButtonFunc();

        #region 房间、技师模块调用
        BAA01Model GetBAA01Model();

        /// <summary>
        /// 时段内是否有营业日
        /// </summary>
        bool JudgeIsDay(string beginTime, string endTime);

        SysSetModel GetSysSetModel(SysSetModel req);

        void ClearControlRecord(string code);

        /// <summary>
        /// 担保限制列表
        /// </summary>
        Task<List<T>> KFGetListGuarantee<T>(object req);

        bool GetComeOutTicketByNo(bool isHand, string bookRoomNo);

        /// <summary>
        /// 营业日
        /// </summary>
        string GetBusinessDate();

        /// <summary>
        /// Takes object rather than dynamic, so the implementation must cast or use reflection to
        /// read the request.
        /// </summary>
        RespJson GetFaceDataInfo(object req);

        Task<RoomHandCardList> GetHandCardDetailByRoomId(object req);

        /// <summary>
        /// Both room numbers and the group name are strings, so swapped arguments still compile.
        /// </summary>
        Task<string> HndApiUpdateGroupRoomInfo(string roomNo1, string roomNo2, string groupName);

        Task<HandCardStaffModel> GetStaffByCardNo(string cardNo);
        #endregion
    }
}

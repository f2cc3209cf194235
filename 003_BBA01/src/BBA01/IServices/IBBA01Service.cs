/*
 * Declares the set of room operations an implementing service must provide: room lists and
 * summaries, opening, changing, merging, splitting and leaving rooms, and a region of Kf-prefixed
 * operations for entries, deposits, groups and lookup lists. Most members take one untyped Object
 * request, so the compiler checks none of the request fields, and each implementation decides what
 * a caller must send. Results come back as typed models or lists, bool flags, string-keyed object
 * dictionaries, or nothing.
 */
using System;
using System.Collections.Generic;
using BBA01.Dto;
using BBA01.Models;
using BBA01.ViewModels.KfMode;
using PayMethodModel = DRAROTRA.Models.PayMethodModel;

namespace BBA01.IServices
{
    public interface IBBA01Service
    {
        /// <summary>
        /// The request is typed as Object, so a caller can pass any value here and in the other
        /// Object-taking members, and any mismatch with what the implementation reads shows up only
        /// at run time.
        /// </summary>
        List<RoomModel> GetRoomList(Object req);
        RoomFloorList GetRoomFloorSum();
        RoomTypeList GetRoomTypeSum();
        List<RoomOverTimeModel> GetRoomOverTime();
        RoomDetailModel GetRoomDetail(Object req);
        /// <summary>
        /// The bool result is the only outcome these state-changing calls report, and the signature
        /// does not define what false means.
        /// </summary>
        bool OpenMassRoom(Object req);
        bool OpenRestRoom(Object req);
        bool ChgOccupyRoom(Object req);
        bool ChgCleanRoom(Object req);
        RoomAddCard RoomAddCard(Object req);
        bool MassToRestRoom(Object req);
        bool ChangeRoom(Object req);
        /// <summary>
        /// Returns a string-keyed dictionary of objects, so callers must know the keys and cast
        /// each value themselves; LeaveRoomNew and KfGetMqttText return the same loose shape.
        /// </summary>
        Dictionary<string,Object> LeaveRoom(Object req);
        bool CancelRoom(Object req);
        bool ChangeFeePlan(Object req);
        bool RestToMassRoom(Object req);
        List<RoomPlanModel> GetRoomPlanList(Object req);
        /// <summary>
        /// Same parameter and return types as GetRoomPlanList, so the name alone chooses which one
        /// a caller gets.
        /// </summary>
        List<RoomPlanModel> GetRoomPlanListNew(Object req);
        List<RoomOccupyModel> GetRoomOccTypeList();
        List<RoomEmptyModel> GetEmptyRoomList(Object req);
        List<QueryRoomOrderModel> GetRoomConsList(Object req);
        void SetRemark(Object req);
        List<RoomCallingInfoModel> GetRoomCallingList(Object req);

        void CallStaffService(Object req);

        List<CanMergeRoomModel> GetCanMergeRoomList(Object req);

        void MergeRoom(Object req);
        void SplitRoom(Object req);
        void UnpackRoom(Object req);
        List<JSOnWaitingModel> GetWaitingList();
        /// <summary>
        /// Takes no request and returns nothing, so its only outcome is a side effect or an
        /// exception.
        /// </summary>
        void SetRoomStatusToRedis();
        Object GetVoiceText(Object req);
        List<FoodCtrlRoomInfoModel> GetFoodCtrlRoomList(Object req);

        void ChangeOrderInfo(Object req);
        /// <summary>
        /// 加男技师台牌
        /// </summary>
        /// <param name="req"></param>
        void ChgPushMan(Object req);

        /// <summary>
        /// GetRoomDetailNew and LeaveRoomNew sit beside GetRoomDetail and LeaveRoom with matching
        /// signatures, and each pair must be implemented separately.
        /// </summary>
        RoomDetailModel GetRoomDetailNew(Object req);
        Dictionary<string,Object> LeaveRoomNew(Object req);
        List<RoomFeeModel> GetRoomFee(Object req);
        List<VoRoomModel> GetVoRoomList(Object req);
        void RoomCallWarning(Object req);
        /// <summary>
        /// PayMethodModel resolves through the using alias to the DRAROTRA.Models type.
        /// </summary>
        List<PayMethodModel> GetPaymentMethods(Object req);

        #region 会客室功能
         List<KfComeTypeModel> GetKfCustSrcList();
        List<KfMemberModel> GetMemberList(Object req);
        List<KfCreditModel> KfGetCreditList(Object req);
        /// <summary>
        /// SaveHardOrderDeposit returns a string, while KfSavehardOrderDeposit below differs only
        /// in prefix and letter case but returns KfDepositModel; both are separate members to
        /// implement.
        /// </summary>
        string SaveHardOrderDeposit(Object req);
        List<KfAgencyModel> KfGetAngencyList(Object req);
        List<KfRoomPlanModel> KfGetCustPlanList(Object req);
        KfDepositModel KfSavehardOrderDeposit(Object req);
        void KfClearOrderDeposit(Object req);
        List<KfEntryInfoModel> KfEnterRoom(Object req);
        KfGuaranteeRes KfCheckGuarantee(Object req);
        List<GroupRoomModel> GroupRoomList();
        KfGroupRes KfGetUnionRooms(Object req);
        KfDRoomModel KfGetRoomDetailByUid(Object req);
        List<KfInUseModel> KfGetEnterRoomList(Object req);
        void KfConnGroup(Object req);
        void KfCancelOpenRoom(Object req);
        void KfSplitGroup(Object req);
        List<KfChgReasonModel> KfGetChgReason(Object req);
        KfEntryInfoModel KfChgRoom(Object req);
        void KfTempCredit(Object req);
        void KfEditEnter(Object req);
        /// <summary>
        /// GetSysCode has no Kf prefix but is declared inside the Kf region.
        /// </summary>
        List<SysCodeModel> GetSysCode(Object req);
        List<KfWornModel> KfGetWornsList();
        List<KfCountryModel> KfGetCountryList();
        List<KfNationModel> KfGetNationList();
        List<KfAreaModel> KfGetAreaList(Object req);
        void KfAddEnterInfo(Object req);
        void KfStayRoom(Object req);
        void KfLeaveEarly(Object req);
        KfPlanPriceRes KfGetPlanPriceList(Object req);
        void KfEditPlanPrice(Object req);
        void KfLeaveCustRoom(Object req);
        List<KfFeatureModel> KfGetFeatureList();
        KfCustInfoModel KfGetEnterInfo(Object req);
        void KfEditIdenInfo(Object req);
        List<KfRoomLogModel> KfGetRoomChgLogList(Object req);
        void KfChgDirtyStatus(Object req);
        /// <summary>
        /// 获取mqtt状态为已支付
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        Dictionary<string,Object> KfGetMqttText(Object req);
        /// <summary>
        /// 记录是否超额预存
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        KfOverDepostRes KfGetOverDeposit(Object req);

        /// <summary>
        /// 通过房间号查找最新一条客人信息
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        List<KfSearchCustModel> KfGetEntryInfoByKey(Object req);

        /// <summary>
        /// 设置是否叫胎
        /// </summary>
        /// <param name="req"></param>
        void SetRoomDai(Object req);

        /// <summary>
        /// 房牌管理 是否使用
        /// </summary>
        /// <param name="req"></param>
        void SetRoomCard(Object req);
        #endregion

        #region 收银房间管理
        /// <summary>
        /// 重算房间酒店时间
        /// </summary>
        void ResetRoomTime(Object req);

        /// <summary>
        /// 重算休息房间时间
        /// </summary>
        void RestAddTime(Object req);

        /// <summary>
        /// 重算客房时间
        /// </summary>
        void CustRoomAddTime(Object req);
        #endregion
        /// <summary>
        /// UpdateRoomLock is declared outside both regions and, like most members, takes only the
        /// untyped request.
        /// </summary>
        void UpdateRoomLock(Object req);
    }
}

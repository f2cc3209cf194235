using BN_Base.Dto;
using BN_Base.Model;
using BN_Base.Model.ChgTpItem;
using BN_Base.Model.SellOut;
using BN_Base.Model.TicketPrint;
using BN_Base.Model.JsAppoint;
using BN_Base.Model.TodaySum;
using BN_Base.Model.LockerAndDoorModel;
using System.Collections.Generic;
using RoomModel = BN_Base.Model.JsAppoint.JsRoomModel;

namespace BN_Base.IServices
{
    public interface IBNBaseService
    {
        StaffSearchRes GetStaffList(object req);
        JSItemTypeListRes GetJsServiceItemTypeList(object req);
        JSItemListRes GetJsServiceItemList(object req);
        JSStaffTypeListRes GetWorkTypeList();
        JSStaffTypeListRes GetWorkTypeListByStaff(object req);
        bool AssignOrder(object req);
        List<RoomModel> GetRoomList(object req);
        JSStaffDetail GetStaffInfoByStaffNoOrStaffUid(object req);
        HandCardInfoModel GetHardInfo(object req);
        List<JsAppointModel> GetReserveList(object req);
        void CancelReserveOrder(object req);
        void LockReserveOrder(object req);
        void CancelLockReserveOrder(object req);
        void ChgReserveAssignOrder(object req);
        void AddNewReserveOrder(object req);
        void AddNewReserveOrderNew(object req);
        AuthLoginRes LoginMod(object req);
        CanDoStaffListRes GetCanDoStaffList(object req);
        AppointOrderDetailRes GetAppointOrderDetail(object req);
        AppointOrderDetailRes GetAppointOrderDetailNew(object req);
        void EditReserveOrder(object req);
        List<NotificationModel> GetNotificationList();
        void AppointLockRoom(object req);
        void AppointCancelLockRoom(object req);
        void ChangeItem(object req);
        Dictionary<string, LockerModel> GetHardCardsStatus();
        List<TpItemModel> GetPkgTktsList(object req);
        TpCardModel EditPkgCards(object req);
        List<KfCreditListModel> KfGetCreditList(object req);
        List<KfCancelModel> KfGetCancelList(object req);
        KfDepositRes KfGetDepositList(object req);
        HandDepositRes GetHandDepositList(object req);
        List<KfDepositPayModel> GetKfPaymentMethods(object req);
        List<SysInfoCodeModel> GetSysCode(object req);
        JsAssignListRes GetAssignList();
        List<HandCardTypeCountModel> GetHandCardTypeList();
        TodaySumRes GetTodaySum();
        List<JsAppointModel> GetReserveListNew(object req);
        void EditReserveOrderNew(object req);
        void CancelReserveOrderNew(object req);
        JsAppointAssignModel ChgReserveAssignOrderNew(object req);
        void AppointOpenRoom(object req);
        void AppointEditOrderRoom(object req);
        List<TransferHisModel> GetTransLog(object req);
        AdvertRes GetAdvertList(object req);
        Dictionary<string, HandCardStatusModel> HandCardStatusList(object req);
        void LockStaff(object req);
        void UnLockStaff(object req);
        void LockRoom(object req);
        void UnLockRoom(object req);
        void SetRoomDai(object req);
        string GetMqttDataByKey(object req);
        TicketTypeRes GetGiveCouponInfoList(object req);
        TicketInfoRes GetGiveCouponInfo(object req, object param);
        List<ItemModel> GetVallItemList(object req);
        List<SellItemModel> GetItemValuationList(object req);
        void RemoveValuation(object req);
        SellItemModel GetItemValuation(object req);
        void SetValuation(object req);
    }
}

using BN_Base.Dto;
using BN_Base.Model;
using BN_Base.Model.ChgTpItem;
using BN_Base.Model.JsAppoint;
using BN_Base.Model.LockerAndDoorModel;
using BN_Base.Model.TicketPrint;
using BN_Base.Model.TodaySum;
using BN_Base.Model.SellOut;
using System;
using System.Collections.Generic;
using RoomModel = BN_Base.Model.JsAppoint.JsRoomModel;
using System.Runtime.CompilerServices;

namespace BN_Base.IServices.BNBaseService
{
    public class BNBaseService : IBNBaseService
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StaffSearchRes GetStaffList(dynamic req)
        {
            return default(StaffSearchRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSItemTypeListRes GetJsServiceItemTypeList(dynamic req)
        {
            return default(JSItemTypeListRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSItemListRes GetJsServiceItemList(dynamic req)
        {
            return default(JSItemListRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSStaffTypeListRes GetWorkTypeList()
        {
            return default(JSStaffTypeListRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSStaffTypeListRes GetWorkTypeListByStaff(dynamic req)
        {
            return default(JSStaffTypeListRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean AssignOrder(dynamic req)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<RoomModel> GetRoomList(dynamic req)
        {
            return default(List<RoomModel>);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSStaffDetail GetStaffInfoByStaffNoOrStaffUid(dynamic req)
        {
            return default(JSStaffDetail);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandCardInfoModel GetHardInfo(dynamic req)
        {
            return default(HandCardInfoModel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<JsAppointModel> GetReserveList(dynamic req)
        {
            return default(List<JsAppointModel>);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<JsAppointModel> GetReserveListNew(dynamic req)
        {
            return default(List<JsAppointModel>);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelReserveOrder(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelReserveOrderNew(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LockReserveOrder(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelLockReserveOrder(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChgReserveAssignOrder(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JsAppointAssignModel ChgReserveAssignOrderNew(dynamic req)
        {
            return default(JsAppointAssignModel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddNewReserveOrder(dynamic req)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddNewReserveOrderNew(dynamic req)
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EditReserveOrder(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EditReserveOrderNew(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CanDoStaffListRes GetCanDoStaffList(dynamic req)
        {
            return default(CanDoStaffListRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppointOrderDetailRes GetAppointOrderDetail(dynamic req)
        {
            return default(AppointOrderDetailRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppointOrderDetailRes GetAppointOrderDetailNew(dynamic req)
        {
            return default(AppointOrderDetailRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppointLockRoom(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppointOpenRoom(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppointEditOrderRoom(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppointCancelLockRoom(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AuthLoginRes LoginMod(dynamic req)
        {
            return default(AuthLoginRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<NotificationModel> GetNotificationList()
        {
            return default(List<NotificationModel>);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeItem(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, LockerModel> GetHardCardsStatus()
        {
            return default(Dictionary<string, LockerModel>);
        }

        /// <summary>
        /// 换套餐 查询手牌可替换套餐列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<TpItemModel> GetPkgTktsList(dynamic req)
        {
            return default(List<TpItemModel>);
        }

        /// <summary>
        /// 换套餐逻辑 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TpCardModel EditPkgCards(dynamic req)
        {
            return default(TpCardModel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<KfCreditListModel> KfGetCreditList(dynamic req)
        {
            return default(List<KfCreditListModel>);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<KfCancelModel> KfGetCancelList(dynamic req)
        {
            return default(List<KfCancelModel>);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public KfDepositRes KfGetDepositList(dynamic req)
        {
            return default(KfDepositRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandDepositRes GetHandDepositList(dynamic req)
        {
            return default(HandDepositRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<KfDepositPayModel> GetKfPaymentMethods(dynamic req)
        {
            return default(List<KfDepositPayModel>);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<SysInfoCodeModel> GetSysCode(dynamic req)
        {
            return default(List<SysInfoCodeModel>);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JsAssignListRes GetAssignList()
        {
            return default(JsAssignListRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<HandCardTypeCountModel> GetHandCardTypeList()
        {
            return default(List<HandCardTypeCountModel>);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TodaySumRes GetTodaySum()
        {
            return default(TodaySumRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 换套餐记录搜索接口
        /// </summary>
        public List<TransferHisModel> GetTransLog(dynamic req)
        {
            return default(List<TransferHisModel>);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 广告列表输出
        /// </summary>
        public AdvertRes GetAdvertList(dynamic req)
        {
            return default(AdvertRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 获取手牌状态
        /// </summary>
        public Dictionary<string, HandCardStatusModel> HandCardStatusList(dynamic req)
        {
            return default(Dictionary<string, HandCardStatusModel>);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 锁定节奏牌
        /// </summary>
        public void LockStaff(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 解锁节奏牌
        /// </summary>
        public void UnLockStaff(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 锁定包间
        /// </summary>
        public void LockRoom(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 解锁包间
        /// </summary>
        public void UnLockRoom(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 包间带客
        /// </summary>
        public void SetRoomDai(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// MQTTMsg
        /// </summary>
        public String GetMqttDataByKey(dynamic req)
        {
            return default(String);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        //获取赠券大类 小类
        public TicketTypeRes GetGiveCouponInfoList(dynamic req)
        {
            return default(TicketTypeRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        //获取赠送券的的信息
        public TicketInfoRes GetGiveCouponInfo(dynamic req, dynamic param)
        {
            return default(TicketInfoRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ItemModel> GetVallItemList(dynamic req)
        {
            return default(List<ItemModel>);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<SellItemModel> GetItemValuationList(dynamic req)
        {
            return default(List<SellItemModel>);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveValuation(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetValuation(dynamic req)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SellItemModel GetItemValuation(dynamic req)
        {
            return default(SellItemModel);
        }

    }
}

/*
 * A thin client for IBNBaseService. Each method sends one POST through NetUtil.httpRequest to a
 * route made of bnbase/ and the method name in lower case, and passes its argument through
 * unchanged as the body. Methods that call httpRequest with a type argument return whatever that
 * call yields. Void and Boolean methods call it without a type argument and discard any result.
 * Methods with no parameter send null as the body, and the class has no fields, so calls share no
 * state here and need no order of their own.
 */
using BN_Base.Dto;
using BN_Base.Model;
using BN_Base.Model.ChgTpItem;
using BN_Base.Model.JsAppoint;
using BN_Base.Model.LockerAndDoorModel;
using BN_Base.Model.TicketPrint;
using BN_Base.Model.TodaySum;
using BN_Base.Model.SellOut;
using BN_Base.Net;
using System;
using System.Collections.Generic;
using RoomModel = BN_Base.Model.JsAppoint.JsRoomModel;
using System.Runtime.CompilerServices;

namespace BN_Base.IServices.BNBaseService
{
    public class BNBaseService : IBNBaseService
    {
        /// <summary>
        /// NoInlining, repeated on every method, keeps each one its own frame on the call stack
        /// because the JIT never folds it into the caller. Because req is dynamic, this call is
        /// bound at run time, and its dynamic result is converted to StaffSearchRes only then. A
        /// mismatch therefore shows up as a runtime binder error, not a compile error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StaffSearchRes GetStaffList(dynamic req)
        {
            return NetUtil.httpRequest<StaffSearchRes>("bnbase/getstafflist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSItemTypeListRes GetJsServiceItemTypeList(dynamic req)
        {
            return NetUtil.httpRequest<JSItemTypeListRes>("bnbase/getjsserviceitemtypelist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSItemListRes GetJsServiceItemList(dynamic req)
        {
            return NetUtil.httpRequest<JSItemListRes>("bnbase/getjsserviceitemlist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSStaffTypeListRes GetWorkTypeList()
        {
            // The body is the null literal, not a dynamic value, so unlike the req-taking methods
            // this call is bound at compile time.
            return NetUtil.httpRequest<JSStaffTypeListRes>("bnbase/getworktypelist", HttpType.Post, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSStaffTypeListRes GetWorkTypeListByStaff(dynamic req)
        {
            return NetUtil.httpRequest<JSStaffTypeListRes>("bnbase/getworktypelistbystaff", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean AssignOrder(dynamic req)
        {
            // The true is a constant, not read from any response. It only means httpRequest
            // returned instead of throwing, since a throw would skip this line.
            NetUtil.httpRequest("bnbase/assignorder", HttpType.Post, req);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<RoomModel> GetRoomList(dynamic req)
        {
            // RoomModel is the alias from the using directives, so this list holds
            // BN_Base.Model.JsAppoint.JsRoomModel items.
            return NetUtil.httpRequest<List<RoomModel>>("bnbase/getroomlist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSStaffDetail GetStaffInfoByStaffNoOrStaffUid(dynamic req)
        {
            return NetUtil.httpRequest<JSStaffDetail>("bnbase/getstaffinfobystaffnoorstaffuid", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandCardInfoModel GetHardInfo(dynamic req)
        {
            return NetUtil.httpRequest<HandCardInfoModel>("bnbase/gethardinfo", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<JsAppointModel> GetReserveList(dynamic req)
        {
            return NetUtil.httpRequest<List<JsAppointModel>>("bnbase/getreservelist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<JsAppointModel> GetReserveListNew(dynamic req)
        {
            // This differs from GetReserveList only in its route. Both take the same dynamic
            // request and return the same list type, and the caller's choice of method decides
            // which server endpoint answers.
            return NetUtil.httpRequest<List<JsAppointModel>>("bnbase/getreservelistnew", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelReserveOrder(dynamic req)
        {
            // With a void return the caller gets no confirmation value, and success can only be
            // inferred from the call returning.
            NetUtil.httpRequest("bnbase/cancelreserveorder", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelReserveOrderNew(dynamic req)
        {
            NetUtil.httpRequest("bnbase/cancelreserveordernew", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LockReserveOrder(dynamic req)
        {
            NetUtil.httpRequest("bnbase/lockreserveorder", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelLockReserveOrder(dynamic req)
        {
            NetUtil.httpRequest("bnbase/cancellockreserveorder", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChgReserveAssignOrder(dynamic req)
        {
            NetUtil.httpRequest("bnbase/chgreserveassignorder", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JsAppointAssignModel ChgReserveAssignOrderNew(dynamic req)
        {
            // Unlike ChgReserveAssignOrder above, which returns nothing, this route's reply is
            // converted to JsAppointAssignModel and returned.
            return NetUtil.httpRequest<JsAppointAssignModel>("bnbase/chgreserveassignordernew", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddNewReserveOrder(dynamic req)
        {
            NetUtil.httpRequest("bnbase/addnewreserveorder", HttpType.Post, req);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddNewReserveOrderNew(dynamic req)
        {
            // This is paired with AddNewReserveOrder by the New suffix, and like it returns
            // nothing. Only the route differs.
            NetUtil.httpRequest("bnbase/addnewreserveordernew", HttpType.Post, req);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EditReserveOrder(dynamic req)
        {
            NetUtil.httpRequest("bnbase/editreserveorder", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EditReserveOrderNew(dynamic req)
        {
            NetUtil.httpRequest("bnbase/editreserveordernew", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CanDoStaffListRes GetCanDoStaffList(dynamic req)
        {
            return NetUtil.httpRequest<CanDoStaffListRes>("bnbase/getcandostafflist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppointOrderDetailRes GetAppointOrderDetail(dynamic req)
        {
            return NetUtil.httpRequest<AppointOrderDetailRes>("bnbase/getappointorderdetail", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppointOrderDetailRes GetAppointOrderDetailNew(dynamic req)
        {
            // This returns the same AppointOrderDetailRes type as GetAppointOrderDetail but reads
            // it from the separate New route.
            return NetUtil.httpRequest<AppointOrderDetailRes>("bnbase/getappointorderdetailnew", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppointLockRoom(dynamic req)
        {
            // Locking and cancelling a lock are separate calls, and this class records nothing
            // about which rooms it locked, so any pairing of the two is up to the caller.
            NetUtil.httpRequest("bnbase/appointlockroom", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppointOpenRoom(dynamic req)
        {
            NetUtil.httpRequest("bnbase/appointopenroom", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppointEditOrderRoom(dynamic req)
        {
            NetUtil.httpRequest("bnbase/appointeditorderroom", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppointCancelLockRoom(dynamic req)
        {
            NetUtil.httpRequest("bnbase/appointcancellockroom", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AuthLoginRes LoginMod(dynamic req)
        {
            // The AuthLoginRes is handed straight back. Nothing from it is kept in this class for
            // later calls.
            return NetUtil.httpRequest<AuthLoginRes>("bnbase/loginmod", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<NotificationModel> GetNotificationList()
        {
            // The null body means the request carries no filter from this side. Whatever list the
            // route returns is converted as is.
            return NetUtil.httpRequest<List<NotificationModel>>("bnbase/getnotificationlist", HttpType.Post, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeItem(dynamic req)
        {
            NetUtil.httpRequest("bnbase/changeitem", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, LockerModel> GetHardCardsStatus()
        {
            // The dictionary is keyed by whatever strings the response carries. No key set is
            // fixed or checked here.
            return NetUtil.httpRequest<Dictionary<string, LockerModel>>("bnbase/gethardcardsstatus", HttpType.Post, null);
        }

        /// <summary>
        /// 换套餐 查询手牌可替换套餐列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<TpItemModel> GetPkgTktsList(dynamic req)
        {
            // Nothing in this class links the list returned here to the later EditPkgCards call,
            // so the caller must carry any identifiers between the two.
            return NetUtil.httpRequest<List<TpItemModel>>("bnbase/getpkgtktslist", HttpType.Post, req);
        }

        /// <summary>
        /// 换套餐逻辑 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TpCardModel EditPkgCards(dynamic req)
        {
            // The TpCardModel reply is returned to the caller without being inspected.
            return NetUtil.httpRequest<TpCardModel>("bnbase/editpkgcards", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<KfCreditListModel> KfGetCreditList(dynamic req)
        {
            return NetUtil.httpRequest<List<KfCreditListModel>>("bnbase/kfgetcreditlist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<KfCancelModel> KfGetCancelList(dynamic req)
        {
            return NetUtil.httpRequest<List<KfCancelModel>>("bnbase/kfgetcancellist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public KfDepositRes KfGetDepositList(dynamic req)
        {
            return NetUtil.httpRequest<KfDepositRes>("bnbase/kfgetdepositlist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandDepositRes GetHandDepositList(dynamic req)
        {
            return NetUtil.httpRequest<HandDepositRes>("bnbase/gethanddepositlist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean InsertJobInfo(dynamic req)
        {
            // As in AssignOrder, the return value is always true once httpRequest returns, and no
            // response content affects it.
            NetUtil.httpRequest("bnbase/insertjobinfo", HttpType.Post, req);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RevokeHandDeposit(dynamic req)
        {
            // This returns nothing, unlike DepositHistoryTransfer and InsertJobInfo, which send a
            // similar fire-and-forget call but report a constant true.
            NetUtil.httpRequest("bnbase/revokehanddeposit", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean DepositHistoryTransfer(dynamic req)
        {
            // The true is again constant, not taken from the reply.
            NetUtil.httpRequest("bnbase/deposithistorytransfer", HttpType.Post, req);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddKfTransaction(dynamic req)
        {
            NetUtil.httpRequest("bnbase/addkftransaction", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<KfDepositPayModel> GetKfPaymentMethods(dynamic req)
        {
            return NetUtil.httpRequest<List<KfDepositPayModel>>("bnbase/getkfpaymentmethods", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<SysInfoCodeModel> GetSysCode(dynamic req)
        {
            return NetUtil.httpRequest<List<SysInfoCodeModel>>("bnbase/getsyscode", HttpType.Post, req);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JsAssignListRes GetAssignList()
        {
            // This sends no body, so the call is statically bound, and the JsAssignListRes comes
            // back unchanged.
            return NetUtil.httpRequest<JsAssignListRes>("bnbase/getassignlist", HttpType.Post, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<HandCardTypeCountModel> GetHandCardTypeList()
        {
            // This is another parameterless query with a null body, returning the converted list
            // directly.
            return NetUtil.httpRequest<List<HandCardTypeCountModel>>("bnbase/gethandcardtypelist", HttpType.Post, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TodaySumRes GetTodaySum()
        {
            return NetUtil.httpRequest<TodaySumRes>("bnbase/gettodaysum", HttpType.Post, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 换套餐记录搜索接口
        /// </summary>
        public List<TransferHisModel> GetTransLog(dynamic req)
        {
            // The existing summary sits between the attribute and the method. The method still
            // just posts req and returns the converted list.
            return NetUtil.httpRequest<List<TransferHisModel>>("bnbase/gettranslog", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 广告列表输出
        /// </summary>
        public AdvertRes GetAdvertList(dynamic req)
        {
            // The reply is converted to AdvertRes, so callers reach the adverts through its
            // advertVoList property, not a bare list.
            return NetUtil.httpRequest<AdvertRes>("bnbase/getadvertlist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 获取手牌状态
        /// </summary>
        public Dictionary<string, HandCardStatusModel> HandCardStatusList(dynamic req)
        {
            // This returns a string-keyed map like GetHardCardsStatus but with HandCardStatusModel
            // values, and unlike that method it sends req as a filter body.
            return NetUtil.httpRequest<Dictionary<string, HandCardStatusModel>>("bnbase/handcardstatuslist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 锁定节奏牌
        /// </summary>
        public void LockStaff(dynamic req)
        {
            // Lock state lives only on the server. This class does not remember locked staff, so
            // UnLockStaff must be called with whatever req identifies the same entry.
            NetUtil.httpRequest("bnbase/lockstaff", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 解锁节奏牌
        /// </summary>
        public void UnLockStaff(dynamic req)
        {
            NetUtil.httpRequest("bnbase/unlockstaff", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 锁定包间
        /// </summary>
        public void LockRoom(dynamic req)
        {
            // As with staff, LockRoom and UnLockRoom are independent posts with no local tracking
            // of which rooms are locked.
            NetUtil.httpRequest("bnbase/lockroom", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 解锁包间
        /// </summary>
        public void UnLockRoom(dynamic req)
        {
            NetUtil.httpRequest("bnbase/unlockroom", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 包间带客
        /// </summary>
        public void SetRoomDai(dynamic req)
        {
            // The dynamic req is forwarded as is, and nothing is returned.
            NetUtil.httpRequest("bnbase/setroomdai", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// MQTTMsg
        /// </summary>
        public String GetMqttDataByKey(dynamic req)
        {
            // The type argument is String, so the reply is handed back as a string rather than as
            // a model, and any further parsing is left to the caller.
            return NetUtil.httpRequest<String>("bnbase/getmqttdatabykey", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        //获取赠券大类 小类
        public TicketTypeRes GetGiveCouponInfoList(dynamic req)
        {
            return NetUtil.httpRequest<TicketTypeRes>("bnbase/getgivecouponinfolist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        //获取赠送券的的信息
        public TicketInfoRes GetGiveCouponInfo(dynamic req, dynamic param)
        {
            // Both arguments are wrapped in an anonymous object, so the body has two members named
            // req and param rather than the request's own fields at the top level. Because that
            // object is not dynamic, this call is bound at compile time even though its parts are
            // dynamic.
            return NetUtil.httpRequest<TicketInfoRes>("bnbase/getgivecouponinfo", HttpType.Post, new { req, param });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ItemModel> GetVallItemList(dynamic req)
        {
            return NetUtil.httpRequest<List<ItemModel>>("bnbase/getvallitemlist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<SellItemModel> GetItemValuationList(dynamic req)
        {
            // The list, single-get, set and remove valuation methods share this pattern: queries
            // return converted models, and changes return nothing.
            return NetUtil.httpRequest<List<SellItemModel>>("bnbase/getitemvaluationlist", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveValuation(dynamic req)
        {
            NetUtil.httpRequest("bnbase/removevaluation", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetValuation(dynamic req)
        {
            // SetValuation and RemoveValuation are independent posts. Nothing here reads back the
            // stored valuation after a change.
            NetUtil.httpRequest("bnbase/setvaluation", HttpType.Post, req);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SellItemModel GetItemValuation(dynamic req)
        {
            // This fetches one SellItemModel by req, separately from GetItemValuationList, which
            // returns a list of the same type.
            return NetUtil.httpRequest<SellItemModel>("bnbase/getitemvaluation", HttpType.Post, req);
        }

        /// <summary>
        /// 登录员的工作区 (消费/外卖按工作区选项目)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<WorkAreaModel> GetWorkAreaList(dynamic req)
        {
            // Like the others, this forwards req unchanged and returns the converted list. Nothing
            // from the logged-in user is added to the request here.
            return NetUtil.httpRequest<List<WorkAreaModel>>("bnbase/getworkarealist", HttpType.Post, req);
        }

    }
}

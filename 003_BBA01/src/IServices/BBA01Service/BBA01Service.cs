/*
 * Forwards room-status, check-in, deposit, group and guest-record actions of the BBA01 module to a
 * remote server, one method per action. Most methods post the caller-built req object to a fixed
 * "bba01/..." route through NetUtil.httpRequest. They then either hand back the reply deserialized
 * into the declared type or drop it. A few actions go through CommonDataHelper.PostReq with a
 * module name and an action name instead. The class keeps no state between calls, so the only
 * ordering between actions is whatever the server and the callers impose.
 */
using BBA01.Dto;
using BBA01.IServices;
using BBA01.Models;
using BEA01.DataHelper;
using BN_Base.Net;
using System;
using System.Collections.Generic;
using PayMethodModel = DRAROTRA.Models.PayMethodModel;

namespace BBA01.Services
{
    /// <summary>
    /// Has no fields: every method builds its request only from its own argument, so nothing
    /// carries over from one call to the next within this class.
    /// </summary>
    public class BBA01Service : IBBA01Service
    {
        #region 获取房间明细
        /// <summary>
        /// req is typed as object, so its shape is whatever the caller builds, and nothing here
        /// checks it before it is sent as the POST body; the reply is read as a list of RoomModel.
        /// </summary>
        public List<RoomModel> GetRoomList(object req)
        {
            return NetUtil.httpRequest<List<RoomModel>>("bba01/getroomlist", HttpType.Post, req);
        }
        #endregion

        #region 獲取房間樓層匯總（總房數、佔用數、可用數）
        public RoomFloorList GetRoomFloorSum()
        {
            // A null body is sent because this summary takes no filter; the floor totals arrive as
            // one RoomFloorList filled by the server, not counted here.
            return NetUtil.httpRequest<RoomFloorList>("bba01/getroomfloorsum", HttpType.Post, null);
        }
        #endregion

        #region 獲取房間住房的匯總（總房數、佔用數、可用數）
        public RoomTypeList GetRoomTypeSum()
        {
            return NetUtil.httpRequest<RoomTypeList>("bba01/getroomtypesum", HttpType.Post, null);
        }
        #endregion

        #region 获取超时住房信息
        public List<RoomOverTimeModel> GetRoomOverTime()
        {
            // Takes no arguments and posts a null body, so the server alone decides which stays
            // count as overtime.
            return NetUtil.httpRequest<List<RoomOverTimeModel>>("bba01/getroomovertime", HttpType.Post, null);
        }
        #endregion

        #region 获取房间明细
        public RoomDetailModel GetRoomDetail(object req)
        {
            // GetRoomDetail and GetRoomDetailNew return the same RoomDetailModel type but post to
            // different routes, so moving a caller between them changes only which server action
            // fills the model.
            return NetUtil.httpRequest<RoomDetailModel>("bba01/getroomdetail", HttpType.Post, req);
        }
        #endregion

        #region 獲取房間詳情
        public RoomDetailModel GetRoomDetailNew(object req)
        {
            return NetUtil.httpRequest<RoomDetailModel>("bba01/getroomdetailnew", HttpType.Post, req);
        }
        #endregion

        #region 开钟点房

        public bool OpenMassRoom(object req)
        {
            // The untyped overload drops any reply body, and the method returns true on every path
            // that reaches the return, so the bool carries no server outcome.
            NetUtil.httpRequest("bba01/openmassroom", HttpType.Post, req);
            return true;
        }
        #endregion


        #region 开全天房
        public bool OpenRestRoom(object req)
        {
            // As with OpenMassRoom, true comes back whenever the call returns; the value says
            // nothing about what the server did.
            NetUtil.httpRequest("bba01/openrestroom", HttpType.Post, req);
            return true;
        }
        #endregion

        #region 改变佔用
        public bool ChgOccupyRoom(object req)
        {
            NetUtil.httpRequest("bba01/chgoccupyroom", HttpType.Post, req);
            return true;
        }
        #endregion

        #region 更改清潔
        public bool ChgCleanRoom(object req)
        {
            NetUtil.httpRequest("bba01/chgcleanroom", HttpType.Post, req);
            return true;
        }
        #endregion

        #region 房卡记录、补卡记录
        public RoomAddCard RoomAddCard(object req)
        {
            return NetUtil.httpRequest<RoomAddCard>("bba01/roomaddcard", HttpType.Post, req);
        }
        #endregion

        #region 钟点转全天
        public bool MassToRestRoom(object req)
        {
            // This has the same fixed true return as the other bool methods; MassToRestRoom and
            // RestToMassRoom post to separate routes, one for each direction of conversion.
            NetUtil.httpRequest("bba01/masstorestroom", HttpType.Post, req);
            return true;
        }
        #endregion

        #region 转房处理
        /// <summary>
        /// 转房 APP
        /// </summary>
        public bool ChangeRoom(object req)
        {
            NetUtil.httpRequest("bba01/changeroom", HttpType.Post, req);
            return true;
        }

        #endregion

        #region 退房处理(离开入住)
        public Dictionary<string, object> LeaveRoom(object req)
        {
            // The reply is read as a string-keyed dictionary, so its keys and value types are set
            // entirely by the server; callers look values up by key and cast them themselves.
            return NetUtil.httpRequest<Dictionary<string, object>>("bba01/leaveroom", HttpType.Post, req);
        }
        #endregion

        #region 退房处理(离开入住) new
        /// <summary>
        /// new
        /// </summary>
        public Dictionary<string, object> LeaveRoomNew(object req)
        {
            // Posts to the separate leaveroomnew route but keeps the same dictionary shape as
            // LeaveRoom, so code reading the keys has to match what this route sends.
            return NetUtil.httpRequest<Dictionary<string, object>>("bba01/leaveroomnew", HttpType.Post, req);
        }
        #endregion

        #region 开房取消
        public bool CancelRoom(object req)
        {
            // Cancel also returns a constant true, so a caller cannot tell from the value whether
            // anything was cancelled.
            NetUtil.httpRequest("bba01/cancelroom", HttpType.Post, req);
            return true;
        }
        #endregion

        #region 更改房费方案
        public bool ChangeFeePlan(object req)
        {
            NetUtil.httpRequest("bba01/changefeeplan", HttpType.Post, req);
            return true;
        }
        #endregion

        #region 休息转钟点
        public bool RestToMassRoom(object req)
        {
            NetUtil.httpRequest("bba01/resttomassroom", HttpType.Post, req);
            return true;
        }
        #endregion

        #region 获取房费方案清单
        public List<RoomPlanModel> GetRoomPlanList(object req)
        {

            return NetUtil.httpRequest<List<RoomPlanModel>>("bba01/getroomplanlist", HttpType.Post, req);
        }
        #endregion

        #region 获取房费方案清单 new
        public List<RoomPlanModel> GetRoomPlanListNew(object req)
        {

            // Returns the same RoomPlanModel list as GetRoomPlanList, fetched from the
            // getroomplanlistnew route; the two differ only in which server action is called.
            return NetUtil.httpRequest<List<RoomPlanModel>>("bba01/getroomplanlistnew", HttpType.Post, req);
        }
        #endregion

        #region 获取坐二位分类、類別
        public List<RoomOccupyModel> GetRoomOccTypeList()
        {

            return NetUtil.httpRequest<List<RoomOccupyModel>>("bba01/getroomocctypelist", HttpType.Post, null);
        }
        #endregion

        #region 获取可开房间清单

        public List<RoomEmptyModel> GetEmptyRoomList(object req)
        {

            return NetUtil.httpRequest<List<RoomEmptyModel>>("bba01/getemptyroomlist", HttpType.Post, req);
        }
        #endregion

        #region 設置房間備註
        public void SetRemark(object req)
        {
            // Unlike most methods here, this goes through CommonDataHelper.PostReq with the module
            // name and an action name instead of a NetUtil route, and returns nothing to the
            // caller.
            CommonDataHelper.PostReq("BBA01", "SetRemark", req);
        }
        #endregion

        #region 获取指定房间已点的坚食品
        public List<QueryRoomOrderModel> GetRoomConsList(object req)
        {
            return NetUtil.httpRequest<List<QueryRoomOrderModel>>("bba01/getroomconslist", HttpType.Post, req);
        }
        #endregion

        #region 获取指定房间土豪金 叫菜叫服务列表
        public List<RoomCallingInfoModel> GetRoomCallingList(object req)
        {
            return NetUtil.httpRequest<List<RoomCallingInfoModel>>("bba01/getroomcallinglist", HttpType.Post, req);
        }

        #endregion

        #region 客房叫加鐘

        public void CallStaffService(object req)
        {
            // The untyped overload is used and the method is void, so any reply body is dropped
            // and the caller gets no confirmation value.
            NetUtil.httpRequest("bba01/callstaffservice", HttpType.Post, req);
        }


        #endregion

        #region 房间获取可并住房间列表
        public List<CanMergeRoomModel> GetCanMergeRoomList(object req)
        {

            return NetUtil.httpRequest<List<CanMergeRoomModel>>("bba01/getcanmergeroomlist", HttpType.Post, req);
        }
        #endregion

        #region 房间并房
        public void MergeRoom(object req)
        {
            // MergeRoom, SplitRoom and UnpackRoom each post to their own route and are void, so
            // none returns the resulting room layout; seeing the new state takes a further query
            // such as GetRoomList.
            NetUtil.httpRequest("bba01/mergeroom", HttpType.Post, req);
        }
        #endregion

        #region 房间分房
        public void SplitRoom(object req)
        {
            NetUtil.httpRequest("bba01/splitroom", HttpType.Post, req);
        }
        #endregion

        #region 房间拆分
        public void UnpackRoom(object req)
        {
            NetUtil.httpRequest("bba01/unpackroom", HttpType.Post, req);
        }
        #endregion

        #region 获取留座候位列表
        public List<JSOnWaitingModel> GetWaitingList()
        {

            return NetUtil.httpRequest<List<JSOnWaitingModel>>("bba01/getwaitinglist", HttpType.Post, null);
        }
        #endregion


        #region 设置房态Redis
        public void SetRoomStatusToRedis()
        {
            // This two-argument PostReq call sends no request object; only the module and action
            // names identify what the server runs.
            CommonDataHelper.PostReq("BBA01", "SetRoomStatusToRedis");
        }
        #endregion

        #region 獲取語音播報文字
        /// <summary>
        /// 獲取語音播報文字
        /// </summary>
        public object GetVoiceText(object req)
        {
            // Typed as object, so the reply is whatever the deserializer yields for an untyped
            // target; callers inspect or cast it before use.
            return NetUtil.httpRequest<object>("bba01/getvoicetext", HttpType.Post, req);
        }
        #endregion

        #region 客控获取房间清单
        /// <summary>
        /// 客控获取房间清单
        /// </summary>
        public List<FoodCtrlRoomInfoModel> GetFoodCtrlRoomList(object req)
        {

            return NetUtil.httpRequest<List<FoodCtrlRoomInfoModel>>("bba01/getfoodctrlroomlist", HttpType.Post, req);
        }
        #endregion

        #region 住房修改各项信息
        /// <summary>
        /// 1.清潔狀態、清潔員
        /// 2.維修狀態、維修員
        /// 3.車牌號碼
        /// 4.訂單備註
        /// </summary>
        public void ChangeOrderInfo(object req)
        {
            // Every change listed above shares this one route, and the method does not branch on
            // which change is being made; the req contents alone select it.
            NetUtil.httpRequest("bba01/changeorderinfo", HttpType.Post, req);
        }
        #endregion

        #region 修改房间的房务组
        /// <summary>
        /// 修改房间的房务组
        /// </summary>
        public void ChgPushMan(object req)
        {
            NetUtil.httpRequest("bba01/chgpushman", HttpType.Post, req);
        }
        #endregion

        #region 查询住房费用明细
        public List<RoomFeeModel> GetRoomFee(object req)
        {

            return NetUtil.httpRequest<List<RoomFeeModel>>("bba01/getroomfee", HttpType.Post, req);
        }
        #endregion

        #region 查询VIP指定住房开台信息(APP（房态）)
        public List<VoRoomModel> GetVoRoomList(object req)
        {

            return NetUtil.httpRequest<List<VoRoomModel>>("bba01/getvoroomlist", HttpType.Post, req);
        }
        #endregion

        #region 房間催促（APP-房態）
        public void RoomCallWarning(object req)
        {
            NetUtil.httpRequest("bba01/roomcallwarning", HttpType.Post, req);
        }
        #endregion

        #region 獲取支付方式列表（App-房態）
        public List<PayMethodModel> GetPaymentMethods(object req)
        {

            // Reads the reply into the aliased DRAROTRA PayMethodModel list, so its fields follow
            // that type rather than any BBA01 model.
            return NetUtil.httpRequest<List<PayMethodModel>>("bba01/getpaymentmethods", HttpType.Post, req);
        }
        #endregion

        #region KF获取客源类型
        public List<KfComeTypeModel> GetKfCustSrcList()
        {

            // No body is posted, so the customer-source list depends only on server data.
            return NetUtil.httpRequest<List<KfComeTypeModel>>("bba01/getkfcustsrclist", HttpType.Post, null);
        }
        #endregion

        #region KF客控獲取會員列表
        public List<KfMemberModel> GetMemberList(object req)
        {

            return NetUtil.httpRequest<List<KfMemberModel>>("bba01/getmemberlist", HttpType.Post, req);
        }
        #endregion

        #region  KF 客控獲取客人挂账列表
        public List<KfCreditModel> KfGetCreditList(object req)
        {

            return NetUtil.httpRequest<List<KfCreditModel>>("bba01/kfgetcreditlist", HttpType.Post, req);
        }
        #endregion

        #region KF 保存硬仔押金
        public String SaveHardOrderDeposit(Object req)
        {
            // Returns the reply as a plain string, while KfSavehardOrderDeposit posts to a
            // different route and returns a structured KfDepositModel, so the two are not
            // interchangeable.
            return NetUtil.httpRequest<String>("bba01/savehardorderdeposit", HttpType.Post, req);
        }
        #endregion

        #region KF客控根據中英名稱查詢代理商清單
        public List<KfAgencyModel> KfGetAngencyList(object req)
        {

            return NetUtil.httpRequest<List<KfAgencyModel>>("bba01/kfgetangencylist", HttpType.Post, req);
        }
        #endregion

        #region KF開台獲取房價方案下拉列表
        public List<KfRoomPlanModel> KfGetCustPlanList(object req)
        {

            return NetUtil.httpRequest<List<KfRoomPlanModel>>("bba01/kfgetcustplanlist", HttpType.Post, req);
        }
        #endregion

        #region KF 保存硬仔、会员押金
        public KfDepositModel KfSavehardOrderDeposit(object req)
        {
            return NetUtil.httpRequest<KfDepositModel>("bba01/kfsavehardorderdeposit", HttpType.Post, req);
        }
        #endregion

        #region KF硬智环境清除订单押金
        public void KfClearOrderDeposit(object req)
        {
            // This is a void call through the untyped overload, so nothing about the cleared
            // deposit comes back.
            NetUtil.httpRequest("bba01/kfclearorderdeposit", HttpType.Post, req);
        }
        #endregion

        #region KF住客开台检验身份，返回入住信息
        public List<KfEntryInfoModel> KfEnterRoom(object req)
        {

            return NetUtil.httpRequest<List<KfEntryInfoModel>>("bba01/kfenterroom", HttpType.Post, req);
        }
        #endregion

        #region KF 入住前按担保规则核算担保费
        public KfGuaranteeRes KfCheckGuarantee(object req)
        {
            // The guarantee fee arrives already computed as a KfGuaranteeRes; this method applies
            // no rule of its own.
            return NetUtil.httpRequest<KfGuaranteeRes>("bba01/kfcheckguarantee", HttpType.Post, req);
        }
        #endregion

        #region KF 组团获取房间列表
        public List<GroupRoomModel> GroupRoomList()
        {

            // Posts a null body, so the list is not filtered by anything the caller passes.
            return NetUtil.httpRequest<List<GroupRoomModel>>("bba01/grouproomlist", HttpType.Post, null);
        }
        #endregion

        #region KF硬智组团房查询
        public KfGroupRes KfGetUnionRooms(object req)
        {

            // The KfGroupRes totals and room count arrive from the server as sent; nothing here
            // recomputes allRoomFee, count or allDepositFee from roomList.
            return NetUtil.httpRequest<KfGroupRes>("bba01/kfgetunionrooms", HttpType.Post, req);
        }
        #endregion

        #region KF硬智根据UID查詢房間詳細
        public KfDRoomModel KfGetRoomDetailByUid(object req)
        {

            return NetUtil.httpRequest<KfDRoomModel>("bba01/kfgetroomdetailbyuid", HttpType.Post, req);
        }
        #endregion

        #region KF客控獲取客控正在入住的房間（转数中，已开最低消费的房间，換房中）
        public List<ViewModels.KfMode.KfInUseModel> KfGetEnterRoomList(object req)
        {

            // The element type is written with its ViewModels.KfMode namespace in full because
            // that namespace is not imported in this file.
            return NetUtil.httpRequest<List<ViewModels.KfMode.KfInUseModel>>("bba01/kfgetenterroomlist", HttpType.Post, req);
        }
        #endregion

        #region KF连接团体房间
        public void KfConnGroup(object req)
        {
            NetUtil.httpRequest("bba01/kfconngroup", HttpType.Post, req);
        }
        #endregion

        #region KF取消开房
        public void KfCancelOpenRoom(object req)
        {
            NetUtil.httpRequest("bba01/kfcancelopenroom", HttpType.Post, req);
        }
        #endregion

        #region KF拆分团体
        public void KfSplitGroup(object req)
        {
            NetUtil.httpRequest("bba01/kfsplitgroup", HttpType.Post, req);
        }
        #endregion

        #region KF 換房-獲取換房类型(換房中，正常換房，維修換房，異常換房)
        public List<KfChgReasonModel> KfGetChgReason(object req)
        {

            // This only reads the list of change types; the change itself is made by KfChgRoom,
            // which returns a single KfEntryInfoModel rather than a list.
            return NetUtil.httpRequest<List<KfChgReasonModel>>("bba01/kfgetchgreason", HttpType.Post, req);
        }
        #endregion

        #region KF 換房处理
        public KfEntryInfoModel KfChgRoom(object req)
        {

            return NetUtil.httpRequest<KfEntryInfoModel>("bba01/kfchgroom", HttpType.Post, req);
        }
        #endregion

        /// <summary>
        /// KfTempCredit and KfEditEnter are void posts with no region of their own, and any reply
        /// body is dropped.
        /// </summary>
        public void KfTempCredit(object req)
        {
            NetUtil.httpRequest("bba01/kftempcredit", HttpType.Post, req);
        }

        public void KfEditEnter(object req)
        {
            NetUtil.httpRequest("bba01/kfeditenter", HttpType.Post, req);
        }

        #region KF GetSysCode type=262(宾客类别)，263（住客身份）264（当地国划分）265（其他国家/地区）

        /// <summary>
        /// type=262(宾客类别)
        /// type=263（住客身份）
        /// type=264（当地国划分）
        /// type=265（其他国家/地区）
        /// type=M（马来西亚类别）
        /// type=N（其他国家/地区类别）
        /// </summary>
        public List<SysCodeModel> GetSysCode(object req)
        {
            // Each call returns one flat SysCodeModel list for the type carried in req, so
            // fetching several of the sets above takes one call per set.
            return NetUtil.httpRequest<List<SysCodeModel>>("bba01/getsyscode", HttpType.Post, req);
        }
        #endregion

        #region KF获取客户证件类型
        public List<KfWornModel> KfGetWornsList()
        {

            // KfGetWornsList, KfGetCountryList and KfGetNationList all post a null body and take
            // no filter, unlike KfGetAreaList, which needs a req naming the country.
            return NetUtil.httpRequest<List<KfWornModel>>("bba01/kfgetwornslist", HttpType.Post, null);
        }
        #endregion

        #region KF 客控獲取國家列表
        public List<KfCountryModel> KfGetCountryList()
        {

            return NetUtil.httpRequest<List<KfCountryModel>>("bba01/kfgetcountrylist", HttpType.Post, null);
        }
        #endregion

        #region KF 获取民族列表
        public List<KfNationModel> KfGetNationList()
        {

            return NetUtil.httpRequest<List<KfNationModel>>("bba01/kfgetnationlist", HttpType.Post, null);
        }
        #endregion

        #region KF 根据国家信息获取省份城市列表
        public List<KfAreaModel> KfGetAreaList(object req)
        {
            return NetUtil.httpRequest<List<KfAreaModel>>("bba01/kfgetarealist", HttpType.Post, req);
        }
        #endregion

        #region KF 住客单个开台、住客單入住,保存入住信息
        public void KfAddEnterInfo(object req)
        {
            NetUtil.httpRequest("bba01/kfaddenterinfo", HttpType.Post, req);
        }
        #endregion

        #region KF 办理住房,续住
        public void KfStayRoom(object req)
        {
            NetUtil.httpRequest("bba01/kfstayroom", HttpType.Post, req);
        }
        #endregion

        #region KF 提前退房
        public void KfLeaveEarly(object req)
        {
            NetUtil.httpRequest("bba01/kfleaveearly", HttpType.Post, req);
        }
        #endregion

        #region KF 查詢单个住客的每日房价
        public KfPlanPriceRes KfGetPlanPriceList(object req)
        {

            // The per-day prices come back wrapped in KfPlanPriceRes; each entry's chgPrice stays
            // a comma-separated string and is not split here.
            return NetUtil.httpRequest<KfPlanPriceRes>("bba01/kfgetplanpricelist", HttpType.Post, req);
        }
        #endregion

        #region KF 保存住客方案房价修改
        public void KfEditPlanPrice(object req)
        {
            // Saving edited prices is a separate void route, so the edited values are not echoed
            // back; re-reading them takes another KfGetPlanPriceList call.
            NetUtil.httpRequest("bba01/kfeditplanprice", HttpType.Post, req);
        }
        #endregion

        #region KF 住客退房
        public void KfLeaveCustRoom(object req)
        {
            NetUtil.httpRequest("bba01/kfleavecustroom", HttpType.Post, req);
        }
        #endregion

        #region KF 住客编辑客户檔案特徵
        public List<KfFeatureModel> KfGetFeatureList()
        {

            return NetUtil.httpRequest<List<KfFeatureModel>>("bba01/kfgetfeaturelist", HttpType.Post, null);
        }
        #endregion

        #region KF 根据入住编码查询信息
        public KfCustInfoModel KfGetEnterInfo(object req)
        {
            return NetUtil.httpRequest<KfCustInfoModel>("bba01/kfgetenterinfo", HttpType.Post, req);
        }
        #endregion

        #region KF住客身份信息修改
        public void KfEditIdenInfo(object req)
        {
            NetUtil.httpRequest("bba01/kfeditideninfo", HttpType.Post, req);
        }
        #endregion

        #region KF获取房间换房日志
        public List<KfRoomLogModel> KfGetRoomChgLogList(object req)
        {
            return NetUtil.httpRequest<List<KfRoomLogModel>>("bba01/kfgetroomchgloglist", HttpType.Post, req);
        }
        #endregion

        #region KF房間變更狀態(清潔：清潔中，已清潔；維修中，已維修)
        public void KfChgDirtyStatus(object req)
        {
            NetUtil.httpRequest("bba01/kfchgdirtystatus", HttpType.Post, req);
        }
        #endregion

        #region KF获取Mqtt提示词
        public Dictionary<String, Object> KfGetMqttText(Object req)
        {
            // Like the leave-room methods, the reply is a string-keyed dictionary whose keys are
            // fixed by the server, not by this method.
            return NetUtil.httpRequest<Dictionary<String, Object>>("bba01/kfgetmqtttext", HttpType.Post, req);
        }

        #endregion

        #region KF超时订金处理页面查询
        public KfOverDepostRes KfGetOverDeposit(object req)
        {
            // Returns the wrapper rather than the bare list, so callers reach the records through
            // depositList.
            return NetUtil.httpRequest<KfOverDepostRes>("bba01/kfgetoverdeposit", HttpType.Post, req);
        }
        #endregion

        #region KF 根據關鍵字查詢入住信息
        public List<KfSearchCustModel> KfGetEntryInfoByKey(object req)
        {
            return NetUtil.httpRequest<List<KfSearchCustModel>>("bba01/kfgetentryinfobykey", HttpType.Post, req);
        }
        #endregion

        #region 台面收银改房间状态
        public void SetRoomDai(object req)
        {
            NetUtil.httpRequest("bba01/setroomdai", HttpType.Post, req);
        }

        #endregion

        #region 房间补卡
        public void SetRoomCard(object req)
        {
            NetUtil.httpRequest("bba01/setroomcard", HttpType.Post, req);
        }


        #endregion

        #region 会员卡时长重置
        public void ResetRoomTime(object req)
        {
            NetUtil.httpRequest("bba01/resetroomtime", HttpType.Post, req);
        }

        #endregion

        #region 钟点房休息房加时
        public void RestAddTime(object req)
        {
            // RestAddTime, CustRoomAddTime and UpdateRoomLock go through CommonDataHelper.PostReq
            // with module BBA01 and their own action name, like SetRemark, instead of a bba01
            // route through NetUtil.
            CommonDataHelper.PostReq("BBA01", "RestAddTime", req);
        }
        #endregion

        #region 房间到时点按钮调用
        public void CustRoomAddTime(object req)
        {
            CommonDataHelper.PostReq("BBA01", "CustRoomAddTime", req);
        }
        #endregion

        #region 客控增加/取消门锁信息
        public void UpdateRoomLock(object req)
        {
            CommonDataHelper.PostReq("BBA01", "UpdateRoomLock", req);
        }
        #endregion
    }

}

/*
 * Turns a set of server routes into typed C# calls, so callers never build requests themselves.
 * Each method hands a fixed route under "bda01/" to NetUtil.httpRequest with HttpType.Post. It
 * passes its req argument through unchanged, or null when the method takes no argument. Query
 * methods use the generic overload, so the reply is read into the DTO or model named as the type
 * argument and returned as is. Command methods use the non-generic overload and drop any reply.
 * The class has no fields, so calls share no state here and nothing in it enforces an order
 * between them, such as starting a service before ending it.
 */
using BDA01.Dto;
using BDA01.Models;
using BN_Base.Net;
using System.Collections.Generic;

namespace BDA01.IServices.BDA01Service
{
    /// <summary>
    /// Every req parameter is typed object, so the shape of a request body is never checked at
    /// compile time; whatever object the caller builds is exactly what NetUtil.httpRequest is given
    /// for that route.
    /// </summary>
    public class BDA01Service : IBDA01Service
    {
        /// <summary>
        /// 获取钟工分类列表
        /// </summary>
        /// <returns></returns>
        public JSStaffTypeListRes GetWorkTypeList()
        {
            // The payload is null because this query takes no filter. The reply is returned
            // without a null check, so a null result from NetUtil.httpRequest reaches the caller
            // unchanged.
            return NetUtil.httpRequest<JSStaffTypeListRes>("bda01/getworktypelist", HttpType.Post, null);
        }

        /// <summary>
        /// 获取钟工状态列表
        /// </summary>
        /// <returns></returns>
        public JSStaffStatusListRes GetWorkStatusList()
        {
            // Same pattern as GetWorkTypeList: null payload, and the reply is read straight into
            // JSStaffStatusListRes.
            return NetUtil.httpRequest<JSStaffStatusListRes>("bda01/getworkstatuslist", HttpType.Post, null);
        }

        /// <summary>
        /// 按分类获取钟工列表
        /// </summary>
        /// <returns></returns>
        public List<JSStaffListWithTypeModel> GetStaffListByMulti(object req)
        {
            // Unlike most queries here, the reply is read directly into a List rather than into a
            // wrapper object with a list property. Each element pairs workType strings with the
            // JSStaffInfoModel records grouped under them.
            return NetUtil.httpRequest<List<JSStaffListWithTypeModel>>("bda01/getstafflistbymulti", HttpType.Post, req);
        }

        /// <summary>
        /// 获取值班单
        /// </summary>
        /// <returns></returns>
        public JSOndutyListRes GetOndutyList()
        {
            // No arguments are taken, so the route always receives a null payload.
            return NetUtil.httpRequest<JSOndutyListRes>("bda01/getondutylist", HttpType.Post, null);
        }

        /// <summary>
        /// 获取已指派列表
        /// </summary>
        /// <returns></returns>
        public JSOnAssignListRes GetAssignList()
        {
            // The reply is read into JSOnAssignListRes, and its assignList property carries the
            // entries.
            return NetUtil.httpRequest<JSOnAssignListRes>("bda01/getassignlist", HttpType.Post, null);
        }


        /// <summary>
        /// 获取等候中列表
        /// </summary>
        /// <returns></returns>
        public List<BDA01.Models.JSOnWaitingModel> GetWaitingList()
        {
            // Like GetStaffListByMulti, this reads the reply into a bare List instead of a wrapper
            // DTO.
            return NetUtil.httpRequest<List<BDA01.Models.JSOnWaitingModel>>("bda01/getwaitinglist", HttpType.Post, null);
        }

        /// <summary>
        /// 钟工取消服务
        /// </summary>
        /// <returns></returns>
        public bool CancelServer(object req)
        {
            // Any reply from the route is dropped. True is returned whenever the call completes
            // without throwing, so this method never yields false; callers cannot learn a refusal
            // from the return value.
            NetUtil.httpRequest("bda01/cancelserver", HttpType.Post, req);
            return true;
        }

        /// <summary>
        /// 钟工调单
        /// </summary>
        /// <returns></returns>
        public bool ChangeOrder(object req)
        {
            // Returns true on the same terms as CancelServer; the response body is never read.
            NetUtil.httpRequest("bda01/changeorder", HttpType.Post, req);
            return true;
        }

        /// <summary>
        /// 获取技师服务项目分类
        /// </summary>
        /// <returns></returns>
        public JSItemTypeListRes GetJsServiceItemTypeList()
        {
            // Parameterless query: null payload, and the reply is read into JSItemTypeListRes.
            return NetUtil.httpRequest<JSItemTypeListRes>("bda01/getjsserviceitemtypelist", HttpType.Post, null);
        }

        /// <summary>
        /// 获取技师服务项目列表
        /// </summary>
        /// <returns></returns>
        public JSItemListRes GetJsServiceItemList(object req)
        {
            // This query takes req, unlike the item type query. Its DTO also names its property
            // typeList, but it holds ItemModel rather than ItemTypeModel entries, so the two reply
            // types are not interchangeable.
            return NetUtil.httpRequest<JSItemListRes>("bda01/getjsserviceitemlist", HttpType.Post, req);
        }

        /// <summary>
        /// 管理自助指派订单
        /// </summary>
        /// <returns></returns>
        public bool AssignOrder(object req)
        {
            // Third bool-returning command: the true is a constant written here, not a value taken
            // from the server.
            NetUtil.httpRequest("bda01/assignorder", HttpType.Post, req);
            return true;
        }

        /// <summary>
        /// 获取钟工详情
        /// </summary>
        /// <returns></returns>
        public JSStaffDetail GetStaffInfoByStaffNoOrStaffUid(object req)
        {
            // Whatever lookup fields req carries are forwarded untouched. The reply is read into
            // JSStaffDetail and returned without a null check.
            return NetUtil.httpRequest<JSStaffDetail>("bda01/getstaffinfobystaffnoorstaffuid", HttpType.Post, req);
        }

        /// <summary>
        /// 获取钟工当日已服务快钟订单数与订单详情列表
        /// </summary>
        /// <returns></returns>
        public StaffTodayServerRes GetStaffTodayServer(object req)
        {
            // Reply read into StaffTodayServerRes and returned as is.
            return NetUtil.httpRequest<StaffTodayServerRes>("bda01/getstafftodayserver", HttpType.Post, req);
        }

        /// <summary>
        /// 退钟
        /// </summary>
        /// <param name="req"></param>
        public void ChargeOrderBack(object req)
        {
            // Void command: the non-generic overload is used, so no reply reaches the caller.
            NetUtil.httpRequest("bda01/chargeorderback", HttpType.Post, req);
        }

        /// <summary>
        /// 开始服务
        /// </summary>
        /// <param name="req"></param>
        public void StartServer(object req)
        {
            NetUtil.httpRequest("bda01/startserver", HttpType.Post, req);
        }

        /// <summary>
        /// 开始服务（不需要订单）
        /// </summary>
        /// <param name="req"></param>
        public void StartServerWithoutOrder(object req)
        {
            // StartServer and StartServerWithoutOrder differ only in route. Both forward req
            // unchanged, so the caller must build the body that the chosen route expects.
            NetUtil.httpRequest("bda01/startserverwithoutorder", HttpType.Post, req);
        }

        /// <summary>
        /// 结束服务
        /// </summary>
        /// <returns></returns>
        public string EndServer(object req)
        {
            // The reply is read into EndServerRes and only printlist is handed back. The
            // null-conditional operator turns a null reply into a null string instead of a
            // NullReferenceException, so callers should allow for null.
            return NetUtil.httpRequest<EndServerRes>("bda01/endserver", HttpType.Post, req)?.printlist;
        }

        /// <summary>
        /// 添加服务
        /// </summary>
        /// <param name="req"></param>
        public void AddServer(object req)
        {
            NetUtil.httpRequest("bda01/addserver", HttpType.Post, req);
        }

        /// <summary>
        /// 离职
        /// </summary>
        /// <param name="req"></param>
        public void LeaveWork(object req)
        {
            // LeaveWork and its batch form post to separate routes; pick the batch form when req
            // covers several staff.
            NetUtil.httpRequest("bda01/leavework", HttpType.Post, req);
        }

        /// <summary>
        /// 暂离
        /// </summary>
        /// <param name="req"></param>
        public void AfkWork(object req)
        {
            NetUtil.httpRequest("bda01/afkwork", HttpType.Post, req);
        }

        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="req"></param>
        public void AfkServer(object req)
        {
            // AfkWork, AfkServer and TempLeave post to three distinct routes. The same req object
            // sent to the wrong one reaches a different endpoint, and no check here catches that.
            NetUtil.httpRequest("bda01/afkserver", HttpType.Post, req);
        }

        /// <summary>
        /// 继续
        /// </summary>
        /// <param name="req"></param>
        public void ResumeServer(object req)
        {
            // This class keeps no record of a prior pause, so resuming is not blocked here when
            // nothing was paused.
            NetUtil.httpRequest("bda01/resumeserver", HttpType.Post, req);
        }

        /// <summary>
        /// 变更员工编号
        /// </summary>
        /// <param name="req"></param>
        public void ChangeStaff(object req)
        {
            NetUtil.httpRequest("bda01/changestaff", HttpType.Post, req);
        }

        /// <summary>
        /// 变更技师（开工后）
        /// </summary>
        /// <param name="req"></param>
        public void ChangeServer(object req)
        {
            // ChangeStaff, ChangeServer and ChangeStaffNew each post to their own route; none of
            // them delegates to another.
            NetUtil.httpRequest("bda01/changeserver", HttpType.Post, req);
        }

        /// <summary>
        /// 更换房间
        /// </summary>
        /// <param name="req"></param>
        public void ChangeRoom(object req)
        {
            NetUtil.httpRequest("bda01/changeroom", HttpType.Post, req);
        }

        /// <summary>
        /// 更换钟种类型
        /// </summary>
        /// <param name="req"></param>
        public void ChgAssignType(object req)
        {
            NetUtil.httpRequest("bda01/chgassigntype", HttpType.Post, req);
        }

        /// <summary>
        /// 回身
        /// </summary>
        /// <param name="req"></param>
        public void BackWork(object req)
        {
            NetUtil.httpRequest("bda01/backwork", HttpType.Post, req);
        }

        /// <summary>
        /// 预结
        /// </summary>
        /// <param name="req"></param>
        public void PreSett(object req)
        {
            // Fire-and-forget like the other void commands: nothing from the reply is returned.
            NetUtil.httpRequest("bda01/presett", HttpType.Post, req);
        }

        /// <summary>
        /// 钟工工作加班
        /// </summary>
        /// <param name="req"></param>
        public void WorkOverTime(object req)
        {
            NetUtil.httpRequest("bda01/workovertime", HttpType.Post, req);
        }

        /// <summary>
        /// 结束加班
        /// </summary>
        /// <param name="req"></param>
        public void EndOverTime(object req)
        {
            // WorkOverTime and EndOverTime are independent calls. Pairing them, and avoiding an
            // end without a start, is up to the caller.
            NetUtil.httpRequest("bda01/endovertime", HttpType.Post, req);
        }

        /// <summary>
        /// 打卡
        /// </summary>
        /// <param name="req"></param>
        public void PunchRecord(object req)
        {
            NetUtil.httpRequest("bda01/punchrecord", HttpType.Post, req);
        }

        /// <summary>
        /// 更改剩余服务时间
        /// </summary>
        /// <param name="req"></param>
        public void ChangeLeftTime(object req)
        {
            // The new remaining time travels only inside req; no value is computed or checked
            // here.
            NetUtil.httpRequest("bda01/changelefttime", HttpType.Post, req);
        }

        /// <summary>
        /// 变更卡号
        /// </summary>
        /// <param name="req"></param>
        public void ChangeCardNo(object req)
        {
            NetUtil.httpRequest("bda01/changecardno", HttpType.Post, req);
        }

        /// <summary>
        /// 变更小姐（员工编码）
        /// </summary>
        /// <param name="req"></param>
        public void ChangeStaffNew(object req)
        {
            NetUtil.httpRequest("bda01/changestaffnew", HttpType.Post, req);
        }

        /// <summary>
        /// 手动增加钟数（轮数）
        /// </summary>
        /// <param name="req"></param>
        public void ChangeRounds(object req)
        {
            // The new round count comes entirely from req; this method does no arithmetic of its
            // own.
            NetUtil.httpRequest("bda01/changerounds", HttpType.Post, req);
        }

        /// <summary>
        /// 变更钟工位置
        /// </summary>
        /// <param name="req"></param>
        public void ChangePosition(object req)
        {
            NetUtil.httpRequest("bda01/changeposition", HttpType.Post, req);
        }

        /// <summary>
        /// 暂离
        /// </summary>
        /// <param name="req"></param>
        public void TempLeave(object req)
        {
            NetUtil.httpRequest("bda01/templeave", HttpType.Post, req);
        }

        /// <summary>
        /// 更改指派房间号
        /// </summary>
        /// <param name="req"></param>
        public void ChangeAssignRoom(object req)
        {
            // This is a distinct route from bda01/changeroom, so both may exist side by side with
            // different request bodies.
            NetUtil.httpRequest("bda01/changeassignroom", HttpType.Post, req);
        }

        /// <summary>
        /// 获得语音播报文本
        /// </summary>
        /// <param name="req"></param>
        public JSVoiceInfoModel GetJsVoiceText(object req)
        {
            // One of the few commands with a typed reply. The reply is read into JSVoiceInfoModel
            // and returned as is.
            return NetUtil.httpRequest<JSVoiceInfoModel>("bda01/getjsvoicetext", HttpType.Post, req);
        }

        /// <summary>
        /// 编辑钟工候客信息项目
        /// </summary>
        /// <param name="req"></param>
        public void EditJsWaiting(object req)
        {
            NetUtil.httpRequest("bda01/editjswaiting", HttpType.Post, req);
        }

        /// <summary>
        /// 更改新派钟方式
        /// </summary>
        /// <param name="req"></param>
        public void ChgPushMan(object req)
        {
            NetUtil.httpRequest("bda01/chgpushman", HttpType.Post, req);
        }

        /// <summary>
        /// 获取钟工当日数据汇总
        /// </summary>
        /// <returns></returns>
        public TodaySumModel GetTodaySum(object req)
        {
            // Reply read into TodaySumModel; no totals are computed on this side.
            return NetUtil.httpRequest<TodaySumModel>("bda01/gettodaysum", HttpType.Post, req);
        }

        /// <summary>
        /// 清除钟工轮数
        /// </summary>
        /// <param name="req"></param>
        public void ClearRounds(object req)
        {
            // ClearRounds and ChangeRounds are separate routes.
            NetUtil.httpRequest("bda01/clearrounds", HttpType.Post, req);
        }

        /// <summary>
        /// 取消打卡
        /// </summary>
        /// <param name="req"></param>
        public void CancelPunch(object req)
        {
            // Counterpart route to bda01/punchrecord; nothing here tracks whether a punch was made
            // first.
            NetUtil.httpRequest("bda01/cancelpunch", HttpType.Post, req);
        }

        /// <summary>
        /// 服务员手动接待列表
        /// </summary>
        /// <param name="req"></param>
        public BDA01.Dto.UnDealCallRes GetUnDealCallList(object req)
        {
            // The return type is written fully qualified as BDA01.Dto.UnDealCallRes, and the reply
            // is returned without a null check.
            return NetUtil.httpRequest<BDA01.Dto.UnDealCallRes>("bda01/getundealcalllist", HttpType.Post, req);
        }

        /// <summary>
        /// 钟工上菜
        /// </summary>
        /// <param name="req"></param>
        public void ServeDishes(object req)
        {
            NetUtil.httpRequest("bda01/servedishes", HttpType.Post, req);
        }

        /// <summary>
        /// 取消呼叫
        /// </summary>
        /// <param name="req"></param>
        public void CancelCall(object req)
        {
            // Void command. Failures can only appear as whatever NetUtil.httpRequest itself does,
            // since this method adds no handling.
            NetUtil.httpRequest("bda01/cancelcall", HttpType.Post, req);
        }

        /// <summary>
        /// 获取技师可做项目列表
        /// </summary>
        /// <returns></returns>
        public JsCanDoRes GetStaffItemList(object req)
        {
            // Reply read into JsCanDoRes, whose itemList property carries the entries.
            return NetUtil.httpRequest<JsCanDoRes>("bda01/getstaffitemlist", HttpType.Post, req);
        }

        /// <summary>
        /// 手动指定优先派钟
        /// </summary>
        public void ChgSelFirst(object req)
        {
            NetUtil.httpRequest("bda01/chgselfirst", HttpType.Post, req);
        }

        /// <summary>
        /// 变更员工可加项目标记(IsCanAddSvr,绿色代表可加钟,红色代表不可加钟，例如此员工全服务，当天已服务过指定钟种，让员工不在服务指定钟种)
        /// </summary>
        /// <param name="req"></param>
        public void ChgCanAddSvr(object req)
        {
            // The flag value is carried inside req; this method neither reads nor toggles it.
            NetUtil.httpRequest("bda01/chgcanaddsvr", HttpType.Post, req);
        }

        /// <summary>
        /// 批量打卡
        /// </summary>
        /// <param name="req"></param>
        public void BatchPunchRecord(object req)
        {
            // Each batch method takes one req object, just like its single-staff counterpart. How
            // many staff are affected depends only on what the caller puts in that object.
            NetUtil.httpRequest("bda01/batchpunchrecord", HttpType.Post, req);
        }

        /// <summary>
        /// 批量回身
        /// </summary>
        /// <param name="req"></param>
        public void BatchBackWork(object req)
        {
            NetUtil.httpRequest("bda01/batchbackwork", HttpType.Post, req);
        }

        /// <summary>
        /// 批量加班
        /// </summary>
        /// <param name="req"></param>
        public void BatchWorkOvertime(object req)
        {
            NetUtil.httpRequest("bda01/batchworkovertime", HttpType.Post, req);
        }

        /// <summary>
        /// 批量暂离
        /// </summary>
        /// <param name="req"></param>
        public void BatchTempLeave(object req)
        {
            NetUtil.httpRequest("bda01/batchtempleave", HttpType.Post, req);
        }

        /// <summary>
        /// 批量离职
        /// </summary>
        /// <param name="req"></param>
        public void BatchLeaveWork(object req)
        {
            NetUtil.httpRequest("bda01/batchleavework", HttpType.Post, req);
        }

        /// <summary>
        /// 批量暂停
        /// </summary>
        /// <param name="req"></param>
        public void BatchAfkWork(object req)
        {
            // This posts to bda01/batchafkwork, the batch form of the AfkWork route, not of the
            // AfkServer route.
            NetUtil.httpRequest("bda01/batchafkwork", HttpType.Post, req);
        }

        /// <summary>
        /// 钟工购钟
        /// </summary>
        /// <param name="req"></param>
        public void PurOverWork(object req)
        {
            NetUtil.httpRequest("bda01/puroverwork", HttpType.Post, req);
        }

        /// <summary>
        /// 取消钟工购钟
        /// </summary>
        public void CancelPurOverWork(object req)
        {
            // This route is paired with bda01/puroverwork, but this method does not check that a
            // purchase exists.
            NetUtil.httpRequest("bda01/cancelpuroverwork", HttpType.Post, req);
        }

        /// <summary>
        /// 钟工获取指定房间的座位列表
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<JsPositionModel> GetJsPositionList(object req)
        {
            // Returns a bare List, like GetStaffListByMulti and GetWaitingList, rather than a
            // wrapper DTO.
            return NetUtil.httpRequest<List<JsPositionModel>>("bda01/getjspositionlist", HttpType.Post, req);
        }

        /// <summary>
        /// 钟工再次获取布局信息
        /// </summary>
        /// <returns></returns>
        public JsPositionDetailRes GetJsPositionDetail(object req)
        {
            // Reply read into JsPositionDetailRes. Every call goes through NetUtil.httpRequest
            // again, because this class keeps no copy.
            return NetUtil.httpRequest<JsPositionDetailRes>("bda01/getjspositiondetail", HttpType.Post, req);
        }

        /// <summary>
        /// 钟工获取操作员系统配置信息
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public SysConfigRes GetSysInitConfig(object req)
        {
            // The reply is read into SysConfigRes. Nothing here caches it, so every call repeats
            // the request through NetUtil.httpRequest.
            return NetUtil.httpRequest<SysConfigRes>("bda01/getsysinitconfig", HttpType.Post, req);
        }
    }
}

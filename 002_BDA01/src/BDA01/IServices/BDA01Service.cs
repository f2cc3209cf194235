using BDA01.Dto;
using BDA01.Models;
using System.Collections.Generic;

namespace BDA01.IServices
{
    /// <summary>
    /// Every member maps to one POST under bda01/ in BDA01Service. Requests are anonymous objects
    /// typed dynamic, so their field names are not checked at compile time and must match what the
    /// server reads. BllHelper sends CancelServer { orderId } and ChangeOrder { orderId, index }.
    /// The bool results carry no server answer: BDA01Service returns true whenever the request call
    /// returns. For EndServer, the string is the printlist of the response, and it is null when the
    /// response is null.
    /// </summary>
    public interface IBDA01Service
    {
        /// <summary>
        /// 获取工種類別
        /// </summary>
        /// <returns></returns>
        JSStaffTypeListRes GetWorkTypeList();

        /// <summary>
        /// 获取工作状态
        /// </summary>
        /// <returns></returns>
        JSStaffStatusListRes GetWorkStatusList();

        /// <summary>
        /// 排钟老师接口
        /// </summary>
        /// <returns></returns>
        JSOndutyListRes GetOndutyList();

        /// <summary>
        /// 获取轎工待分配列表
        /// </summary>
        /// <returns></returns>
        JSOnAssignListRes GetAssignList();

        /// <summary>
        /// 待排队列表
        /// </summary>
        /// <returns></returns>
        List<JSOnWaitingModel> GetWaitingList();
        /// <summary>
        /// 搜索轎工列表
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        List<JSStaffListWithTypeModel> GetStaffListByMulti(dynamic req);
        /// <summary>
        /// 撤消分配
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        bool CancelServer(dynamic req);
        /// <summary>
        /// 调整位置
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        bool ChangeOrder(dynamic req);
        /// <summary>
        /// 計時服務
        /// </summary>
        /// <returns></returns>
        JSItemTypeListRes GetJsServiceItemTypeList();
        /// <summary>
        /// 計時服務
        /// </summary>
        /// <returns></returns>
        JSItemListRes GetJsServiceItemList(dynamic req);
        /// <summary>
        /// 分配
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        bool AssignOrder(dynamic req);
        /// <summary>
        /// 通过工号获取轎工信息
        /// </summary>
        /// <returns></returns>
        JSStaffDetail GetStaffInfoByStaffNoOrStaffUid(dynamic req);
        /// <summary>
        /// 获取今日上钟
        /// </summary>
        /// <returns></returns>
        StaffTodayServerRes GetStaffTodayServer(dynamic req);
        /// <summary>
        /// 开单售后
        /// </summary>
        /// <returns></returns>
        void ChargeOrderBack(dynamic req);
        /// <summary>
        /// 开始服务
        /// </summary>
        /// <returns></returns>
        void StartServer(dynamic req);
        /// <summary>
        /// 先开始上钟后下开单
        /// </summary>
        /// <returns></returns>
        void StartServerWithoutOrder(dynamic req);
        /// <summary>
        /// 结束上钟
        /// </summary>
        /// <returns></returns>
        string EndServer(dynamic req);
        /// <summary>
        /// 加钟
        /// </summary>
        /// <returns></returns>
        void AddServer(dynamic req);
        /// <summary>
        /// 下班
        /// </summary>
        /// <returns></returns>
        void LeaveWork(dynamic req);
        /// <summary>
        /// 未打卡下班
        /// </summary>
        /// <returns></returns>
        void AfkWork(dynamic req);
        /// <summary>
        /// 换人
        /// </summary>
        /// <returns></returns>
        void ChangeStaff(dynamic req);
        /// <summary>
        /// 换鐘
        /// </summary>
        /// <returns></returns>
        void ChangeServer(dynamic req);
        /// <summary>
        /// 换房间
        /// </summary>
        /// <returns></returns>
        void ChangeRoom(dynamic req);
        /// <summary>
        /// 回钟
        /// </summary>
        /// <returns></returns>
        void BackWork(dynamic req);
        /// <summary>
        /// 未打卡下班
        /// </summary>
        /// <returns></returns>
        void AfkServer(dynamic req);
        /// <summary>
        /// 恢复上钟
        /// </summary>
        /// <returns></returns>
        void ResumeServer(dynamic req);
        /// <summary>
        /// 更改分配类型
        /// </summary>
        /// <returns></returns>
        void ChgAssignType(dynamic req);
        /// <summary>
        /// 预结走鐘
        /// </summary>
        /// <returns></returns>
        void PreSett(dynamic req);
        /// <summary>
        /// 加班
        /// </summary>
        /// <returns></returns>
        void WorkOverTime(dynamic req);
        /// <summary>
        /// 結束加班
        /// </summary>
        /// <returns></returns>
        void EndOverTime(dynamic req);
        /// <summary>
        /// 补卡-开始上钟（补卡）
        /// </summary>
        /// <returns></returns>
        void PunchRecord(dynamic req);
        /// <summary>
        /// 手动修改剩余时间
        /// </summary>
        /// <returns></returns>
        void ChangeLeftTime(dynamic req);
        /// <summary>
        /// 修改卡号
        /// </summary>
        /// <returns></returns>
        void ChangeCardNo(dynamic req);
        /// <summary>
        /// 更换代打
        /// </summary>
        /// <returns></returns>
        void ChangeStaffNew(dynamic req);
        /// <summary>
        /// 修改牌局
        /// </summary>
        /// <returns></returns>
        void ChangeRounds(dynamic req);
        /// <summary>
        /// 调整位置(上钟用)
        /// </summary>
        /// <returns></returns>
        void ChangePosition(dynamic req);
        /// <summary>
        /// 临时休息
        /// </summary>
        /// <returns></returns>
        void TempLeave(dynamic req);
        /// <summary>
        /// 调整分配房间
        /// </summary>
        /// <returns></returns>
        void ChangeAssignRoom(dynamic req);
        /// <summary>
        /// 获取JsVoice文本
        /// </summary>
        /// <returns></returns>
        JSVoiceInfoModel GetJsVoiceText(dynamic req);
        /// <summary>
        /// 轎工排隊信息修改
        /// </summary>
        /// <returns></returns>
        void EditJsWaiting(dynamic req);
        /// <summary>
        /// 轎工待分配列表推撥
        /// </summary>
        /// <returns></returns>
        void ChgPushMan(dynamic req);
        /// <summary>
        /// 今日上钟统计
        /// </summary>
        /// <returns></returns>
        TodaySumModel GetTodaySum(dynamic req);
        /// <summary>
        /// 改牌数为零
        /// </summary>
        /// <returns></returns>
        void ClearRounds(dynamic req);
        /// <summary>
        /// 删除打卡
        /// </summary>
        /// <returns></returns>
        void CancelPunch(dynamic req);
        /// <summary>
        /// 已打卡未上钟提醒
        /// </summary>
        /// <returns></returns>
        UnDealCallRes GetUnDealCallList(dynamic req);
        /// <summary>
        /// 上菜
        /// </summary>
        /// <returns></returns>
        void ServeDishes(dynamic req);
        /// <summary>
        /// 取消呼叫
        /// </summary>
        /// <returns></returns>
        void CancelCall(dynamic req);
        /// <summary>
        /// BDA01Service posts this to bda01/getstaffitemlist and returns the server's JsCanDoRes as
        /// it comes back.
        /// </summary>
        JsCanDoRes GetStaffItemList(dynamic req);
        /// <summary>
        /// 设置为先锋
        /// </summary>
        /// <returns></returns>
        void ChgSelFirst(dynamic req);
        /// <summary>
        /// 加钟中开启其他职务服务
        /// </summary>
        /// <returns></returns>
        void ChgCanAddSvr(dynamic req);
        /// <summary>
        /// 批量补卡
        /// </summary>
        /// <returns></returns>
        void BatchPunchRecord(dynamic req);
        /// <summary>
        /// 订房回钟
        /// </summary>
        /// <returns></returns>
        void BatchBackWork(dynamic req);
        /// <summary>
        /// 订房加班
        /// </summary>
        /// <returns></returns>
        void BatchWorkOvertime(dynamic req);
        /// <summary>
        /// 订房临时休息
        /// </summary>
        /// <returns></returns>
        void BatchTempLeave(dynamic req);
        /// <summary>
        /// 批量打卡下班
        /// </summary>
        /// <returns></returns>
        void BatchLeaveWork(dynamic req);
        /// <summary>
        /// 批量未打卡下班
        /// </summary>
        /// <returns></returns>
        void BatchAfkWork(dynamic req);
        /// <summary>
        /// 不服从派单
        /// </summary>
        /// <returns></returns>
        void PurOverWork(dynamic req);
        /// <summary>
        /// 取消不服从派单
        /// </summary>
        /// <returns></returns>
        void CancelPurOverWork(dynamic req);
        /// <summary>
        /// 职务列表
        /// </summary>
        /// <returns></returns>
        List<JsPositionModel> GetJsPositionList(dynamic req);
        /// <summary>
        /// 报班详情
        /// </summary>
        /// <returns></returns>
        JsPositionDetailRes GetJsPositionDetail(dynamic req);
        /// <summary>
        /// 轎室推送初始化配置
        /// </summary>
        /// <returns></returns>
        SysConfigRes GetSysInitConfig(dynamic req);
    }

}

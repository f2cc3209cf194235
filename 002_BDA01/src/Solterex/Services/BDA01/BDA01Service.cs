using DRAROTRA.Dto;
using BBA01;
using BBA01.Dto;
using BDA01.Dto;
using BDA01.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BDA01.IServices.BDA01Service
{
    public class BDA01Service : IBDA01Service
    {
        /// <summary>
        /// 获取钟工分类列表
        /// </summary>
        /// <returns></returns>
        public JSStaffTypeListRes GetWorkTypeList()
        {
            return null;
        }

        /// <summary>
        /// 获取钟工状态列表
        /// </summary>
        /// <returns></returns>
        public JSStaffStatusListRes GetWorkStatusList()
        {
            return null;
        }

        /// <summary>
        /// 按分类获取钟工列表
        /// </summary>
        /// <returns></returns>
        public List<JSStaffListWithTypeModel> GetStaffListByMulti(object req)
        {
            return null;
        }

        /// <summary>
        /// 获取值班单
        /// </summary>
        /// <returns></returns>
        public JSOndutyListRes GetOndutyList()
        {
            return null;
        }

        /// <summary>
        /// 获取已指派列表
        /// </summary>
        /// <returns></returns>
        public JSOnAssignListRes GetAssignList()
        {
            return null;
        }


        /// <summary>
        /// 获取等候中列表
        /// </summary>
        /// <returns></returns>
        public List<BDA01.Models.JSOnWaitingModel> GetWaitingList()
        {
            return null;
        }

        /// <summary>
        /// 钟工取消服务
        /// </summary>
        /// <returns></returns>
        public bool CancelServer(object req)
        {
            return true;
        }

        /// <summary>
        /// 钟工调单
        /// </summary>
        /// <returns></returns>
        public bool ChangeOrder(object req)
        {
            return true;
        }

        /// <summary>
        /// 获取技师服务项目分类
        /// </summary>
        /// <returns></returns>
        public JSItemTypeListRes GetJsServiceItemTypeList()
        {
            return null;
        }

        /// <summary>
        /// 获取技师服务项目列表
        /// </summary>
        /// <returns></returns>
        public JSItemListRes GetJsServiceItemList(object req)
        {
            return null;
        }

        /// <summary>
        /// 管理自助指派订单
        /// </summary>
        /// <returns></returns>
        public bool AssignOrder(object req)
        {
            return true;
        }

        /// <summary>
        /// 获取钟工详情
        /// </summary>
        /// <returns></returns>
        public JSStaffDetail GetStaffInfoByStaffNoOrStaffUid(object req)
        {
            return null;
        }

        /// <summary>
        /// 获取钟工当日已服务快钟订单数与订单详情列表
        /// </summary>
        /// <returns></returns>
        public StaffTodayServerRes GetStaffTodayServer(object req)
        {
            return null;
        }

        /// <summary>
        /// 退钟
        /// </summary>
        /// <param name="req"></param>
        public void ChargeOrderBack(object req)
        {
        }

        /// <summary>
        /// 开始服务
        /// </summary>
        /// <param name="req"></param>
        public void StartServer(object req)
        {
        }

        /// <summary>
        /// 开始服务（不需要订单）
        /// </summary>
        /// <param name="req"></param>
        public void StartServerWithoutOrder(object req)
        {
        }

        /// <summary>
        /// 结束服务
        /// </summary>
        /// <returns></returns>
        public string EndServer(object req)
        {
            return null;
        }

        /// <summary>
        /// 添加服务
        /// </summary>
        /// <param name="req"></param>
        public void AddServer(object req)
        {
        }

        /// <summary>
        /// 离职
        /// </summary>
        /// <param name="req"></param>
        public void LeaveWork(object req)
        {
        }

        /// <summary>
        /// 暂离
        /// </summary>
        /// <param name="req"></param>
        public void AfkWork(object req)
        {
        }

        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="req"></param>
        public void AfkServer(object req)
        {
        }

        /// <summary>
        /// 继续
        /// </summary>
        /// <param name="req"></param>
        public void ResumeServer(object req)
        {
        }

        /// <summary>
        /// 变更员工编号
        /// </summary>
        /// <param name="req"></param>
        public void ChangeStaff(object req)
        {
        }

        /// <summary>
        /// 变更技师（开工后）
        /// </summary>
        /// <param name="req"></param>
        public void ChangeServer(object req)
        {
        }

        /// <summary>
        /// 更换房间
        /// </summary>
        /// <param name="req"></param>
        public void ChangeRoom(object req)
        {
        }

        /// <summary>
        /// 更换钟种类型
        /// </summary>
        /// <param name="req"></param>
        public void ChgAssignType(object req)
        {
        }

        /// <summary>
        /// 回身
        /// </summary>
        /// <param name="req"></param>
        public void BackWork(object req)
        {
        }

        /// <summary>
        /// 预结
        /// </summary>
        /// <param name="req"></param>
        public void PreSett(object req)
        {
        }

        /// <summary>
        /// 钟工工作加班
        /// </summary>
        /// <param name="req"></param>
        public void WorkOverTime(object req)
        {
        }

        /// <summary>
        /// 结束加班
        /// </summary>
        /// <param name="req"></param>
        public void EndOverTime(object req)
        {
        }

        /// <summary>
        /// 打卡
        /// </summary>
        /// <param name="req"></param>
        public void PunchRecord(object req)
        {
        }

        /// <summary>
        /// 更改剩余服务时间
        /// </summary>
        /// <param name="req"></param>
        public void ChangeLeftTime(object req)
        {
        }

        /// <summary>
        /// 变更卡号
        /// </summary>
        /// <param name="req"></param>
        public void ChangeCardNo(object req)
        {
        }

        /// <summary>
        /// 变更小姐（员工编码）
        /// </summary>
        /// <param name="req"></param>
        public void ChangeStaffNew(object req)
        {
        }

        /// <summary>
        /// 手动增加钟数（轮数）
        /// </summary>
        /// <param name="req"></param>
        public void ChangeRounds(object req)
        {
        }

        /// <summary>
        /// 变更钟工位置
        /// </summary>
        /// <param name="req"></param>
        public void ChangePosition(object req)
        {
        }

        /// <summary>
        /// 暂离
        /// </summary>
        /// <param name="req"></param>
        public void TempLeave(object req)
        {
        }

        /// <summary>
        /// 更改指派房间号
        /// </summary>
        /// <param name="req"></param>
        public void ChangeAssignRoom(object req)
        {
        }

        /// <summary>
        /// 获得语音播报文本
        /// </summary>
        /// <param name="req"></param>
        public JSVoiceInfoModel GetJsVoiceText(object req)
        {
            return null;
        }

        /// <summary>
        /// 编辑钟工候客信息项目
        /// </summary>
        /// <param name="req"></param>
        public void EditJsWaiting(object req)
        {
        }

        /// <summary>
        /// 更改新派钟方式
        /// </summary>
        /// <param name="req"></param>
        public void ChgPushMan(object req)
        {
        }

        /// <summary>
        /// 获取钟工当日数据汇总
        /// </summary>
        /// <returns></returns>
        public TodaySumModel GetTodaySum(object req)
        {
            return null;
        }

        /// <summary>
        /// 清除钟工轮数
        /// </summary>
        /// <param name="req"></param>
        public void ClearRounds(object req)
        {
        }

        /// <summary>
        /// 取消打卡
        /// </summary>
        /// <param name="req"></param>
        public void CancelPunch(object req)
        {
        }

        /// <summary>
        /// 服务员手动接待列表
        /// </summary>
        /// <param name="req"></param>
        public BDA01.Dto.UnDealCallRes GetUnDealCallList(object req)
        {
            return null;
        }

        /// <summary>
        /// 钟工上菜
        /// </summary>
        /// <param name="req"></param>
        public void ServeDishes(object req)
        {
        }

        /// <summary>
        /// 取消呼叫
        /// </summary>
        /// <param name="req"></param>
        public void CancelCall(object req)
        {
        }

        /// <summary>
        /// 获取技师可做项目列表
        /// </summary>
        /// <returns></returns>
        public JsCanDoRes GetStaffItemList(object req)
        {
            return null;
        }

        /// <summary>
        /// 手动指定优先派钟
        /// </summary>
        public void ChgSelFirst(object req)
        {
        }

        /// <summary>
        /// 变更员工可加项目标记(IsCanAddSvr,绿色代表可加钟,红色代表不可加钟，例如此员工全服务，当天已服务过指定钟种，让员工不在服务指定钟种)
        /// </summary>
        /// <param name="req"></param>
        public void ChgCanAddSvr(object req)
        {
        }

        /// <summary>
        /// 批量打卡
        /// </summary>
        /// <param name="req"></param>
        public void BatchPunchRecord(object req)
        {
        }

        /// <summary>
        /// 批量回身
        /// </summary>
        /// <param name="req"></param>
        public void BatchBackWork(object req)
        {
        }

        /// <summary>
        /// 批量加班
        /// </summary>
        /// <param name="req"></param>
        public void BatchWorkOvertime(object req)
        {
        }

        /// <summary>
        /// 批量暂离
        /// </summary>
        /// <param name="req"></param>
        public void BatchTempLeave(object req)
        {
        }

        /// <summary>
        /// 批量离职
        /// </summary>
        /// <param name="req"></param>
        public void BatchLeaveWork(object req)
        {
        }

        /// <summary>
        /// 批量暂停
        /// </summary>
        /// <param name="req"></param>
        public void BatchAfkWork(object req)
        {
        }

        /// <summary>
        /// 钟工购钟
        /// </summary>
        /// <param name="req"></param>
        public void PurOverWork(object req)
        {
        }

        /// <summary>
        /// 取消钟工购钟
        /// </summary>
        public void CancelPurOverWork(object req)
        {
        }

        /// <summary>
        /// 钟工获取指定房间的座位列表
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<JsPositionModel> GetJsPositionList(object req)
        {
            return null;
        }

        /// <summary>
        /// 钟工再次获取布局信息
        /// </summary>
        /// <returns></returns>
        public JsPositionDetailRes GetJsPositionDetail(object req)
        {
            return null;
        }

        /// <summary>
        /// 钟工获取操作员系统配置信息
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public SysConfigRes GetSysInitConfig(object req)
        {
            return null;
        }
    }
}

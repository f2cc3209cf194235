/*
 * Gives a staff member on the board display properties derived from the model's fields, which JSON
 * serialisation ignores. It also wraps each staff operation as a service call that sends this
 * staff member's id and staffNo, plus orderId where the operation needs it. Only ChangeRoom and
 * SetOverStatus also update local fields after the call. FinishedService also prints the returned
 * slip.
 */
using System.Collections.Generic;
using BDA01.IServices;
using Newtonsoft.Json;

namespace BDA01.Models
{
    /// <summary>
    /// 看板上的钟工: 显示用的名称 (同一字段的另一写法) 与钟工的操作 (IBDA01Service)
    /// </summary>
    public partial class JSStaffInfoModel
    {
        /// <summary>
        /// Set only through ChangeBGColor, and read only by GetBackColor.
        /// </summary>
        private bool selected;

        [JsonIgnore] public string StaffNo => staffNo;
        [JsonIgnore] public string GroupName => groupName;
        [JsonIgnore] public string ServiceTypeName => typename;
        [JsonIgnore] public string RoomNo => roomNo;
        /// <summary>
        /// Remaining time is shown only when it is positive. Zero or less shows blank.
        /// </summary>
        [JsonIgnore] public string LeftTime => surplus > 0 ? surplus.ToString() : string.Empty;
        [JsonIgnore] public string Rounds => rounds.ToString();
        /// <summary>
        /// The punch icon appears only when punchStatus is 1. Any other value shows no icon.
        /// </summary>
        [JsonIgnore] public string Icon => punchStatus == 1 ? "AlarmCheck" : string.Empty;
        [JsonIgnore] public string IconColor { get; set; } = "Green";
        [JsonIgnore] public string StaffLockIcon => lockStatus == 1 ? "Lock" : string.Empty;

        /// <summary>
        /// 钟工 (工种: TypeID = workType, TypeName = workTypes)
        /// </summary>
        [JsonIgnore] public JSStaffInfoModel JSStaff => this;
        [JsonIgnore] public string TypeID => workType;
        [JsonIgnore] public string TypeName => workTypes;

        /// <summary>
        /// 钟工信息 (StaffId = id) 与正在进行的操作的提示
        /// </summary>
        [JsonIgnore] public JSStaffInfoModel staffInfo => this;
        /// <summary>
        /// StaffId is id, the value sent as staffId in every service request below.
        /// </summary>
        [JsonIgnore] public string StaffId => id;
        [JsonIgnore] public string Msg { get; set; }

        public string GetStaffSex()
        {
            return sexVal;
        }

        public string GetStaffStatus()
        {
            return workStatusVal;
        }

        /// <summary>
        /// 选中 / 上钟中 / 空闲
        /// </summary>
        public string GetBackColor()
        {
            // Selection wins over work status: a selected staff member is light blue even while
            // working. Otherwise iswork 1 is pink, and any other value is white.
            return selected ? Methods.ColorTypeName.SelectColor : iswork == 1 ? "#FFFFCDD2" : Methods.ColorTypeName.WriteColor2;
        }

        /// <summary>
        /// The alert icon is shown only for overStatus 1.
        /// </summary>
        public string GetOverTimeIcon()
        {
            return overStatus == 1 ? "ClockAlert" : string.Empty;
        }

        public void ChangeBGColor(bool isSelected)
        {
            selected = isSelected;
        }

        /// <summary>
        /// 安排服务
        /// </summary>
        public void StartServer(string itemId, string cardNo, string roomNo, IBDA01Service service)
        {
            // The room number sent is the parameter, not the roomNo field.
            service.StartServer(new { staffId = id, staffNo, itemId, cardNo, roomNo });
        }

        /// <summary>
        /// 加钟
        /// </summary>
        public void AddServer(string itemId, string roomId, string cardId, string pushId, int num, IBDA01Service service)
        {
            // Sends this model's current orderId together with the given item, room, card, pusher
            // and count.
            service.AddServer(new { staffId = id, staffNo, orderId, itemId, roomId, cardId, pushId, num });
        }

        /// <summary>
        /// 下钟, 打印下钟单 (printlist 每行一项)
        /// </summary>
        public string FinishedService(IBDA01Service service)
        {
            // Printing happens only when the service returns non-empty text. That text is split on
            // '\n', so each line becomes one slip line. The raw text is returned either way.
            string printList = service.EndServer(new { staffId = id, staffNo, orderId });
            if (!string.IsNullOrEmpty(printList))
            {
                BN_Utils.Services.BN_PrintService.Print("下钟单", printList.Split('\n'));
            }
            return printList;
        }

        public void AfkWork(IBDA01Service service)
        {
            service.AfkWork(new { staffId = id, staffNo });
        }

        public void LeaveWork(IBDA01Service service)
        {
            service.LeaveWork(new { staffId = id, staffNo });
        }

        /// <summary>
        /// 回钟 (排回队列)
        /// </summary>
        public void BackWork(string roundType, IBDA01Service service)
        {
            // This overload leaves rounds out of the request, while the next one sends it.
            service.BackWork(new { staffId = id, staffNo, roundType });
        }

        public void BackWork(int rounds, string roundType, IBDA01Service service)
        {
            service.BackWork(new { staffId = id, staffNo, rounds, roundType });
        }

        public void WorkOverTime(IBDA01Service service)
        {
            service.WorkOverTime(new { staffId = id, staffNo });
        }

        public void EndOverTime(IBDA01Service service)
        {
            service.EndOverTime(new { staffId = id, staffNo });
        }

        public void PunchRecord(IBDA01Service service)
        {
            service.PunchRecord(new { staffId = id, staffNo });
        }

        public void StaffTempLeave(IBDA01Service service)
        {
            service.TempLeave(new { staffId = id, staffNo });
        }

        public void StaffPreSett(IBDA01Service service)
        {
            // Pre-settlement is made on the current orderId.
            service.PreSett(new { staffId = id, staffNo, orderId });
        }

        /// <summary>
        /// 退钟
        /// </summary>
        public void StaffChargeBack(List<string> orderIds, IBDA01Service service)
        {
            // Sends the whole id list in one request.
            service.ChargeOrderBack(new { staffId = id, staffNo, orderIds });
        }

        /// <summary>
        /// 改剩余时间: type 调整方式, times 分钟
        /// </summary>
        public void ChangeLeftTime(int type, int times, IBDA01Service service)
        {
            // The field cardno is sent under the name cardId.
            service.ChangeLeftTime(new { staffId = id, orderId, cardId = cardno, type, times });
        }

        public void ChangeRoom(string newRoomNo, IBDA01Service service)
        {
            // The service gets the old roomNo before the field is changed. If the call throws,
            // roomNo keeps its old value.
            service.ChangeRoom(new { staffId = id, orderId, roomNo, newRoomNo });
            roomNo = newRoomNo;
        }

        /// <summary>
        /// 改安排方式 (点钟 / 轮钟 …)
        /// </summary>
        public void ChangeAssignType(string newTypeId, IBDA01Service service)
        {
            service.ChgAssignType(new { staffId = id, orderId, typeId = newTypeId });
        }

        /// <summary>
        /// 换项目
        /// </summary>
        public void ChangeServer(string orderId, string itemId, IBDA01Service service)
        {
            // The orderId parameter hides the field, so the request uses the order passed in, not
            // this model's current order.
            service.ChangeServer(new { staffId = id, orderId, itemId });
        }

        /// <summary>
        /// 改钟号 (推钟人)
        /// </summary>
        public void ChgPushNo(string orderId, string pushId, IBDA01Service service)
        {
            // The pusher id is sent under the name pushNo.
            service.ChgPushMan(new { staffId = id, orderId, pushNo = pushId });
        }

        public void CancelPunch(string staffId, IBDA01Service service)
        {
            // Uses the staffId parameter, not this model's id, so the call can target another
            // staff member.
            service.CancelPunch(new { staffId });
        }

        /// <summary>
        /// 爽约 (不服从派单) 标记: status 1 标记, 0 取消
        /// </summary>
        public void SetOverStatus(string staffId, int status, IBDA01Service service)
        {
            // A status of 1 marks and any other value cancels. The status is stored locally only
            // after the service call returns without throwing.
            if (status == 1)
                service.PurOverWork(new { staffId });
            else
                service.CancelPurOverWork(new { staffId });
            purOverStatus = status;
        }
    }
}

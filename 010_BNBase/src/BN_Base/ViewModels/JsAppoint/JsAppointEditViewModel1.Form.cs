/*
 * Drives the booking edit window. Load fills the type, date and staff lists. The view's text
 * fields write into the model through set-only or forwarding properties. GetJsAppointById loads an
 * existing booking into this state and returns the form values. SubmitReserve and UpdateReserve
 * set the edit flag and then run the submit command, and they judge success by whether that
 * command closed the window. ChangeRoomState locks or unlocks one room against the current
 * OrderId.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using BN_Base.Comm;
using BN_Base.Model.JsAppoint;
using Newtonsoft.Json.Linq;

namespace BN_Base.ViewModels.JsAppoint
{
    /// <summary>
    /// 预约编辑页: 打开时的加载, 视图表单 (JsAppointEditView1) 的字段与提交, 房间锁定
    /// </summary>
    public partial class JsAppointEditViewModel1
    {
        /// <summary>
        /// 最早预约时间: 当前时间后多少分钟 (appSettings "type1StartTime", 默认 0)
        /// </summary>
        public static int Type1StartTime => int.TryParse(ConfigurationManager.AppSettings["type1StartTime"], out int minutes) ? minutes : 0;

        /// <summary>
        /// 选时段时锁定
        /// </summary>
        public bool IsLock { get; set; }

        /// <summary>
        /// 打开时加载预约类型、一周日期、当日班次
        /// </summary>
        public void Load()
        {
            // Types are loaded before dates and staff, and InitAppointTime gets null here.
            InitAppointType();
            InitAppointTime(null);
            InitSourceAppointStaff();
        }

        /// <summary>
        /// 当日预约单的时段: day (yyyyMMdd), startHour, endHour
        /// </summary>
        private static IEnumerable<dynamic> CalendarRows(List<JsAppointModel> orders)
        {
            // An orderTime that does not parse counts as today at midnight, giving startHour 0 and
            // endHour 1. A booking at 14:30 gives startHour 14 and endHour 15, so each booking
            // fills a one-hour slot from its starting hour.
            return orders.Select(o => DateTime.TryParse(o.orderTime, out DateTime time) ? time : DateTime.Today)
                .Select(time => (dynamic)new { day = time.ToString("yyyyMMdd"), startHour = time.Hour, endHour = time.Hour + 1 })
                .ToList();
        }

        #region 视图表单
        public string PersonName { get => Name; set => Name = value; }

        public string MobilePhone { get => Phone; set => Phone = value; }

        /// <summary>
        /// These quantity fields are set-only: the view writes text in, and ToInt turns it into
        /// counts.
        /// </summary>
        public string JsQuantity { set => AppointNum = ToInt(value); }

        public string WomanQuantity { set => WomanCount = ToInt(value); }

        public string ManQuantity { set => ManCount = ToInt(value); }

        public string OtherQuantity { set => OtherCount = ToInt(value); }

        /// <summary>
        /// Blank or non-numeric text becomes 0, so an empty box counts as none.
        /// </summary>
        private static int ToInt(string text) => int.TryParse(text, out int n) ? n : 0;

        /// <summary>
        /// 校验表单: 成功时返回 "成功", 否则返回提示
        /// </summary>
        public string VerifyReserve()
        {
            // The checks run in order, and only the first failure is returned.
            if (string.IsNullOrWhiteSpace(Name))
                return "联系人不能为空";
            if (string.IsNullOrWhiteSpace(Phone))
                return "联系人电话不能为空";
            // This passes if either the total AppointNum or the per-sex sum is positive. For
            // example, AppointNum 0 with WomanCount 1 passes.
            if (AppointNum <= 0 && WomanCount + ManCount + OtherCount <= 0)
                return "预约人数不能为0";
            return "成功";
        }

        /// <summary>
        /// 新增预约 (AddNewReserveOrder)
        /// </summary>
        public string SubmitReserve(string title)
        {
            // Clearing the edit flag makes Send create a new booking instead of updating one.
            IsEditFlg = false;
            return Send();
        }

        /// <summary>
        /// 修改预约 (EditReserveOrder)
        /// </summary>
        public string UpdateReserve(string orderId)
        {
            IsEditFlg = true;
            // OrderId must be set before Send so the update targets this booking.
            OrderId = orderId;
            return Send();
        }

        /// <summary>
        /// 经提交命令校验并发送; 保存成功时窗口已关闭
        /// </summary>
        private string Send()
        {
            // The submit command does its own checks and sends the request. No result comes back
            // here.
            OnClickSubmitAppoint(null);
            // A successful save closes the view, so a view that is still visible means the save
            // failed or was refused.
            return view.IsVisible ? "未保存" : "成功";
        }

        /// <summary>
        /// 取预约单 (GetAppointOrderDetail) 填入本页, 返回表单字段
        /// </summary>
        public JObject GetJsAppointById(string orderId)
        {
            try
            {
                // A null reply becomes an empty detail, so the fields below get default values
                // instead of throwing.
                var detail = bnbaseService.GetAppointOrderDetail(new { orderId }) ?? new Dto.AppointOrderDetailRes();
                // State changes only after the request returns. If the request throws, the page
                // keeps its earlier values.
                IsEditFlg = true;
                OrderId = orderId;
                InfoId = orderId;
                Remark = detail.remark;
                // sex 1 is man and sex 2 is woman; any other value clears both.
                IsMan = detail.sex == 1;
                IsWoman = detail.sex == 2;
                IsSendMsg = detail.isSend == 1;
                // If no loaded type matches typeId, the current selection is kept.
                SelectedAppointType = SourceAppointType.FirstOrDefault(t => t.Code == detail.typeId.ToString()) ?? SelectedAppointType;
                // An unparsable orderTime leaves SelectDate and AppointTime unchanged.
                if (DateTime.TryParse(detail.orderTime, out DateTime time))
                {
                    SelectDate = time.ToString("yyyy-MM-dd");
                    AppointTime = time.ToString("yyyy-MM-dd HH:mm:ss");
                }
                // The room rows are rebuilt from the reply, and each button label follows the lock
                // state: "解锁" when the room is locked, "锁定" when it is not.
                SourceAppointRoom = new ObservableCollection<AppointRoomViewModel>((detail.rooms ?? new List<JsRoomModel>())
                    .Select(r => new AppointRoomViewModel(this) { RoomNo = r.roomNo, IsLock = r.isLock, BtnText = r.isLock ? "解锁" : "锁定" }));
                // JsQuantity is the sum of the three counts; for example, man 2, women 1 and other
                // 0 give "3".
                return new JObject
                {
                    ["PersonName"] = detail.custName,
                    ["MobilePhone"] = detail.phone,
                    ["JsQuantity"] = (detail.man + detail.women + detail.other).ToString(),
                    ["ManQuantity"] = detail.man.ToString(),
                    ["WomanQuantity"] = detail.women.ToString(),
                    ["OtherQuantity"] = detail.other.ToString()
                };
            }
            catch (BnException ex)
            {
                ShowErrMsg(ex.Message);
                return new JObject();
            }
        }
        #endregion

        /// <summary>
        /// 房间行按钮: 锁定 / 解锁该房间 (LockRoom / UnLockRoom)
        /// </summary>
        public void ChangeRoomState(AppointRoomViewModel room)
        {
            try
            {
                // The request is the opposite of the room's current state: a locked room is
                // unlocked, and an unlocked room is locked.
                if (room.IsLock)
                    bnbaseService.UnLockRoom(new { roomNo = room.RoomNo, orderId = OrderId });
                else
                    bnbaseService.LockRoom(new { roomNo = room.RoomNo, orderId = OrderId });
                // Local state flips only after the request returns. A BnException leaves the room
                // and its label as they were.
                room.IsLock = !room.IsLock;
                room.BtnText = room.IsLock ? "解锁" : "锁定";
            }
            catch (BnException ex)
            {
                ShowErrMsg(ex.Message);
            }
        }
    }
}

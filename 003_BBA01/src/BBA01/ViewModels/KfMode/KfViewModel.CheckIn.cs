/*
 * Runs the check-in form: it copies room rows, switches between day and hour rental, recomputes
 * each row's arrival and departure times followed by the totals and deposit, and validates the
 * form before it is submitted. AddRoom and ChangeTypeRoomList both end by calling GetMaxTime, so
 * any change to the rows or to the rental mode refreshes times and amounts. ChangeComeType sets
 * visibility strings for the customer-detail panels, and VerificationAll reads those same strings
 * to decide which selection is required.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BBA01.Models;

// 开房入住与住客登记的界面随属性的改变而更新 (只织这三个类)
[assembly: PropertyChanged.FilterType(@"^BBA01\.ViewModels\.KfMode\.Kf(Room|AddPerson)?ViewModel$")]

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 开房入住: 客人类型、租期、房间行与提交前的核对
    /// </summary>
    public partial class KfViewModel
    {
        /// <summary>
        /// 入住结果
        /// </summary>
        public KfCheckInRes RoomInfo { get; set; }

        /// <summary>
        /// 关闭前重复提交的次数
        /// </summary>
        public int clickTime { get; set; }

        /// <summary>
        /// 房间数量
        /// </summary>
        public int HandlerTotalNum => SourceOpenRoom?.Count ?? 0;

        /// <summary>
        /// 房间总价
        /// </summary>
        public double HandlerTotalAmout => TotalRoomAmount;

        /// <summary>
        /// 添加一间: 同首行的房型、租期与天数, 房号取该房型的空房
        /// </summary>
        public void AddRoom()
        {
            // The first row serves as the template. When there are no rows, or the collection is
            // null, nothing is added.
            KfRoomViewModel first = SourceOpenRoom?.FirstOrDefault();
            if (first == null)
            {
                return;
            }
            // StayDays comes from the form, not from the first row. Exclude collects the room ids
            // already chosen in existing rows and skips rows that have no room chosen yet.
            var room = new KfRoomViewModel(this, null)
            {
                BuildingName = first.BuildingName,
                SourceRoomType = first.SourceRoomType,
                SourceHourOrDay = first.SourceHourOrDay,
                SelectedHourOrDay = first.SelectedHourOrDay,
                GuaranteeCode = first.GuaranteeCode,
                StayDays = StayDays,
                IsEnable = true,
                Exclude = SourceOpenRoom.Where(r => r.SelectedRoomNum != null).Select(r => r.SelectedRoomNum.RoomId).ToList()
            };
            room.SelectedRoomType = first.SelectedRoomType;
            SourceOpenRoom.Add(room);
            // Recomputes times and totals so that they include the new row.
            GetMaxTime();
        }

        /// <summary>
        /// 客人类型 (GetKfCustSrcList)
        /// </summary>
        public void KfGetComeType()
        {
            // A null result from the service becomes an empty list, so SourceComeType is always
            // replaced with a collection and never set to null.
            SourceComeType = new ObservableCollection<KfComeTypeViewModel>((bba01Service.GetKfCustSrcList() ?? new List<KfComeTypeModel>()).Select(m => new KfComeTypeViewModel(m)));
        }

        /// <summary>
        /// 按天 / 按小时: 各房间的租期随之改变
        /// </summary>
        public void ChangeTypeRoomList(bool isDay)
        {
            // The day and hour flags are always opposite. IsShowDay also acts as the mode switch
            // that GetMaxTime and VerificationAll read.
            IsCheckedDay = isDay;
            IsCheckedHour = !isDay;
            IsShowDay = isDay ? "Visible" : "Collapsed";
            IsShowHour = isDay ? "Collapsed" : "Visible";
            foreach (KfRoomViewModel room in SourceOpenRoom ?? new ObservableCollection<KfRoomViewModel>())
            {
                // Each row picks the option with code "1" in day mode or "2" in hour mode. A row
                // with no such option, or with no options at all, keeps its current choice.
                room.SelectedHourOrDay = room.SourceHourOrDay?.FirstOrDefault(d => d.Code == (isDay ? "1" : "2")) ?? room.SelectedHourOrDay;
            }
            GetMaxTime();
        }

        /// <summary>
        /// 客人类型: 1 散客, 2 会员, 3 信用住客, 4 协议客户; 之后可提交入住
        /// </summary>
        public void ChangeComeType(int type)
        {
            // Only the chosen type's panel pair becomes Visible. For example, type 3 shows the
            // credit panels and hides the member and agency panels. Type 1, or any other value,
            // hides all three.
            IsMemberType = IsMemberDetail = type == 2 ? "Visible" : "Hidden";
            IsCreditType = IsCreditDetail = type == 3 ? "Visible" : "Hidden";
            IsAgencyType = IsAgencyDetail = type == 4 ? "Visible" : "Hidden";
            // Any type value, including one not listed above, enables the form and saving.
            IsEnableUse = true;
            IsSaveOk = true;
        }

        /// <summary>
        /// 各房间的入住、离店时间 (入住时间加天数, 按小时时加所选的小时), 再算房费与订金
        /// </summary>
        public void GetMaxTime()
        {
            DateTime come;
            // An empty or unparsable SelectedDate falls back to the current time.
            if (!DateTime.TryParse(SelectedDate, out come))
            {
                come = DateTime.Now;
            }
            foreach (KfRoomViewModel room in SourceOpenRoom ?? new ObservableCollection<KfRoomViewModel>())
            {
                room.ComeInTime = come.ToString("yyyy-MM-dd HH:mm");
                // The length is at least one unit. For example, StayDays 3 with arrival at 14:00
                // departs at 14:00 three days later. StayHours 0 in hour mode still gives one
                // hour.
                room.ComeOutTime = (IsShowDay == "Visible" ? come.AddDays(Math.Max(room.StayDays, 1)) : come.AddHours(Math.Max(room.StayHours, 1))).ToString("yyyy-MM-dd HH:mm");
            }
            // Totals are computed after the times are set. The deposit collection is created if it
            // is missing, before its amount is updated.
            UpdateRoomNumAndAmount();
            SourceKfDeposit = SourceKfDeposit ?? new ObservableCollection<KfRoomDepositViewModel>();
            UpdateDepositAmount();
        }

        /// <summary>
        /// 提示
        /// </summary>
        public void MessageAlert(string msg, string title = "提示")
        {
            // The async dialog is started but not awaited, so the caller continues immediately.
            BN_Utils.Utils.MessageUtil.ShowErrorAsync(msg, title);
        }

        /// <summary>
        /// 无房间可入住时提示, 返回 true
        /// </summary>
        public bool IsManyLine()
        {
            // True means stop: there are no rows, and the prompt has already been shown.
            if (SourceOpenRoom == null || SourceOpenRoom.Count == 0)
            {
                MessageAlert("请添加房间");
                return true;
            }
            return false;
        }

        /// <summary>
        /// 提交前的核对: 每间须选房号、租期与证件类型, 房号不重复; 担保类型与所选客人须有; 返回错误, 无误为空
        /// </summary>
        public string VerificationAll()
        {
            // Checks run in a fixed order and the first failing message is returned, so the user
            // sees one problem at a time.
            if (SelectComeType == null)
                return "请选择客人类型";
            if (SelectGuarantee == null)
                return "请选择担保类型";
            // The visibility strings set by ChangeComeType decide whether a member, credit guest
            // or agreement customer must be selected.
            if (IsMemberDetail == "Visible" && SelectMember == null)
                return "请选择会员";
            if (IsCreditDetail == "Visible" && SelectCredit == null)
                return "请选择信用住客";
            if (IsAgencyDetail == "Visible" && SelectAgency == null)
                return "请选择协议客户";
            if (IsShowDay == "Visible" && StayDays < 1)
                return "入住天数须大于0";
            // Per-room messages use the room name once one is chosen. A row without a room id
            // stops the checks at that row.
            foreach (KfRoomViewModel room in SourceOpenRoom)
            {
                if (room.SelectedRoomNum == null || string.IsNullOrEmpty(room.SelectedRoomNum.RoomId))
                    return "请选择房间";
                if (room.SelectedHourOrDay == null)
                    return "房间" + room.SelectedRoomNum.RoomName + "请选择租期";
                if (room.SelectedIdType == null)
                    return "房间" + room.SelectedRoomNum.RoomName + "请选择证件类型";
            }
            // Grouping by room id finds any room chosen in two rows, and the message names that
            // room. The earlier loop ensures every row has a room id at this point.
            var twice = SourceOpenRoom.GroupBy(r => r.SelectedRoomNum.RoomId).FirstOrDefault(g => g.Count() > 1);
            if (twice != null)
                return "房间" + twice.First().SelectedRoomNum.RoomName + "重复";
            // Null means the form passed every check.
            return null;
        }
    }
}

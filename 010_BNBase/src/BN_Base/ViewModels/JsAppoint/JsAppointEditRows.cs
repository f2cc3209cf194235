/*
 * Maps the booking edit page's row view models onto a common Code/Name/IsSelected shape. Each
 * property forwards to a field held in another part of the same class. DateProcess builds the
 * seven date rows starting today. JsAppointStaffModel and AppointRecordModel are plain holders for
 * staff and head-count data.
 */
using System;
using System.Collections.Generic;

namespace BN_Base.ViewModels.JsAppoint
{
    /// <summary>
    /// 预约编辑页 (JsAppointEditViewModel1) 的日期行: Code = 日期 (yyyy-MM-dd), Name = 显示文本
    /// </summary>
    public partial class AppointDateViewModel
    {
        private string _name;

        /// <summary>
        /// Chains to the two-argument constructor with nulls so the row can be built with an object
        /// initializer, as LoadWeekData does.
        /// </summary>
        public AppointDateViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Code and Date are one value, so setting either one changes both.
        /// </summary>
        public string Code { get => Date; set => Date = value; }

        public string Name { get => _name; set => SetProperty(ref _name, value); }

        /// <summary>
        /// IsSelected is the same flag as IsChecked.
        /// </summary>
        public bool IsSelected { get => IsChecked; set => IsChecked = value; }
    }

    /// <summary>
    /// 预约类型行: Code/Name 即 TypeId/TypeName
    /// </summary>
    public partial class AppointTypeViewModel
    {
        public string Code
        {
            get => TypeId.ToString();
            // Text that is not a whole number sets TypeId to 0, so "12" gives 12 and "abc" gives
            // 0.
            set => TypeId = int.TryParse(value, out int id) ? id : 0;
        }

        public string Name { get => TypeName; set => TypeName = value; }
    }

    /// <summary>
    /// 时间段行: Code 即预约时间 (HH:mm)
    /// </summary>
    public partial class AppointTimeViewModel
    {
        public string Code { get => AppointTime; set => AppointTime = value; }
    }

    /// <summary>
    /// 班次 (当日上班技师) 行
    /// </summary>
    public partial class JsAppointStaffViewModel
    {
        private bool _isSelected;

        /// <summary>
        /// Chains to the one-argument constructor with null so staff rows can be made with property
        /// initializers alone.
        /// </summary>
        public JsAppointStaffViewModel() : this(null)
        {
        }

        /// <summary>
        /// 技师工号
        /// </summary>
        public string Code { get; set; }

        public string QCCode { get; set; }

        public int SortNo { get; set; }

        public string Name { get; set; }

        public bool IsTeacher { get; set; }

        /// <summary>
        /// 是否为本预约指定的技师
        /// </summary>
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
    }

    /// <summary>
    /// 预约编辑页的日期表: 今天起七天
    /// </summary>
    public static class DateProcess
    {
        /// <summary>
        /// Indexed by DayOfWeek, which counts from Sunday as 0, so this order must start with 周日.
        /// </summary>
        private static readonly string[] Week = { "周日", "周一", "周二", "周三", "周四", "周五", "周六" };

        public static List<AppointDateViewModel> LoadWeekData()
        {
            var days = new List<AppointDateViewModel>();
            // Builds seven rows: today plus the next six days.
            for (int i = 0; i < 7; i++)
            {
                DateTime day = DateTime.Today.AddDays(i);
                // A Wednesday gives Name "MM-dd 周三" from index 3. Only the first row, today,
                // starts selected.
                days.Add(new AppointDateViewModel
                {
                    Code = day.ToString("yyyy-MM-dd"),
                    Name = day.ToString("MM-dd ") + Week[(int)day.DayOfWeek],
                    IsSelected = i == 0
                });
            }
            return days;
        }
    }
}

namespace BN_Base.Model.JsAppoint
{
    /// <summary>
    /// 预约的员工 (工号 Number 即 StaffNo)
    /// </summary>
    public partial class JsAppointStaffModel
    {
        /// <summary>
        /// Number is an alias of StaffNo, so reading or writing either one uses the same value.
        /// </summary>
        public string Number { get => StaffNo; set => StaffNo = value; }

        public string Name { get; set; }

        public string QCCode { get; set; }

        public int SortNo { get; set; }

        public bool IsTeacher { get; set; }
    }

    /// <summary>
    /// 预约人数记录: 总数, 不限, 男, 女
    /// </summary>
    public class AppointRecordModel
    {
        public int Num { get; set; }

        public int UnlimitedNum { get; set; }

        public int JobNum { get; set; }

        public int JuniorNum { get; set; }
    }
}

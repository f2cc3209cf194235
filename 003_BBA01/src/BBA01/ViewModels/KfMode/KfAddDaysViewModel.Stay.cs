/*
 * Works out a stay extension: the current checkout time, the new end time from either a picked
 * date or a day offset, plan prices for the nights in between, and the request that extends the
 * room. GetEndDate feeds both PlanPrices and AddHouse, so SelectedDate, StayDays and
 * IsAheadChecked must be set before either runs. Service calls go through Call, which runs them on
 * a worker thread and turns an exception into its message, with null meaning success. AddHouse
 * waits for that result and packs it into a StayResult.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using BBA01.Dto;
using BBA01.Models;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 续住: 原离店时间, 延到的日期, 房价方案与每日房价 (KfGetCustPlanList / KfGetPlanPriceList), 续住 (KfStayRoom) 与调价 (KfEditPlanPrice)
    /// </summary>
    public partial class KfAddDaysViewModel
    {
        private const string DayFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// 原离店时间
        /// </summary>
        public DateTime CheckoutTime => DateTime.TryParse(model.ExpectCheckoutTime, out DateTime time) ? time : model.LeaveDate;

        /// <summary>
        /// 指定的离店日期 (未指定为 MinValue)
        /// </summary>
        public DateTime IntervalDays => DateTime.TryParse(SelectedDate, out DateTime date) ? date : DateTime.MinValue;

        /// <summary>
        /// 新的离店时间: 指定日期, 否则原离店时间提前 / 延后的天数
        /// </summary>
        public DateTime? GetEndDate()
        {
            // A picked date takes priority over StayDays; its date part is kept and the time of
            // day comes from the original checkout, so a 12:00 checkout and a picked day give that
            // day at 12:00.
            if (IntervalDays != DateTime.MinValue)
                return IntervalDays.Date + CheckoutTime.TimeOfDay;
            // Otherwise the end shifts by StayDays whole days, backwards when IsAheadChecked: a
            // 12:00 checkout with StayDays 2 becomes two days later at 12:00, or two days earlier
            // when ahead.
            return CheckoutTime.AddDays(IsAheadChecked ? -StayDays : StayDays);
        }

        /// <summary>
        /// 续住房费: 所选方案首日房价 (无则每日房价) 乘天数
        /// </summary>
        public double calculatePrice(int days)
        {
            // Takes only the first listed day's price, not a sum over the list; with no plan or no
            // prices it falls back to model.DayPrice.
            double price = SelectRoomPlan?.planModel?.DrPriceList?.FirstOrDefault()?.price ?? model.DayPrice;
            // For example, 188.5 over 3 days gives 565.5; Math.Round applies its default
            // midpoint-to-even rule at two decimals.
            return Math.Round(price * days, 2);
        }

        /// <summary>
        /// 该房型的房价方案
        /// </summary>
        private List<KfPlanViewModel> RoomPlanConf()
        {
            bba01Service = bba01Service ?? new Services.BBA01Service();
            // A null reply becomes an empty list, so callers get no plans instead of an exception.
            return (bba01Service.KfGetCustPlanList(new { roomTypeNo = model.RoomTypeNo, roomUid = model.RoomUid }) ?? new List<KfRoomPlanModel>())
                .Select(p => new KfPlanViewModel(p)).ToList();
        }

        /// <summary>
        /// 方案在续住期间的每日房价 (KfGetPlanPriceList)
        /// </summary>
        private KfPlanViewModel PlanPrices(KfPlanViewModel plan)
        {
            // Nights run from the checkout date to the day before the new end date: a checkout on
            // day D with StayDays 2 ends on D+2, so prices are asked for D and D+1.
            DateTime from = CheckoutTime.Date;
            DateTime to = ((DateTime)GetEndDate()).Date.AddDays(-1);
            // Uses bba01Service as it stands, unlike RoomPlanConf, which creates the service when
            // it is null.
            KfPlanPriceRes res = bba01Service.KfGetPlanPriceList(new { planNo = plan?.PlanNo, roomUid = model.RoomUid, beginDate = from.ToString("yyyy-MM-dd"), endDate = to.ToString("yyyy-MM-dd") });
            var planModel = new KfRoomPlanModel
            {
                PlanNo = plan?.PlanNo,
                PlanName = plan?.PlanName,
                InDate = from.ToString("yyyy-MM-dd"),
                OutDate = to.ToString("yyyy-MM-dd"),
                InDateTime = CheckoutTime,
                OutDateTime = (DateTime)GetEndDate(),
                DrPriceList = (res?.priceList ?? new List<kfPlanPriceDetail>()).Select(d => new KfRoomPlanModel.DayPrice { defId = d.defId, priceDate = DateTime.Parse(d.pricDay), price = d.price }).ToList()
            };
            return new KfPlanViewModel(planModel);
        }

        private Task<KfDRoomModel> RoomDetail(object req)
        {
            return Task.Run(() => bba01Service.KfGetRoomDetailByUid(req));
        }

        /// <summary>
        /// 续住 (KfStayRoom); 返回错误, 成功为 null
        /// </summary>
        private Task<string> StayRoom(Dictionary<string, object> par)
        {
            return Call(() => bba01Service.KfStayRoom(par));
        }

        /// <summary>
        /// 调价 (KfEditPlanPrice); 返回错误, 成功为 null
        /// </summary>
        private Task<string> EditPlanPrice(Dictionary<string, object> par)
        {
            return Call(() => bba01Service.KfEditPlanPrice(par));
        }

        private static Task<string> Call(Action call)
        {
            // Runs the call on a thread-pool thread; null signals success, and any exception comes
            // back as its Message instead of being thrown.
            return Task.Run(() =>
            {
                try
                {
                    call();
                    return null;
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            });
        }

        /// <summary>
        /// 续住 days 天, 每日 price: 返回 InfoCode 0 及新的离店时间, 否则 InfoMessage 为错误
        /// </summary>
        public StayResult AddHouse(string whseCode, double price, int days)
        {
            // Clearing IsAheadChecked and storing days makes GetEndDate move forward by days,
            // unless SelectedDate parses, in which case the picked date still decides end_time.
            IsAheadChecked = false;
            StayDays = days;
            var par = new Dictionary<string, object>
            {
                { "room_code", whseCode },
                { "room_uid", model.RoomUid },
                { "start_time", model.ArriDate.ToString(DayFormat) },
                { "plan_id", SelectRoomPlan?.PlanNo ?? "" },
                { "plan_name", SelectRoomPlan?.PlanName ?? "" },
                { "remark", Remark ?? "" },
                { "room_type", model.RoomTypeNo },
                { "end_time", ((DateTime)GetEndDate()).ToString(DayFormat) },
                { "rate_price", Math.Round(price * days, 2) },
                { "is_update_price", 1 }
            };
            // Blocks the calling thread until the worker finishes.
            string err = StayRoom(par).Result;
            // On success InfoMessage carries the end_time string that was sent, in yyyy-MM-dd
            // HH:mm:ss form.
            return err == null
                ? new StayResult { InfoCode = 0, InfoMessage = (string)par["end_time"] }
                : new StayResult { InfoCode = 1, InfoMessage = err };
        }
    }

    /// <summary>
    /// 续住结果: InfoCode 0 成功 (InfoMessage 为新的离店时间), 否则 InfoMessage 为错误
    /// </summary>
    public class StayResult
    {
        public int InfoCode { get; set; }
        public string InfoMessage { get; set; }
    }

    public static class BBUtils
    {
        public static bool HasChineseChar(string text)
        {
            // Returns true when any character lies in U+4E00..U+9FBB inclusive; null counts as
            // empty and gives false.
            return (text ?? "").Any(c => c >= 0x4e00 && c <= 0x9fbb);
        }
    }

    /// <summary>
    /// 续住的提示文字
    /// </summary>
    public static class Lang
    {
        public const string ReductionDay = "提前退房{0}天, 确定吗?";
        public const string DaysAgo = "提前退房{0}天, 确定吗?";
        public const string ToAgoCheckOut = "离店时间改为{0}, 确定吗?";
        public const string AheadCheckOut = "提前至{0}退房, 确定吗?";
        public const string ErrorServer = "服务器返回错误";
    }

    public static class ContextConfig
    {
        /// <summary>
        /// Fixed values: language is always "cn", and culture is read from
        /// CultureInfo.CurrentCulture on each access.
        /// </summary>
        public static string language => "cn";
        public static CultureInfo culture => CultureInfo.CurrentCulture;
    }
}

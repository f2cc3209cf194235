/*
 * Supports the single-room open screen with a lazily filled service cache, a static notification
 * hub, the fixed open and clean actions, and extension methods that turn service calls into view
 * models or user actions. The open and clean actions go through Run, which executes the blocking
 * service call on a thread-pool thread and reports the outcome in one message box. Button data for
 * the room screen is serialised to JSON by GetMockData and parsed back by GetRoomPlanTestData, so
 * the property names on both sides must match, including Order. ExceptionLog builds log entries
 * whose text carries the operation code and source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BBA01.IServices;
using BBA01.Models;
using RoomOccupyViewModel = BBA01.Models.OpenRoom1.RoomOccupyViewModel;
using BBA01.ViewModels;
using BBA01.ViewModels.OpenRoom1;
using BN_Utils;
using DRAROTRA.IServices;
using Newtonsoft.Json;

namespace BBA01
{
    /// <summary>
    /// 服务的单例 (容器里登记的, 否则新建)
    /// </summary>
    public class IOCer
    {
        /// <summary>
        /// Single static instance, so the two cached services below are shared by every caller for
        /// the life of the process once created.
        /// </summary>
        public static IOCer Instance { get; } = new IOCer();

        private IBBA01Service bba01;
        private IBAA01Service baa01;

        /// <summary>
        /// The two known service interfaces get a cached instance made on first request: bba01 from
        /// the framework container, baa01 constructed directly. Any other type is resolved from the
        /// container on every call, with no caching here.
        /// </summary>
        public T GetSingleton<T>() where T : class
        {
            if (typeof(T) == typeof(IBBA01Service))
                return (T)(bba01 ?? (bba01 = BN_Framework.Instance.ResolveType<IBBA01Service>()));
            if (typeof(T) == typeof(IBAA01Service))
                return (T)(baa01 ?? (baa01 = new DRAROTRA.IServices.BAA01Service.BAA01Service()));
            return BN_Framework.Instance.ResolveType<T>();
        }
    }

    /// <summary>
    /// 房态变更的通知
    /// </summary>
    public static class WatcherHelper
    {
        public static event Action<string, Dictionary<string, object>> Notified;

        public static void Notify(string key, Dictionary<string, object> info)
        {
            // With no subscriber attached the null-conditional invoke drops the notification
            // silently.
            Notified?.Invoke(key, info);
        }
    }

    public static class OpenRoom1Helper
    {
        public const string ROOM_STATE = "ROOM_STATE";

        /// <summary>
        /// 常设的操作 (开房、清洁)
        /// </summary>
        public static List<RoomPlanViewModel> GetAllViewModel()
        {
            // A new list is built on each call, so changing IsEnable on the returned items does
            // not affect later calls.
            return new List<RoomPlanViewModel>
            {
                new RoomPlanViewModel { CMD = "OpenRoom", Description = "开房", IsEnable = true },
                new RoomPlanViewModel { CMD = "CleanRoom", Description = "清洁", IsEnable = true }
            };
        }
    }

    /// <summary>
    /// 单房界面的操作按钮 (服务端未提供时的测试数据)
    /// </summary>
    public static class GetMockData
    {
        public static string GetRoomPlanUIData()
        {
            // Every button starts enabled and unselected with an empty icon face; the anonymous
            // property names must match RoomPlanButtons.Button for the JSON to parse back.
            var buttons = new[]
            {
                new { CMD = "Plan", Description = "房费方案", Iconface = "", IsEnable = true, IsSelsect = false },
                new { CMD = "Occupy", Description = "占用", Iconface = "", IsEnable = true, IsSelsect = false },
                new { CMD = "Remark", Description = "备注", Iconface = "", IsEnable = true, IsSelsect = false },
                new { CMD = "HandList", Description = "手牌", Iconface = "", IsEnable = true, IsSelsect = false },
                new { CMD = "AddTag", Description = "添加标签", Iconface = "", IsEnable = true, IsSelsect = false },
                new { CMD = "ChangeRoom", Description = "换房", Iconface = "", IsEnable = true, IsSelsect = false }
            };
            // Wrapped under Order so the text deserialises into RoomPlanButtons.ButtonList, whose
            // list property has that name.
            return JsonConvert.SerializeObject(new { Order = buttons });
        }
    }
}

namespace BBA01.Models
{
    /// <summary>
    /// 请求参数
    /// </summary>
    public class ParamModel
    {
        /// <summary>
        /// Initialised to an empty dictionary so TryGetValue in GetRoomPlanTestData works without a
        /// null check.
        /// </summary>
        public Dictionary<string, object> dicData { get; set; } = new Dictionary<string, object>();
    }

    /// <summary>
    /// 操作按钮列表
    /// </summary>
    public class RoomPlanButtons
    {
        public class Button
        {
            public string CMD { get; set; }
            public string Description { get; set; }
            public string Iconface { get; set; }
            public bool IsEnable { get; set; }
            public bool IsSelsect { get; set; }
        }

        public class ButtonList
        {
            public List<Button> Order { get; set; }
        }

        public ButtonList BnServerData { get; set; }
    }
}

namespace BBA01.IServices
{
    /// <summary>
    /// 单房界面对服务的调用写法 => 接口方法
    /// </summary>
    public static class OpenRoom1ServiceExtensions
    {
        /// <summary>
        /// 房间详情 (GetRoomDetail)
        /// </summary>
        public static RoomDetailModel GetRoomDetailModelByRoomId(this IBBA01Service service, string roomId)
        {
            // When the service returns null, a detail holding only the requested id is returned
            // instead, so the result is never null but its other fields are defaults.
            return service.GetRoomDetail(new { roomId = roomId }) ?? new RoomDetailModel { id = roomId };
        }

        /// <summary>
        /// 房间的方案 (GetRoomPlanList)
        /// </summary>
        public static List<RoomPlanViewModel> GetRoomPlanViewModel(this IBBA01Service service, RoomDetailModel room)
        {
            // Each plan becomes an enabled button whose CMD is the plan id, selected when the id
            // equals room.planId; e.g. plans p1 and p2 with planId p2 give two buttons, only p2
            // selected. A null list from the service gives an empty list.
            return (service.GetRoomPlanList(new { roomId = room.id }) ?? new List<RoomPlanModel>())
                .Select(p => new RoomPlanViewModel { model = p, CMD = p.id, Description = p.name, IsEnable = true, IsSelsect = p.id == room.planId }).ToList();
        }

        /// <summary>
        /// 占用类型 (GetRoomOccTypeList)
        /// </summary>
        public static List<RoomOccupyViewModel> GetAllRoomOccTypeListViewModel(this IBBA01Service service)
        {
            // Null from the service gives an empty list; each view model is built with a null
            // constructor argument and its model assigned afterwards.
            return (service.GetRoomOccTypeList() ?? new List<RoomOccupyModel>()).Select(o => new RoomOccupyViewModel(null) { model = o }).ToList();
        }

        public static List<RoomOccupyViewModel> GetRoomOccTypeListViewModel(this IBBA01Service service, RoomDetailModel room)
        {
            return service.GetAllRoomOccTypeListViewModel();
        }

        /// <summary>
        /// 默认开房小时数 (后台设置 defaultTime, 未设时 1)
        /// </summary>
        public static int GetStayHourConfig(this IBBA01Service service)
        {
            // Zero when the system config or its defaultTime is missing; any value of zero or
            // below falls back to 1, e.g. defaultTime -2 gives 1 and 3 gives 3.
            int hours = BN_Base.Comm.Common.sysConfig?.defaultTime ?? 0;
            return hours > 0 ? hours : 1;
        }

        /// <summary>
        /// 开房 (钟点, OpenMassRoom): 须有新手牌
        /// </summary>
        public static Task DoOpenPreCheck(this IBBA01Service service, RoomDetailModel room, OpenRoom1ViewModel vm)
        {
            // A blank or whitespace-only card number stops here with a prompt and an already
            // completed task, so no service call is made.
            if (string.IsNullOrWhiteSpace(vm.NewHandCard))
            {
                MessageBoxDlg.MessageBoxDlg.MessageBoxEx("请输入手牌号", "开房", System.Windows.MessageBoxButton.OK);
                return Task.CompletedTask;
            }
            // The hour count is read on the calling thread and captured, so the request uses the
            // value at the time of the call.
            int hours = vm.OpenHours;
            // The card number is trimmed before sending; Run reports success or failure under the
            // title given.
            return Run(() => service.OpenMassRoom(new { roomId = room.id, roomNo = room.roomNo, cardNo = vm.NewHandCard.Trim(), hours = hours }), "开房");
        }

        /// <summary>
        /// 清洁 (ChgCleanRoom)
        /// </summary>
        public static Task DoOpenCleanRoomPreCheck(this IBBA01Service service, RoomDetailModel room, OpenRoom1ViewModel vm)
        {
            // No input check precedes the clean request; Run reports its outcome under its own
            // title.
            return Run(() => service.ChgCleanRoom(new { roomId = room.id }), "清洁");
        }

        /// <summary>
        /// Always ends with exactly one message box: the name plus success or failure for a true or
        /// false result, or the exception message if the call throws, so exceptions from the
        /// service call never reach the awaiting caller.
        /// </summary>
        private static async Task Run(Func<bool> call, string name)
        {
            string msg;
            try
            {
                msg = await Task.Run(call) ? name + "成功" : name + "失败";
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, name, System.Windows.MessageBoxButton.OK);
        }

        /// <summary>
        /// 操作按钮的测试数据 (参数 Data 为按钮列表 JSON)
        /// </summary>
        public static Task<RoomPlanButtons> GetRoomPlanTestData(this IBAA01Service service, ParamModel param)
        {
            // A missing Data key leaves data null, and the text {} then parses to an empty
            // ButtonList whose Order is null.
            param.dicData.TryGetValue("Data", out object data);
            var buttons = JsonConvert.DeserializeObject<RoomPlanButtons.ButtonList>(data?.ToString() ?? "{}");
            // When the JSON text is null the deserialiser returns null, which falls back to a new
            // ButtonList; the task is already completed and no work runs asynchronously.
            return Task.FromResult(new RoomPlanButtons { BnServerData = buttons ?? new RoomPlanButtons.ButtonList() });
        }
    }
}

namespace DRAROTRA.Common
{
    /// <summary>
    /// The numeric value is what appears inside the brackets of a log entry's content.
    /// </summary>
    public enum EnumComcode
    {
        /// <summary>
        /// 单房: 预检
        /// </summary>
        M6004 = 6004
    }

    /// <summary>
    /// 操作日志的记录
    /// </summary>
    public static class ExceptionLog
    {
        public static DRAROTRA.Models.ApiLogEntity WriteLog(EnumComcode code, string content, string source)
        {
            // Always an info entry (types 1) with content such as [6004][source] content for
            // M6004; nothing is stored here, and the caller receives the entry.
            return new DRAROTRA.Models.ApiLogEntity { types = 1, Content = "[" + (int)code + "][" + source + "] " + content };
        }
    }
}

namespace DRAROTRA.Models
{
    /// <summary>
    /// 操作日志: types 0 错误, 1 信息
    /// </summary>
    public class ApiLogEntity
    {
        public int types { get; set; }
        public string Content { get; set; }
    }
}

/*
 * Gives the single-room change panel what it reads from the room-detail view model and from the
 * service layer. RestChangeRoomViewModel.MessageBox maps the button and result enums onto the WPF
 * message box. MessageCommon turns message codes or failed service results into Message objects,
 * and RoomService wraps IBBA01Service calls so exceptions come back as ServiceResult errors
 * instead of throws. RoomDetail1ViewModel supplies the room id, today as the date range, and a
 * PanelHost that clears SelectView when the panel sets DialogResult. InjectFrom copies same-named
 * members by reflection into new collection items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using BBA01.Models;
using BBA01.ViewModel.RoomDetial1;
using MessageBoxDemo;

namespace BBA01.ViewModels.RoomDetial1
{
    public partial class RestChangeRoomViewModel
    {
        /// <summary>
        /// 询问 / 提示框
        /// </summary>
        private static class MessageBox
        {
            /// <summary>
            /// level is shown as the caption; owner and windowName are not used.
            /// </summary>
            public static MessageBoxResultJP ShowDialog(BN_Base.Commons.Message message, MessageBoxButtonJP button, string level, object owner, string windowName)
            {
                MessageBoxResult result = MessageBoxDlg.MessageBoxDlg.MessageBoxEx(message?.Text, level, button == MessageBoxButtonJP.YesNo ? MessageBoxButton.YesNo : MessageBoxButton.OK);
                // Only a No answer maps to No. Any other result maps to Yes for a YesNo box and to
                // OK otherwise.
                return result == MessageBoxResult.No ? MessageBoxResultJP.No : (button == MessageBoxButtonJP.YesNo ? MessageBoxResultJP.Yes : MessageBoxResultJP.OK);
            }
        }
    }

    public partial class RoomDetail1ViewModel
    {
        /// <summary>
        /// 换房面板: 设 DialogResult 即关闭
        /// </summary>
        public class PanelHost : DependencyObject
        {
            private readonly RoomDetail1ViewModel vm;

            public PanelHost(RoomDetail1ViewModel vm)
            {
                this.vm = vm;
            }

            public bool? DialogResult
            {
                get { return null; }
                // Any assigned value, whether true, false or null, clears SelectView and so closes
                // the panel; the getter always returns null.
                set { vm.SelectView = null; }
            }
        }

        public class AreaDate
        {
            public DateTime Date { get; set; }
        }

        /// <summary>
        /// 换房: 本房间 (住单), 入住日期段 (今天), 面板
        /// </summary>
        public string RoomId => roomId;
        /// <summary>
        /// Returns the room id, the same value as RoomId.
        /// </summary>
        public string StayId => roomId;
        public DateTime EndDate => DateTime.Today;
        /// <summary>
        /// Holds a single entry dated today.
        /// </summary>
        public List<AreaDate> SelectAreaDateRoom => new List<AreaDate> { new AreaDate { Date = DateTime.Today } };
        /// <summary>
        /// A new host is created on each read, bound to this view model.
        /// </summary>
        public PanelHost RestChangeRoomView => new PanelHost(this);

        /// <summary>
        /// 换房后重取房间详情
        /// </summary>
        public void InitData(bool isFirst, string roomId, string stayId, bool refresh)
        {
            // Only roomId and isFirst are used; stayId and refresh have no effect.
            InitRoomDetailUI(roomId, isFirst);
        }
    }
}

namespace BBA01.ViewModel.RoomDetial1
{
    public partial class RoomEmptyViewModel
    {
        /// <summary>
        /// 空房的房间号 (id)
        /// </summary>
        public string RoomId { get; set; }
    }
}

namespace BBA01.ViewModels
{
    /// <summary>
    /// 房间是否可换入
    /// </summary>
    public class ChangeRoomStatus
    {
        public enum Setting
        {
            Empty,
            Occupied
        }

        public Setting Classification { get; set; }
    }

    public partial class RoomPlanViewModel
    {
        /// <summary>
        /// 换房的目标: 房间, 方案 (房型), 日期, 可用
        /// </summary>
        public ChangeRoomStatus ChangeRoomStatus { get; set; } = new ChangeRoomStatus();
        public string RoomId { get; set; } = "";
        /// <summary>
        /// This and RoomPlanId both return the plan model id, or null without a model.
        /// </summary>
        public string RoomTypeId => model?.id;
        public string RoomPlanId => model?.id;
        public DateTime Date { get; set; } = DateTime.Today;
        public bool IsValidity { get; set; } = true;
    }
}

namespace MessageBoxDemo
{
    public enum MessageBoxButtonJP
    {
        OK,
        YesNo
    }

    public enum MessageBoxResultJP
    {
        OK,
        Yes,
        No
    }

    public enum MessageErrorJP
    {
        提示,
        询问,
        错误
    }
}

namespace BN_Base.Commons
{
    /// <summary>
    /// 提示信息: 文字与级别 (0 提示, 1 询问, 2 错误)
    /// </summary>
    public class Message
    {
        public string Text { get; set; }
        public int Level { get; set; }
    }

    /// <summary>
    /// 按编码或服务结果取提示信息
    /// </summary>
    public class MessageCommon
    {
        public static MessageCommon Instance { get; } = new MessageCommon();

        private static readonly Dictionary<string, Message> Messages = new Dictionary<string, Message>
        {
            { "EX6009", new Message { Text = "该房间未清洁，不能换入", Level = 2 } },
            { "EX6017", new Message { Text = "该房间不可入住", Level = 2 } },
            { "EX6018", new Message { Text = "请先选择要换入的房间与方案", Level = 2 } },
            { "QE0340", new Message { Text = "确定换到该{0}吗？", Level = 1 } }
        };

        public Message GetMessage(string code, string[] names = null)
        {
            // An unknown code becomes its own text at level 2, so callers still get a message.
            Message message = Messages.TryGetValue(code, out Message m) ? m : new Message { Text = code, Level = 2 };
            // Returns a copy, so callers never change the shared table. The text goes through
            // string.Format: QE0340 with names {"房间"} gives "确定换到该房间吗？", while a template with {0}
            // and no names throws FormatException.
            return new Message { Text = string.Format(message.Text, names ?? new string[0]), Level = message.Level };
        }

        /// <summary>
        /// 服务结果有误时的提示 (无误为 null)
        /// </summary>
        public Message GetMessage(BBA01.Service.IServiceResult result, string[] names)
        {
            // A result without an error gives null, which callers can test before going on.
            if (!result.IsError)
                return null;
            // The name comes from names[1] only when at least two names are passed, otherwise it
            // is empty; names[0] is not used. For example, {"a", "换房"} gives 换房失败: followed by the
            // service error.
            return new Message { Text = (names != null && names.Length > 1 ? names[1] : "") + "失败: " + result.ErrorMessage, Level = 2 };
        }

        public void SuccessUpdate(string name)
        {
            // Queues the name plus the success suffix on the shared snackbar, if one is set.
            BN_Base.Comm.Common.bba01SnackBar?.Enqueue(name + "成功");
        }
    }
}

namespace BN_Base.Controls
{
    public static class CollectionInjections
    {
        /// <summary>
        /// 按同名属性 / 字段逐项填入 (来源的属性与公开字段)
        /// </summary>
        public static void InjectFrom<T>(this ICollection<T> list, IEnumerable source) where T : new()
        {
            foreach (object item in source)
            {
                var target = new T();
                // Each public property value is copied to a same-named writable property of T, and
                // also to a same-named public field. This happens only when the value is null or
                // fits the target type; mismatches are skipped silently.
                foreach (PropertyInfo p in item.GetType().GetProperties())
                {
                    object value = p.GetValue(item);
                    PropertyInfo tp = typeof(T).GetProperty(p.Name);
                    if (tp != null && tp.CanWrite && (value == null || tp.PropertyType.IsInstanceOfType(value)))
                        tp.SetValue(target, value);
                    FieldInfo tf = typeof(T).GetField(p.Name);
                    if (tf != null && (value == null || tf.FieldType.IsInstanceOfType(value)))
                        tf.SetValue(target, value);
                }
                // Public fields of the source are copied when the target field's type can hold the
                // source field's type.
                foreach (FieldInfo f in item.GetType().GetFields())
                {
                    FieldInfo tf = typeof(T).GetField(f.Name);
                    if (tf != null && tf.FieldType.IsAssignableFrom(f.FieldType))
                        tf.SetValue(target, f.GetValue(item));
                }
                // One new T is added per source item, in source order.
                list.Add(target);
            }
        }

        public static void AddItems<T>(this ICollection<T> list, IEnumerable<T> items)
        {
            foreach (T item in items)
                list.Add(item);
        }
    }
}

namespace BBA01.Service
{
    public interface IServiceResult
    {
        bool IsError { get; }
        string ErrorMessage { get; }
    }

    /// <summary>
    /// 服务结果
    /// </summary>
    public class ServiceResult<T> : IServiceResult
    {
        public bool IsError { get; set; }
        public string ErrorMessage { get; set; }
        public T ResultData { get; set; }
    }

    /// <summary>
    /// 房间 (空房)
    /// </summary>
    public class RoomItem
    {
        public string Id { get; set; }
        public string RoomId => Id;
        public string RoomNo { get; set; }
        /// <summary>
        /// Defaults to true when not set.
        /// </summary>
        public bool Cleaning { get; set; } = true;
        public RoomEmptyModel model { get; set; }
    }

    public class RoomsData
    {
        public List<RoomItem> Rooms { get; set; } = new List<RoomItem>();
        public bool CheckinImpossible { get; set; }
    }

    public class PlansData
    {
        public List<BBA01.ViewModels.RoomPlanViewModel> Plans { get; set; } = new List<BBA01.ViewModels.RoomPlanViewModel>();
    }

    /// <summary>
    /// 换房的房间服务: 空房 (GetEmptyRoomList), 方案 (GetRoomPlanList), 换房 (ChangeRoom)
    /// </summary>
    public class RoomService
    {
        /// <summary>
        /// A single shared instance, whose service object is created once along with it.
        /// </summary>
        public static RoomService Instance { get; } = new RoomService();

        private readonly BBA01.IServices.IBBA01Service service = new BBA01.Services.BBA01Service();

        private static ServiceResult<T> Call<T>(Func<T> call)
        {
            try
            {
                // IsError stays false on success.
                return new ServiceResult<T> { ResultData = call() };
            }
            catch (Exception ex)
            {
                return new ServiceResult<T> { IsError = true, ErrorMessage = ex.Message };
            }
        }

        /// <summary>
        /// 空房 (可按房号)
        /// </summary>
        public ServiceResult<RoomsData> GetEmptyRooms(string roomNo)
        {
            // A null room number is sent as an empty string, and each model's vals becomes RoomNo.
            return Call(() => new RoomsData
            {
                Rooms = (service.GetEmptyRoomList(new { roomNo = roomNo ?? "" }) ?? new List<RoomEmptyModel>())
                    .Select(r => new RoomItem { Id = r.id, RoomNo = r.vals, model = r }).ToList()
            });
        }

        /// <summary>
        /// 按房号取空房
        /// </summary>
        public Task<ServiceResult<RoomsData>> GetRoomInfo(string roomNo)
        {
            return Task.Run(() =>
            {
                var rooms = GetEmptyRooms(roomNo);
                if (!rooms.IsError)
                {
                    // Keeps only exact RoomNo matches; a query error is returned unchanged,
                    // without filtering.
                    rooms.ResultData.Rooms = rooms.ResultData.Rooms.Where(r => r.RoomNo == roomNo).ToList();
                    // No match is turned into an error result carrying the requested number.
                    if (rooms.ResultData.Rooms.Count == 0)
                        return new ServiceResult<RoomsData> { IsError = true, ErrorMessage = "没有空房 " + roomNo };
                }
                return rooms;
            });
        }

        /// <summary>
        /// 选中空房的方案
        /// </summary>
        public ServiceResult<PlansData> GetRoomPlan(string roomId, DateTime fromMonth, DateTime toMonth)
        {
            // fromMonth and toMonth are not passed on; each plan is wrapped with the room id it
            // was queried for.
            return Call(() => new PlansData
            {
                Plans = (service.GetRoomPlanList(new { roomId = roomId }) ?? new List<RoomPlanModel>())
                    .Select(p => new BBA01.ViewModels.RoomPlanViewModel { model = p, RoomId = roomId }).ToList()
            });
        }

        /// <summary>
        /// 换房: StayId 换到 RoomId (方案 RoomTypeId), CleaningMovingClass 3 时原房需清洁
        /// </summary>
        public Task<ServiceResult<bool>> MoveNotOnlyRoom(Dictionary<string, object> parameters)
        {
            // The parameter lookups happen inside Call, so a missing key comes back as an error
            // result, not an exception. clean is true only for the string "3"; the integer 3 gives
            // false, because string.Equals(object) needs a string.
            return Task.Run(() => Call(() => service.ChangeRoom(new
            {
                roomId = parameters["StayId"],
                toRoomId = parameters["RoomId"],
                planId = parameters["RoomTypeId"],
                clean = "3".Equals(parameters["CleaningMovingClass"])
            })));
        }
    }
}

/*
 * Connects the room-detail view model to the fee-plan change panel and to the business layer that
 * panel calls. RoomDetail1ViewModel.Current builds fresh RoomCurrent objects on every access; they
 * read roomId and DetailModel.planName, so they always reflect the current room. RoomPlanBLL and
 * CorrespondenceReleationBLL wrap BBA01Service calls in BllResult, turning exceptions into failed
 * results. ViewModelMediatorNames registers one messenger handler that turns keyed messages into a
 * snackbar entry or a message box.
 */
using System.Collections.Generic;
using System.Windows;
using BBA01.Models;
using BBA01.Models.Enum;

namespace BBA01.ViewModels.RoomDetial1
{
    public partial class ChangeRoomPlanViewModel
    {
        /// <summary>
        /// Starts as the string "Collapsed". The property is typed object, so either a string or a
        /// Visibility value can be assigned.
        /// </summary>
        private object indicatorVisibility = "Collapsed";

        /// <summary>
        /// 提交中的指示 (Visibility)
        /// </summary>
        public object IndicatorVisibility
        {
            get { return indicatorVisibility; }
            // Raises change notification on every set, even when the value is unchanged.
            set { indicatorVisibility = value; OnPropertyChanged(); }
        }
    }

    public partial class RoomDetail1ViewModel
    {
        /// <summary>
        /// 当前房间: 对应关系 (房间) 与方案
        /// </summary>
        public class RoomCurrent
        {
            private readonly RoomDetail1ViewModel vm;

            public RoomCurrent(RoomDetail1ViewModel vm)
            {
                this.vm = vm;
            }

            public class Relation
            {
                public string RelationId { get; set; }
            }

            public class RelationHolder
            {
                public Relation InitialModel { get; set; }
            }

            public class CurrentRoomInfo
            {
                private readonly RoomDetail1ViewModel vm;

                public CurrentRoomInfo(RoomDetail1ViewModel vm)
                {
                    this.vm = vm;
                }

                public string RoomPlan
                {
                    // Returns null when DetailModel is not loaded, and the setter does nothing in
                    // that case.
                    get { return vm.DetailModel?.planName; }
                    set { if (vm.DetailModel != null) vm.DetailModel.planName = value; }
                }
            }

            /// <summary>
            /// Rebuilt on each read, so RelationId always equals the room id at the moment of
            /// access.
            /// </summary>
            public RelationHolder CorrespondenceRelation => new RelationHolder { InitialModel = new Relation { RelationId = vm.roomId } };
            public CurrentRoomInfo RoomInfo => new CurrentRoomInfo(vm);
        }

        /// <summary>
        /// A new wrapper is made on every access; nothing is cached.
        /// </summary>
        public RoomCurrent Current => new RoomCurrent(this);

        /// <summary>
        /// 当前方案的显示
        /// </summary>
        public string CurrentRoomPlan { get; set; }

        /// <summary>
        /// 方案等变更后重取房间详情
        /// </summary>
        public void OnFreshUIMessage(string message)
        {
            // The message text is not used; only the current roomId drives the reload.
            InitRoomDetailUI(roomId, false);
        }

        /// <summary>
        /// 房费方案面板 (ChangeRoomPlanViewModel)
        /// </summary>
        private void ShowChangePlanPanel()
        {
            // Each call creates a new panel view model tied to this room and replaces whatever
            // SelectView held.
            SelectView = new Views.ChangeRoomPlanView(new ChangeRoomPlanViewModel(this));
        }
    }
}

namespace BBA01.ViewModels
{
    public partial class RoomPlanViewModel
    {
        /// <summary>
        /// 方案 (作为可换的目标)
        /// </summary>
        public class PlanTarget
        {
            public class TargetInfo
            {
                public string RoomId { get; set; }
                public string RoomName { get; set; }
                public string ShortName { get; set; }
                public string RoomPlan { get; set; }
            }

            public TargetInfo RoomInfo { get; set; }
        }

        public RoomPlanViewModel()
        {
        }

        public RoomPlanViewModel(RoomPlanModel model, EnumMode mode)
        {
            this.model = model;
            this.Mode = mode;
        }

        public EnumMode Mode { get; }

        /// <summary>
        /// RoomName, ShortName and RoomPlan all come from model.name; a null model gives null for
        /// all four values.
        /// </summary>
        public PlanTarget Current => new PlanTarget { RoomInfo = new PlanTarget.TargetInfo { RoomId = model?.id, RoomName = model?.name, ShortName = model?.name, RoomPlan = model?.name } };

        /// <summary>
        /// 方案的日价
        /// </summary>
        public double DayPrice => model.day_price;
    }
}

namespace BBA01.Models.Enum
{
    public enum EnumMode
    {
        Save,
        Edit
    }
}

namespace BBA01.BLL
{
    /// <summary>
    /// 业务结果
    /// </summary>
    public class BllResult
    {
        public bool? Success { get; set; }
        public object Data { get; set; }
        public string ErrorMessage { get; set; }

        internal static BllResult Of(System.Func<object> call)
        {
            try
            {
                // Success is true only when call returns without throwing, and its return value
                // becomes Data.
                return new BllResult { Success = true, Data = call() };
            }
            catch (System.Exception ex)
            {
                // Any exception is caught, and only its Message is kept in ErrorMessage.
                return new BllResult { Success = false, ErrorMessage = ex.Message };
            }
        }
    }

    /// <summary>
    /// 房间 (其房型) 的房费方案 (GetRoomPlanList)
    /// </summary>
    public static class RoomPlanBLL
    {
        public static BllResult GetRoomPlanList(string roomId)
        {
            // A null service result becomes an empty list, so a successful result never carries
            // null Data.
            return BllResult.Of(() => new Services.BBA01Service().GetRoomPlanList(new { roomId = roomId }) ?? new List<RoomPlanModel>());
        }
    }

    /// <summary>
    /// 房间的方案 (ChangeFeePlan)
    /// </summary>
    public static class CorrespondenceReleationBLL
    {
        public static BllResult UpdateCorrespondenceRelationByRoomId(string relationId, Dictionary<string, object> parameters)
        {
            // The plan id and name are read from the keys nextRoomId and nextRoomName. A missing
            // key leaves the value null, which is then sent to the service. A null dictionary
            // throws here, outside BllResult.Of.
            parameters.TryGetValue("nextRoomId", out object planId);
            parameters.TryGetValue("nextRoomName", out object planName);
            return BllResult.Of(() => new Services.BBA01Service().ChangeFeePlan(new { roomId = relationId, planId = planId, planName = planName }));
        }
    }
}

namespace BBA01
{
    /// <summary>
    /// 视图模型消息的标记: 提示条与提示框
    /// </summary>
    public static class ViewModelMediatorNames
    {
        public static readonly string ShowSnackbarMessage = "ShowSnackbarMessage";
        public static readonly string ShowMessageBox = "ShowMessageBox";

        static ViewModelMediatorNames()
        {
            // The static constructor runs on the first access to either name field, so no message
            // is handled before then. Keys other than the two names are ignored.
            BN_Base.Messaging.Messenger.Default.Register<KeyValuePair<string, object>>(typeof(ViewModelMediatorNames), m =>
            {
                if (m.Key == ShowSnackbarMessage)
                    BN_Base.Comm.Common.bba01SnackBar?.Enqueue(m.Value?.ToString());
                else if (m.Key == ShowMessageBox)
                    MessageBoxDlg.MessageBoxDlg.MessageBoxEx(m.Value?.ToString(), "提示", MessageBoxButton.OK);
            });
        }
    }
}

namespace BN_Base.Log
{
    public static class NLogHelper
    {
        public static void Error(string msg)
        {
            // Logs the text with a null exception argument.
            BN_Utils.LogHelper.Instance.Error(msg, null);
        }
    }
}

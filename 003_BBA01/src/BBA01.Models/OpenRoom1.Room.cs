/*
 * Adds to the room-opening models and view models. These are aliases over existing fields
 * (occupancy code, hand-card number), collections bound to the lists, and the open duration. The
 * duration comes from the hours box when it holds an integer and falls back to DefaultOpenHours
 * otherwise. The operation-button fields of a room plan are plain storage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using BN_Utils;

namespace BBA01.Models.OpenRoom1
{
    public partial class RoomOccupyViewModel
    {
        /// <summary>
        /// 占用类型编号
        /// </summary>
        public string OccCode => model?.id;
    }

    public partial class RoomHandCardViewModel
    {
        /// <summary>
        /// A nested helper that forwards to LogHelper.Instance.Log.
        /// </summary>
        private static class Logger
        {
            public static void AppendLogFile(string msg)
            {
                // Adds nothing to the message, so the text is logged exactly as passed.
                LogHelper.Instance.Log(msg);
            }
        }

        /// <summary>
        /// 房间的一张手牌
        /// </summary>
        public RoomHandCardViewModel() : this(null)
        {
        }

        /// <summary>
        /// Another name for HandNo. Reading or writing either one affects the same value.
        /// </summary>
        public string HandCard
        {
            get { return HandNo; }
            set { HandNo = value; }
        }

        public bool IsSelected { get; set; }

        private void ErrorMessageBox(string msg)
        {
            // Shows the error with only an OK button.
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "错误", MessageBoxButton.OK);
        }
    }
}

namespace BBA01.ViewModels.OpenRoom1
{
    using BBA01.Models.OpenRoom1;

    public partial class OpenRoom1ViewModel
    {
        /// <summary>
        /// 占用类型 (单选)
        /// </summary>
        public ObservableCollection<RoomOccupyViewModel> Collection_Occ => SourceRoomCocupy;

        /// <summary>
        /// 入住方案 (单选)
        /// </summary>
        public ObservableCollection<Models.OpenRoom1.RoomPlanViewModel> Collection_RoomEnterPlans { get; } = new ObservableCollection<Models.OpenRoom1.RoomPlanViewModel>();

        /// <summary>
        /// 手牌编辑: 表头列表 / 列表, 删去的手牌, 编辑框
        /// </summary>
        public bool InitCardListDataGrid { get; set; }
        /// <summary>
        /// Returns the SourceRoomHandCard collection itself, so changes to it show up in both
        /// lists.
        /// </summary>
        public ObservableCollection<RoomHandCardViewModel> CardHeadList => SourceRoomHandCard;
        /// <summary>
        /// CardList and cardIdAllList are created once and never replaced, so bindings to them stay
        /// valid.
        /// </summary>
        public ObservableCollection<RoomHandCardViewModel> CardList { get; } = new ObservableCollection<RoomHandCardViewModel>();
        public List<string> cardIdAllList { get; } = new List<string>();
        public Visibility EditHandDataDialogVisibility { get; set; } = Visibility.Collapsed;

        /// <summary>
        /// Only the new hand-card text is cleared. The lists are left as they are.
        /// </summary>
        public void ClearEditData()
        {
            NewHandCard = "";
        }

        /// <summary>
        /// 开房的时长 (界面所填, 否则默认)
        /// </summary>
        public int OpenHours
        {
            // If view is null or the box text is not an integer, DefaultOpenHours is used.
            // Example: "3" gives 3, while "" or "3.5" gives the default.
            get { return int.TryParse(view?.ComboBoxHoursValue.Text, out int hours) ? hours : DefaultOpenHours; }
        }
    }
}

namespace BBA01.ViewModels
{
    public partial class RoomPlanViewModel
    {
        /// <summary>
        /// 单房界面的操作按钮: 命令, 说明, 图标, 可用, 选中
        /// </summary>
        public string CMD { get; set; }
        /// <summary>
        /// The button fields are plain auto-properties without change notification.
        /// </summary>
        public string Description { get; set; }
        public string Iconface { get; set; }
        public bool IsEnable { get; set; }
        public bool IsSelsect { get; set; }
    }
}

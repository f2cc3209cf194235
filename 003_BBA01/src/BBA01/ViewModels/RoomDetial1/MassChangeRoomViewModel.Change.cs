/*
 * Drives group room changes. MassChangeRoomPanel fills SelectDataGrid with the current room and
 * its group members, and each RoomEmptyViewModel writes its room number into a row's VacancyNo
 * when ticked. OnChangeRoomCommand then sends one ChangeRoom call per row that has a chosen room.
 * CallApi runs the empty-room query and records each returned room number against its id in
 * emptyRoomIds; ChangeRooms later uses that map to turn the chosen number into a target room id.
 * The nested DTO classes give the query result its JSON shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BBA01.Models;
using BBA01.ViewModel.RoomDetial1;
using BN_Base.Commands;
using Newtonsoft.Json;

namespace BBA01.ViewModels.RoomDetial1
{
    /// <summary>
    /// 团体换房: 空房查询 (GetEmptyRoomList), 逐房换房 (ChangeRoom)
    /// </summary>
    public partial class MassChangeRoomViewModel
    {
        public enum MessageBoxType
        {
            Info,
            Warning
        }

        public class MessageBoxRequest
        {
            public string Message { get; set; }
            public MessageBoxType Type { get; set; }

            public void ShowDialog()
            {
                // A Warning type uses the warning caption; any other type uses the info caption.
                MessageBoxDlg.MessageBoxDlg.MessageBoxEx(Message, Type == MessageBoxType.Warning ? "警告" : "提示", System.Windows.MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// 空房查询的结果
        /// </summary>
        public class ResponseMassChangeRoomData
        {
            public bool Success { get; set; }
            public string Message { get; set; }
            public RoomsResponse response { get; set; } = new RoomsResponse();
        }

        public class RoomsResponse
        {
            public List<EmptyRoomItem> item { get; set; } = new List<EmptyRoomItem>();
        }

        public class EmptyRoomItem
        {
            public string id { get; set; }
            public string no { get; set; }
            public string remainder { get; set; }
            public string rate { get; set; }
            public string typeType { get; set; }
            public string roomType { get; set; }
            public string floor { get; set; }
            public string roomClean { get; set; }
            public bool isOverLimit { get; set; }
            public List<string> bookings { get; set; } = new List<string>();
        }

        private DelegateCommand _onChangeRoomCommand;

        /// <summary>
        /// 查到的空房: 房号 => 房间 id
        /// </summary>
        private readonly Dictionary<string, string> emptyRoomIds = new Dictionary<string, string>();

        /// <summary>
        /// 确定换房: 各选中房间换到所标的空房
        /// </summary>
        public DelegateCommand OnChangeRoomCommand
        {
            // Created on first read and reused afterwards; the command parameter is ignored.
            get { return _onChangeRoomCommand ?? (_onChangeRoomCommand = new DelegateCommand(o => ChangeRooms())); }
        }

        private MessageBoxRequest ShowMessageBox(string message, MessageBoxType type)
        {
            // Only builds the request; nothing is shown until ShowDialog is called on it.
            return new MessageBoxRequest { Message = message, Type = type };
        }

        /// <summary>
        /// 空房查询 (GetAvailableRooms => IBBA01Service.GetEmptyRoomList)
        /// </summary>
        private string CallApi(string system, string module, string action, string method, string json, string httpType, int timeout)
        {
            // Success stays false unless the query completes, so a failure returns Success false
            // with the exception message.
            var result = new ResponseMassChangeRoomData();
            try
            {
                // Only json is used; the other parameters do not affect the call.
                var req = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
                foreach (RoomEmptyModel room in roomViewModel.bba01Service.GetEmptyRoomList(req) ?? new List<RoomEmptyModel>())
                {
                    result.response.item.Add(new EmptyRoomItem { id = room.id, no = room.vals });
                    // A later room with the same number overwrites the earlier id, and a null
                    // number is stored under the empty key. Entries from earlier queries are kept,
                    // because the map is not cleared here.
                    emptyRoomIds[room.vals ?? ""] = room.id;
                }
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            // Serialization happens outside the try, so the caller gets a JSON string built from
            // result on success and on a caught failure.
            return JsonConvert.SerializeObject(result);
        }

        private void ChangeRooms()
        {
            // Rows whose VacancyNo is null or empty are skipped. For example, with rows A set to
            // "305" and B set to "", only A is changed.
            var rows = roomViewModel.SelectDataGrid.Where(r => !string.IsNullOrEmpty(r.VacancyNo)).ToList();
            if (rows.Count == 0)
            {
                ShowMessageBox("请先为房间选择要换入的空房。", MessageBoxType.Warning).ShowDialog();
                return;
            }
            // Disables the button during the loop; the finally block turns it back on after both
            // success and failure.
            IsEnableClick = false;
            try
            {
                foreach (var row in rows)
                {
                    // When the chosen number is in emptyRoomIds, its id is sent; otherwise the
                    // number itself is sent as toRoomId.
                    roomViewModel.bba01Service.ChangeRoom(new { roomId = row.RoomId, toRoomId = emptyRoomIds.TryGetValue(row.VacancyNo, out string id) ? id : row.VacancyNo, clean = IsOldRoomNeedClean });
                }
                // Runs only when every change call succeeded. A throw stops the loop, leaving
                // earlier rows already changed and later rows untouched.
                roomViewModel.LoadFrameTimeLeave();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message, MessageBoxType.Warning).ShowDialog();
            }
            finally
            {
                IsEnableClick = true;
            }
        }
    }

    public partial class RoomDetail1ViewModel
    {
        /// <summary>
        /// 团体换房的一行: 房间与要换入的空房
        /// </summary>
        public class MassChangeRow : BN_Base.ViewModels.BaseViewModel
        {
            public string RoomId { get; set; }
            public string RoomNo { get; set; }
            /// <summary>
            /// 选定换入的空房 (界面随之显示)
            /// </summary>
            public string VacancyNo
            {
                get { return vacancyNo; }
                // Notifies the view on each set, so the row's chosen room shows at once; RoomId
                // and RoomNo do not notify.
                set { vacancyNo = value; OnPropertyChanged(); }
            }
            private string vacancyNo;
        }

        /// <summary>
        /// 要换的房间 (本房及同团的房间)
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<MassChangeRow> SelectDataGrid { get; } = new System.Collections.ObjectModel.ObservableCollection<MassChangeRow>();

        public DateTime StartDate
        {
            // Uses only the date part of the parsed start time; a missing or unparsable value
            // falls back to today.
            get { return DateTime.TryParse(DetailModel?.startTime, out DateTime start) ? start.Date : DateTime.Today; }
        }

        /// <summary>
        /// 房间状态 (空房查询的条件)
        /// </summary>
        public string flag => DetailModel?.status;

        /// <summary>
        /// 最后选定空房的房型
        /// </summary>
        public string RoomType { get; set; }

        /// <summary>
        /// 团体换房面板: 同团房间 (GetRoomList 按 group_key), 空房
        /// </summary>
        public MassChangeRoomViewModel MassChangeRoomPanel()
        {
            // Clears the rows left from an earlier opening before refilling.
            SelectDataGrid.Clear();
            string groupKey = DetailModel?.group_key;
            var rooms = new List<RoomModel>();
            try
            {
                if (!string.IsNullOrEmpty(groupKey))
                    rooms = (bba01Service.GetRoomList(new { groupKey = groupKey }) ?? rooms).Where(r => r.group_key == groupKey).ToList();
            }
            catch (Exception ex)
            {
                // On failure rooms stays empty, so the grid ends up holding just the current room.
                BN_Utils.LogHelper.Instance.Error("取同团房间失败", ex);
            }
            // Ensures the current room is always in the grid, placed first when the group list
            // lacks it. For example, a three-room group that contains it yields three rows, while
            // a room without a group yields one.
            if (!rooms.Any(r => r.id == roomId))
                SelectDataGrid.Add(new MassChangeRow { RoomId = roomId, RoomNo = DetailModel?.roomNo });
            foreach (var room in rooms)
                SelectDataGrid.Add(new MassChangeRow { RoomId = room.id, RoomNo = room.code });
            var panel = new MassChangeRoomViewModel(this);
            // Runs only after the grid has been filled.
            panel.InitEmptyRoomList();
            return panel;
        }
    }
}

namespace BBA01.ViewModel.RoomDetial1
{
    public partial class RoomEmptyViewModel
    {
        private readonly List<BBA01.ViewModels.RoomDetial1.RoomDetail1ViewModel.MassChangeRow> rows;
        private bool isNeedChange;

        /// <summary>
        /// 团体换房的空房: rows 为要换的房间
        /// </summary>
        public RoomEmptyViewModel(List<BBA01.ViewModels.RoomDetial1.RoomDetail1ViewModel.MassChangeRow> rows)
        {
            this.rows = rows;
        }

        public string RoomNo { get; set; }
        public string Remainder { get; set; }
        public string Price { get; set; }
        public string TypeType { get; set; }
        public string RoomType { get; set; }
        public string Floor { get; set; }
        public string RoomClean { get; set; }
        public List<string> BookingInfoList { get; private set; } = new List<string>();
        public string TimeLine { get; private set; }

        /// <summary>
        /// 标为换入: 给第一个未选空房的房间
        /// </summary>
        public bool IsNeedChange
        {
            get { return isNeedChange; }
            set
            {
                isNeedChange = value;
                // Ticking picks the first row without a chosen room; unticking picks the first row
                // whose choice equals this RoomNo. Example: with rows 101 and 102 both empty,
                // ticking 305 sets 101, ticking 306 then sets 102, and unticking 305 clears 101.
                var row = value ? rows?.FirstOrDefault(r => string.IsNullOrEmpty(r.VacancyNo)) : rows?.FirstOrDefault(r => r.VacancyNo == RoomNo);
                // When every row already has a room, or rows is null, the flag still changes but
                // no row is updated.
                if (row != null)
                    row.VacancyNo = value ? RoomNo : null;
                OnPropertyChanged();
            }
        }

        public void SetBookingInfoList(List<string> bookings)
        {
            // Null becomes an empty list, so the view always has a list.
            BookingInfoList = bookings ?? new List<string>();
        }

        public void SetTimeLine(DateTime start, DateTime end)
        {
            // Formats both ends as month-day joined by " ~ "; the year is dropped.
            TimeLine = start.ToString("MM-dd") + " ~ " + end.ToString("MM-dd");
        }
    }
}

/*
 * Lets the user choose empty rooms to move the rows selected in the parent RoomDetail1ViewModel to
 * in one batch. The search button and the Enter key both run InitEmptyRoomList with the current
 * SearchRoomNo. That method posts the parent's date range and flag to GetAvailableRooms and
 * rebuilds SourceEmptyRoom from the reply. The touch command then flags the selected empty room
 * for change and copies its room type back to the parent. SearchAllEmptyRooms does the same fetch,
 * but it always sends a blank room number.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BBA01.ViewModel.RoomDetial1;
using BN_Base.Commands;
using BN_Base.ViewModels;
using Newtonsoft.Json;

namespace BBA01.ViewModels.RoomDetial1
{
    /// <summary>
    ///     TWM0202421 集中換房對應
    /// </summary>
    public partial class MassChangeRoomViewModel : BaseViewModel
    {
        #region Member

        /// <summary>
        /// Each successful fetch assigns a new collection here instead of editing the old one, so
        /// the list is swapped in a single property change.
        /// </summary>
        private ObservableCollection<RoomEmptyViewModel> _sourceEmptyRoom;

        private bool _isEnableClick = true;

        /// <summary>
        /// This value is sent inverted as isOccupied: the default true sends false, and unchecking
        /// it sends true.
        /// </summary>
        private bool _isOldRoomNeedClean = true;

        private string _searchRoomNo;

        /// <summary>
        /// Read by the touch command; while this is null, touching does nothing.
        /// </summary>
        private RoomEmptyViewModel _selectEmptyRoom;

        /// <summary>
        /// These command setters assign the field without SetValue, so a command replaced after the
        /// constructor raises no change notification.
        /// </summary>
        private DelegateCommand _onListenEnterCommand;
        private DelegateCommand _onTouchAddCardCommand;
        private DelegateCommand _onClickButtonCommand;
        /// <summary>
        /// Supplies StartDate, EndDate, flag and SelectDataGrid to every request, and receives
        /// RoomType from the touch command.
        /// </summary>
        private RoomDetail1ViewModel _roomViewModel;

        #endregion

        #region Property

        public ObservableCollection<RoomEmptyViewModel> SourceEmptyRoom
        {
            get { return _sourceEmptyRoom; }
            set { SetValue(ref _sourceEmptyRoom, value); }
        }

        public bool IsEnableClick
        {
            get { return _isEnableClick; }
            set { SetValue(ref _isEnableClick, value); }
        }

        public bool IsOldRoomNeedClean
        {
            get { return _isOldRoomNeedClean; }

            set { SetValue(ref _isOldRoomNeedClean, value); }
        }

        public string SearchRoomNo
        {
            get { return _searchRoomNo; }

            set { SetValue(ref _searchRoomNo, value); }
        }

        public RoomEmptyViewModel SelectEmptyRoom
        {
            get { return _selectEmptyRoom; }

            set { SetValue(ref _selectEmptyRoom, value); }
        }

        public DelegateCommand OnListenEnterCommand
        {
            get { return _onListenEnterCommand; }

            set { _onListenEnterCommand = value; }
        }

        public DelegateCommand OnClickButtonCommand
        {
            get { return _onClickButtonCommand; }

            set { _onClickButtonCommand = value; }
        }

        public DelegateCommand OnTouchAddCardCommand
        {
            get { return _onTouchAddCardCommand; }

            set { _onTouchAddCardCommand = value; }
        }

        public RoomDetail1ViewModel roomViewModel
        {
            get { return _roomViewModel; }

            set { _roomViewModel = value; }
        }

        #endregion

        public MassChangeRoomViewModel(RoomDetail1ViewModel roomViewModel)
        {
            this.roomViewModel = roomViewModel;
            // The button and the Enter key run the same search with whatever SearchRoomNo holds,
            // including null or empty text.
            OnClickButtonCommand = new DelegateCommand((e) => { InitEmptyRoomList(SearchRoomNo); });
            OnListenEnterCommand = new DelegateCommand((e) =>
            {
                InitEmptyRoomList(SearchRoomNo);
            });

            OnTouchAddCardCommand = new DelegateCommand((e) =>
            {
                // Both a selected grid row and a selected empty room are required; otherwise the
                // touch is ignored.
                if (roomViewModel.SelectDataGrid.ToList().Count > 0 && SelectEmptyRoom != null)
                {
                    // If a selected row already has this room as its VacancyNo, the touch is
                    // rejected. For example, with a row already set to 1203, touching 1203 again
                    // shows the warning and leaves IsNeedChange unchanged.
                    if (roomViewModel.SelectDataGrid.Any(x => x.VacancyNo == SelectEmptyRoom.RoomNo))
                    {
                        ShowMessageBox("更換房號中，目標房號重複。", MessageBoxType.Warning).ShowDialog();
                        return;
                    }

                    SelectEmptyRoom.IsNeedChange = true;
                    // The copied type may carry the '*' or '^' markers appended during the fetch.
                    roomViewModel.RoomType = SelectEmptyRoom.RoomType;//比較房別

                }

            });
        }

        /// <summary>
        ///     查詢空房(無搜尋條件)
        /// </summary>
        private async void SearchAllEmptyRooms(object e)
        {
            try
            {
                // Blank strings leave those filters empty, and the dates and flag come from the
                // parent, so the result covers the parent's current stay range.
                var parameters = new Dictionary<string, object>()
                {
                    {"roomType", ""},
                    {"typeType", ""},
                    {"checkInDate", roomViewModel.StartDate},
                    {"checkOutDate", roomViewModel.EndDate},
                    {"roomFlag", roomViewModel.flag},
                    {"roomNo", ""},
                    {"roomClean", ""},
                    {"roomTypeTwo", ""},
                    {"isOccupied", IsOldRoomNeedClean == false}
                };
                try
                {
                    // The call is awaited nowhere, so the method blocks until the reply returns
                    // even though it is declared async void.
                    var json = CallApi("TWM",
                        "BBA01_02",
                        "HouseAction",
                        "GetAvailableRooms",
                        JsonConvert.SerializeObject(parameters)
                        , "Post",
                        600000);
                    // If deserialization yields null, reading Success throws, and the inner catch
                    // shows that exception as a warning.
                    var result = JsonConvert.DeserializeObject<ResponseMassChangeRoomData>
                        (json);
                    if (result.Success)
                    {
                        var rooms = new List<RoomEmptyViewModel>();


                        // Each room gets its own copy of the parent's selected rows, taken through
                        // ToList at build time.
                        foreach (var item in result.response.item)
                        {
                            var room = new RoomEmptyViewModel(roomViewModel.SelectDataGrid.ToList());
                            room.RoomNo = item.no;
                            room.Remainder = item.remainder; //餘額
                            room.Price = item.rate; //房租
                            room.TypeType = item.typeType;
                            room.RoomType = item.roomType;
                            room.Floor = item.floor;
                            room.RoomClean = item.roomClean;
                            // Only floors exactly equal to "101" or "201" get '*', and over-limit
                            // rooms then get '^'. For example, type "DX" on floor "101" and over
                            // the limit becomes "DX*^".
                            if (item.floor == "101" || item.floor == "201")
                                room.RoomType += '*';

                            if (item.isOverLimit)
                                room.RoomType += '^';

                            // Bookings are loaded first, then the time line is built over the same
                            // StartDate to EndDate span that was sent in the request.
                            room.SetBookingInfoList(item.bookings);
                            room.SetTimeLine(roomViewModel.StartDate, roomViewModel.EndDate);
                            rooms.Add(room);
                        }

                        // The list is replaced only on success; every failure path returns early
                        // and keeps the previous rooms on screen.
                        SourceEmptyRoom = new ObservableCollection<RoomEmptyViewModel>(rooms);
                    }
                    else
                    {
                        // An unsuccessful reply shows the server's Message and keeps the current
                        // list.
                        ShowMessageBox(result.Message, MessageBoxType.Warning).ShowDialog();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    ShowMessageBox(ex.Message, MessageBoxType.Warning).ShowDialog();
                    return;
                }
            }
            catch (Exception outerEx)
            {
                // The outer catch covers failures while building the parameters, such as reading
                // properties from the parent.
                ShowMessageBox(outerEx.Message, MessageBoxType.Warning).ShowDialog();
                return;
            }
        }


        /// <summary>
        /// Works like SearchAllEmptyRooms, except that the roomNo argument goes into the request;
        /// it defaults to null when no value is given.
        /// </summary>
        public void InitEmptyRoomList(string roomNo = null)
        {
            try
            {
                var parameters = new Dictionary<string, object>()
                {
                    {"roomType", ""},
                    {"typeType", ""},
                    {"checkInDate", roomViewModel.StartDate},
                    {"checkOutDate", roomViewModel.EndDate},
                    {"roomFlag", roomViewModel.flag},
                    {"roomNo", roomNo},
                    {"roomClean", ""},
                    {"roomTypeTwo", ""},
                    {"isOccupied", IsOldRoomNeedClean == false}
                };
                try
                {
                    var json = CallApi("TWM",
                        "BBA01_02",
                        "HouseAction",
                        "GetAvailableRooms",
                        JsonConvert.SerializeObject(parameters)
                        , "Post",
                        600000);
                    var result = JsonConvert.DeserializeObject<ResponseMassChangeRoomData>
                        (json);
                    if (result.Success)
                    {
                        var rooms = new List<RoomEmptyViewModel>();


                        foreach (var item in result.response.item)
                        {
                            var room = new RoomEmptyViewModel(roomViewModel.SelectDataGrid.ToList());
                            room.RoomNo = item.no;
                            room.Remainder = item.remainder; //餘額
                            room.Price = item.rate; //房租
                            room.TypeType = item.typeType;
                            room.RoomType = item.roomType;
                            room.Floor = item.floor;
                            room.RoomClean = item.roomClean;
                            // The marker rules match the other fetch, so both searches show the
                            // same room type text.
                            if (item.floor == "101" || item.floor == "201")
                                room.RoomType += '*';

                            if (item.isOverLimit)
                                room.RoomType += '^';

                            // The time line uses the parent's dates as they are at fetch time;
                            // changing those dates later does not update rooms already listed.
                            room.SetBookingInfoList(item.bookings);
                            room.SetTimeLine(roomViewModel.StartDate, roomViewModel.EndDate);
                            rooms.Add(room);
                        }

                        // Replacing the collection discards earlier selections, so SelectEmptyRoom
                        // may still point at a room from the previous list.
                        SourceEmptyRoom = new ObservableCollection<RoomEmptyViewModel>(rooms);
                    }
                    else
                    {
                        ShowMessageBox(result.Message, MessageBoxType.Warning).ShowDialog();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Errors in the API call or the JSON parsing end up here and leave
                    // SourceEmptyRoom unchanged.
                    ShowMessageBox(ex.Message, MessageBoxType.Warning).ShowDialog();
                    return;
                }
            }
            catch (Exception outerEx)
            {
                ShowMessageBox(outerEx.Message, MessageBoxType.Warning).ShowDialog();
                return;
            }
        }

    }
}

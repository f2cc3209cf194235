/*
 * Backs a room-selection view. The constructor binds itself as the view's DataContext, fills fixed
 * lookup lists, wires two commands, then asks the BBA01 service for rooms. SourceCheckedRoom is
 * the shared state: UpdateData takes its room type from the first checked entry and stamps a
 * coloured badge on each room whose number appears in a checked entry, and UpdateRoomList marks
 * entries that hold any passed-in room. The clear command deselects those entries, reloads the
 * currently open rooms and empties the checked list. Errors from the service calls are shown in a
 * modal dialog.
 */
using BBA01.IServices;
using BBA01.Models;
using BBA01.Views.OpenRoom2;
using BN_Base.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BBA01.ViewModels.KfMode
{
    using MessageBoxDlg = global::MessageBoxDlg.MessageBoxDlg;

    public partial class KfSelectRoomViewModel : BN_Base.ViewModels.BaseViewModel
    {
        private ObservableCollection<KfRoomStatusViewModel> souceRoomStatus;
        /// <summary>
        /// Current status choice; LoadData sets it to a new "整" instance, not the one held in
        /// SourceRoomStatus.
        /// </summary>
        private KfRoomStatusViewModel selectStatus;
        private ObservableCollection<KfCheckedViewModel> sourceCheckedRoom;
        /// <summary> 目前所有房型 </summary>
        private ObservableCollection<KfRoomInfoViewModel> sourceRoom;
        private ObservableCollection<RoomFloorViewModel> sourceRoomFloors;
        private ObservableCollection<RoomTypeViewModel> sourceRoomType;
        private ObservableCollection<RoomFeatureViewModel> sourceFeature;

        private KfSelectRoomView _view;
        private DelegateCommand submitCommand;
        private DelegateCommand clickClearCommand;
        /// <summary>
        /// Rooms handed in by the caller; UpdateRoomList walks them, so the constructor must not
        /// receive null.
        /// </summary>
        private List<RoomModel> roomList;
        /// <summary>
        /// The constructor always overwrites this default with its isSingle argument.
        /// </summary>
        private bool isSingle = true;
        private IBBA01Service _bba01Service;

        public ObservableCollection<KfRoomStatusViewModel> SourceRoomStatus
        {
            get { return souceRoomStatus; }
            set { souceRoomStatus = value; OnPropertyChanged(); }
        }
        public KfRoomStatusViewModel SelectStatus
        {
            get { return selectStatus; }
            set { selectStatus = value; OnPropertyChanged(); }
        }
        /// <summary> 選擇的房型 D種 </summary>
        public ObservableCollection<KfCheckedViewModel> SourceCheckedRoom
        {
            get { return sourceCheckedRoom; }
            set { sourceCheckedRoom = value; OnPropertyChanged(); }
        }
        /// <summary> 目前所有房型 </summary>
        public ObservableCollection<KfRoomInfoViewModel> SourceRoom
        {
            get { return sourceRoom; }
            set { sourceRoom = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Plain auto-property, so unlike its neighbours it raises no change notification when set
        /// from code.
        /// </summary>
        public KfRoomInfoViewModel SelectRoom { get; set; }

        public ObservableCollection<RoomFloorViewModel> SourceRoomFloors
        {
            get { return sourceRoomFloors; }
            set { sourceRoomFloors = value; OnPropertyChanged(); }
        }

        public ObservableCollection<RoomTypeViewModel> SourceRoomType
        {
            get { return sourceRoomType; }
            set { sourceRoomType = value; OnPropertyChanged(); }
        }
        public ObservableCollection<RoomFeatureViewModel> SourceFeature
        {
            get { return sourceFeature; }
            set { sourceFeature = value; OnPropertyChanged(); }
        }

        public KfSelectRoomView view
        {
            get { return _view; }
            set { _view = value; OnPropertyChanged(); }
        }

        public DelegateCommand OnSubmitCommand
        {
            get { return submitCommand; }
            set { submitCommand = value; OnPropertyChanged(); }
        }

        public DelegateCommand OnClickClearCommand
        {
            get { return clickClearCommand; }
            set { clickClearCommand = value; OnPropertyChanged(); }
        }

        public List<RoomModel> RoomList
        {
            get { return roomList; }
            set { roomList = value; OnPropertyChanged(); }
        }
        public bool IsSingle
        {
            get { return isSingle; }
            set { isSingle = value; OnPropertyChanged(); }
        }
        public IBBA01Service bba01Service { get { return _bba01Service; } set { _bba01Service = value; } }

        /// <summary>
        /// Order matters: the DataContext is set before the collections are created, so each
        /// property setter notifies the bound view. LoadData must also run before UpdateData and
        /// UpdateRoomList, which read SourceCheckedRoom.
        /// </summary>
        public KfSelectRoomViewModel(KfSelectRoomView view, List<RoomModel> roomList, bool isSingle)
        {
            this.bba01Service = new Services.BBA01Service();
            this.view = view;
            this.RoomList = roomList;
            this.IsSingle = isSingle;
            view.DataContext = this;
            LoadData();
            LoadCommand();
            // UpdateData is async void and returns at its first await, so UpdateRoomList below can
            // run before SourceRoom has been refilled.
            UpdateData();
            UpdateRoomList();
        }
        #region BaseOverride
        /// <summary>
        /// Any exception is rethrown unchanged, but the finally block still sets SelectStatus
        /// first.
        /// </summary>
        void LoadData()
        {
            try
            {
                SourceRoomStatus = new ObservableCollection<KfRoomStatusViewModel>()
                {
                    new KfRoomStatusViewModel("整"),
                    new KfRoomStatusViewModel("清"),
                    new KfRoomStatusViewModel("壞"),
                    new KfRoomStatusViewModel("不"),
                    new KfRoomStatusViewModel("慢")
                };

                SourceCheckedRoom = new ObservableCollection<KfCheckedViewModel>();
                SourceRoom = new ObservableCollection<KfRoomInfoViewModel>();

                // The floor, room-type and feature lists are fixed literals; nothing here reads
                // them from the service.
                SourceRoomFloors = new ObservableCollection<RoomFloorViewModel>
                {
                    new RoomFloorViewModel("1F in"),
                    new RoomFloorViewModel("2F"),
                    new RoomFloorViewModel("3F"),
                    new RoomFloorViewModel("4F"),
                    new RoomFloorViewModel("5F"),
                    new RoomFloorViewModel("6F"),
                };

                SourceRoomType = new ObservableCollection<RoomTypeViewModel>
                {
                    new RoomTypeViewModel("D", "豪華退背雙床房", "2101, 2201", "36", type:"2Q"),
                    new RoomTypeViewModel("S", "豪華海景雙床退背房", "2101, 2201", "36"),
                    new RoomTypeViewModel("P", "高雅房", "2101, 2201", "36", type:"2Q"),
                    new RoomTypeViewModel("O", "宣展房", "2101, 2201", "36"),
                    new RoomTypeViewModel("R", "慢速房", "2101, 2201", "36"),
                    new RoomTypeViewModel("H", "大床房", "2101, 2201", "36"),
                    new RoomTypeViewModel("A", "標準房", "2101, 2201", "36"),
                };

                SourceFeature = new ObservableCollection<RoomFeatureViewModel>
                {
                    new RoomFeatureViewModel("無障礙")
                };
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                SelectStatus = new KfRoomStatusViewModel("整");
            }
        }
        #endregion

        #region Command
        void LoadCommand()
        {
            // Both commands report they can always execute.
            OnSubmitCommand = new DelegateCommand(SubmitCommandAction, (o) => { return true; });
            OnClickClearCommand = new DelegateCommand(ClearCommandAction, (o) => { return true; });
        }

        /// <summary> 房型選取狀態 </summary>
        public void UpdateRoomList()
        {
            // SourceCheckedRoom is empty right after LoadData, so during construction this loop
            // marks nothing.
            foreach (var item in roomList)
            {
                var stop = false;
                foreach (var item2 in SourceCheckedRoom)
                {
                    var mkc = item2.MyRoomType;
                    // Uses the list's Contains, so a room matches by RoomModel's own equality. The
                    // first matching entry is marked and the search moves to the next room.
                    if (mkc.MyRoomModelList.Contains(item))
                    {
                        item2.ChkIsChecked = true;
                        stop = true;
                        break;
                    }
                    if (stop) break;
                }
            }
        }

        void SubmitCommandAction(object e) { UpdateData(); }
        /// <summary> 更新 </summary>
        public async void UpdateData()
        {
            try
            {
                // Left empty when nothing is checked, and that empty string is what the service
                // receives.
                var roomType = "";
                foreach (var item in SourceCheckedRoom)
                {
                    // Only fills roomType while it is still blank, so the first checked entry with
                    // a non-blank type decides the query. An entry with an empty MyRoomModelList
                    // throws here and the error ends up in the dialog.
                    if (string.IsNullOrWhiteSpace(roomType)) roomType = item.MyRoomType.MyRoomModelList[0].roomType;
                }
                var roomModels = await bba01Service.SelecGrounpByRoomType(roomType);
                // Replaces the whole collection, so earlier badges and any prior SelectRoom item
                // no longer belong to the displayed list.
                SourceRoom = ConverRoomModelToView(roomModels);
                foreach (var item in sourceRoom)
                {
                    item.MyStatusModelList.Clear();
                    item.MyFeatureModelList.Clear();
                }
                foreach (var item in SourceCheckedRoom)
                {
                    foreach (var item2 in item.MyRoomType.MyRoomModelList)
                    {
                        foreach (var item3 in sourceRoom)
                        {
                            if (item3.MyRoomNo == item2.myRoomNo)
                            {
                                // The badge count so far gives its stacking offset. For one room
                                // matched by three checked entries, the offsets are 0, 20 and 40.
                                var order = item3.MyStatusModelList.Count;
                                // Colours come from the checked entry, not the room. A room
                                // matched by no checked entry keeps an empty badge list.
                                item3.MyStatusModelList.Add(new RoomGridViewModel("", item2.mytimeString, ColorConverter.GetBnBrush(item.ForegroundColor), item.MyColor, order * 20));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Because this method is async void, the catch is the only place service failures
                // surface, as the error dialog.
                ShowErrMsg(ex.Message);
            }
        }
        /// <summary>
        /// Maps each model to a room view model carrying only its number and type; the order of the
        /// input list is kept.
        /// </summary>
        private ObservableCollection<KfRoomInfoViewModel> ConverRoomModelToView(List<RoomModel> list)
        {
            var x = new ObservableCollection<KfRoomInfoViewModel>();
            foreach (var item in list)
            {
                var rivItem = new KfRoomInfoViewModel(item.roomNo, item.roomType);
                x.Add(rivItem);
            }
            return x;
        }
        async void ClearCommandAction(object e)
        {
            try
            {
                // Old entries are deselected before the collection is replaced, so any view still
                // bound to them sees IsSelected turn false.
                foreach (KfCheckedViewModel item in SourceCheckedRoom) item.IsSelected = false;
                // Reloads the currently open rooms with no room-type filter, unlike UpdateData.
                SourceRoom = ConverRoomModelToView(await bba01Service.GetCurOpenRoomSource());
                // Emptying the checked list means a later UpdateData call queries with an empty
                // room type.
                SourceCheckedRoom = new ObservableCollection<KfCheckedViewModel>();
            }
            catch (Exception ex)
            {
                ShowErrMsg(ex.Message);
            }
        }
        public void ShowErrMsg(string msg)
        {
            // Blocks until the user closes the dialog; "錯誤" is its title.
            var dlg = new MessageBoxDlg();
            dlg.ShowDialog("錯誤", msg);
        }
        #endregion
    }
}

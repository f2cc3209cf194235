/*
 * Drives a dialog for choosing room pairs to merge. GetMergeRoomList groups the parent
 * RoomDetail1ViewModel's CanMergeRoom models by GroupKey into GroupMerggeRoomViewModel rows, each
 * holding CanMergeRoomViewModel wrappers that carry a check state, and it reruns whenever
 * SearchRoomNo changes. A group check box sets every pair in its group at once. The OK button
 * pushes the checked pairs and one MERGE entry per selected group into the parent view model and
 * closes the dialog, while any other button only closes it. The parent must come through the
 * constructor before the search text is set, because the list is built from it.
 */
using BBA01.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace BBA01.ViewModels.RoomDetial1
{
    public partial class MergeRoomViewModel : BaseViewModel
    {
        #region Attributes & Properties
        /// <summary>
        /// The collection is replaced as a whole on every rebuild, never edited in place, so
        /// bindings see a new instance each time.
        /// </summary>
        private ObservableCollection<GroupMerggeRoomViewModel> _sourceGroupRoom;
        public ObservableCollection<GroupMerggeRoomViewModel> SourceGroupRoom
        {
            get { return _sourceGroupRoom; }
            set
            {
                _sourceGroupRoom = value;
                OnPropertyChanged();
            }
        }
        private string _searchRoomNo;
        public string SearchRoomNo
        {
            get { return _searchRoomNo; }
            set
            {
                _searchRoomNo = value;

                OnPropertyChanged(nameof(SearchRoomNo));
                // Each change rebuilds the whole list from the parent's models, so new wrappers
                // are created and every check box starts unchecked again.
                GetMergeRoomList(_searchRoomNo);
            }
        }
        private bool _isEnableClick = true;
        public bool IsEnableClick
        {
            get { return _isEnableClick; }
            set
            {
                _isEnableClick = value;
                OnPropertyChanged();
            }
        }

        private RoomDetail1ViewModel _roomViewModel;
        public RoomDetail1ViewModel roomViewModel
        {
            get { return _roomViewModel; }
            set { _roomViewModel = value; OnPropertyChanged(nameof(roomViewModel)); }
        }


        #endregion
        #region Commands

        /// <summary>
        /// All three commands are bound from the view and can always execute.
        /// </summary>
        public DelegateCommand OnListenEnterCommand { get; set; }
        public DelegateCommand OnClickButtonCommand { get; set; }
        public DelegateCommand OnTouchAddCardCommand { get; set; }
        /// <summary>
        /// EXE CUTE COMMAND : SEARCH ROOM NO
        /// </summary>
        private async void OnListenEnter(object e)
        {
            // Runs on Enter; because the handler is async void, the command returns before the
            // awaited call finishes.
            await GetDataRoomDetailAsync();
        }
        /// <summary>
        /// EXE CUTE COMMAND : BUTTON OK OR CANCEL
        /// </summary>
        private void OnClickButton(object m)
        {
            if (m is System.Windows.Controls.Button sender)
            {
                // The button is identified by its Content text: only exactly "OK" takes the merge
                // path, and any other content just closes the dialog.
                string _tagName = sender.Content.ToString();
                if (_tagName == "OK")
                {
                    // With an empty list, OK neither merges nor closes the dialog.
                    if (SourceGroupRoom.Any())
                    {
                        // A group counts as selected when at least one of its pairs is checked.
                        List<GroupMerggeRoomViewModel> roomGroupSelect = SourceGroupRoom.Where(x => x.SourceMergeRoom.Any(y => y.IsChecked)).ToList();

                        if (roomGroupSelect.Any())
                        {
                            foreach (GroupMerggeRoomViewModel itemGroupRoom in roomGroupSelect)
                            {
                                // Collects both room numbers of each checked pair in this group,
                                // so two numbers per checked pair.
                                List<string> removeRoomList = new List<string>();
                                foreach (CanMergeRoomViewModel itemSourceMergeRoom in itemGroupRoom.SourceMergeRoom)
                                {
                                    //add if checkbox is selected
                                    if (itemSourceMergeRoom.IsChecked)
                                    {
                                        roomViewModel.CanMergeRoom.SourceMergeRoom.Add(itemSourceMergeRoom);
                                        removeRoomList.Add(itemSourceMergeRoom.model.BeRoomNo);
                                        removeRoomList.Add(itemSourceMergeRoom.model.DirectRoomNo);
                                    }
                                }

                                // For each collected number, the first pair in this group whose
                                // BeRoomNo or DirectRoomNo matches is looked up and removed from
                                // the parent's collection if present. For example, with checked
                                // pair A101/A102, "A101" finds the first pair containing A101,
                                // which may be that pair or an earlier one sharing the room.
                                removeRoomList.ForEach(itemRoomNo =>
                                {
                                    CanMergeRoomViewModel itemCanMergeRoom = itemGroupRoom.SourceMergeRoom.Where(y => y.model.BeRoomNo == itemRoomNo || y.model.DirectRoomNo == itemRoomNo).FirstOrDefault();
                                    if ((itemCanMergeRoom != null) && (roomViewModel.CanMergeRoom.SourceMergeRoom != null))
                                        roomViewModel.CanMergeRoom.SourceMergeRoom.Remove(itemCanMergeRoom);
                                });


                                // Inside this loop roomGroupSelect is non-empty, so this check is
                                // always true and one MERGE entry is added per selected group.
                                if (roomGroupSelect.Any())
                                {
                                    // The entry carries the group's key as a one-item list.
                                    roomViewModel.RoomControl.Add("MERGE", new List<string>() { itemGroupRoom.GroupKey.ToString() });
                                }
                            }
                        }
                        // Runs after the selected groups are processed, and also when nothing was
                        // checked.
                        CloseControl();
                    }
                }
                else
                {
                    CloseControl();
                    //close control
                }
            }
        }

        /// <summary>
        /// EXE CUTE COMMAND : CHANGE CHECK BOX
        /// </summary>
        private void OnTouchAddCard(object o)
        {
            if (o is System.Windows.Controls.CheckBox chekbox)
            {
                if (chekbox.Tag is GroupMerggeRoomViewModel myChekbox)
                {
                    foreach (var item in myChekbox.SourceMergeRoom)
                    {
                        // IsChecked is nullable; an indeterminate (null) state unchecks every pair
                        // in the group.
                        item.IsChecked = (chekbox.IsChecked == true) ? true : false;
                    }
                }
            }
        }
        #endregion

        #region Ctor
        public MergeRoomViewModel(RoomDetail1ViewModel roomViewModel)
        {
            OnListenEnterCommand = new DelegateCommand(OnListenEnter, o => true);
            OnClickButtonCommand = new DelegateCommand(OnClickButton, o => true);
            OnTouchAddCardCommand = new DelegateCommand(OnTouchAddCard, o => true);
            // Stored after the commands are built; GetMergeRoomList reads SourceRoomModel from it,
            // so it must not be null when the search text is set.
            this.roomViewModel = roomViewModel;
        }
        #endregion
        #region Method
        /// <summary>
        /// method to fill data in sourceGroupRoom
        /// </summary>
        /// <param name="searchRoom"></param>
        public void GetMergeRoomList(string searchRoom)
        {
            SourceGroupRoom = new ObservableCollection<GroupMerggeRoomViewModel>();
            // ToLookup keeps the order in which keys first appear and the order of items within
            // each key, so groups and pairs keep the source order.
            var myDict = roomViewModel.SourceRoomModel.CanMergeRoom.ToLookup(x => x.GroupKey);

            foreach (var item in myDict)
            {
                GroupMerggeRoomViewModel groupRoom = new GroupMerggeRoomViewModel();
                // The display name is the key text itself.
                groupRoom.GroupKey = item.Key.ToString();
                groupRoom.GroupName = groupRoom.GroupKey;
                groupRoom.SourceMergeRoom = new ObservableCollection<CanMergeRoomViewModel>();

                foreach (CanMergeRoomModel itemRoom in item)
                {
                    #region Animation Search Room No
                    // The filter flags are written onto the shared model objects, so they stay set
                    // in the parent's data after the dialog closes. For example, searching "10" on
                    // BeRoomNo "A101" and DirectRoomNo "B102" sets only BeRoomIsFiltered, because
                    // the direct room is tested only when the first room fails.
                    if (!string.IsNullOrEmpty(searchRoom))
                    {
                        itemRoom.BeRoomIsFiltered = false;
                        itemRoom.DirectRoomIsFiltered = false;
                        // Case-insensitive substring match; a null room number gives a null
                        // comparison, which counts as no match.
                        if (itemRoom.BeRoomNo?.IndexOf(searchRoom, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            itemRoom.BeRoomIsFiltered = true;
                        }
                        else if (itemRoom.DirectRoomNo?.IndexOf(searchRoom, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            itemRoom.DirectRoomIsFiltered = true;
                        }
                    }
                    else
                    {
                        // An empty or null search clears both highlights on every pair.
                        itemRoom.DirectRoomIsFiltered = false;
                        itemRoom.BeRoomIsFiltered = false;

                    }
                    #endregion
                    // Each rebuild wraps the same model in a new wrapper whose IsChecked starts as
                    // false.
                    CanMergeRoomViewModel canMergeRoom = new CanMergeRoomViewModel(itemRoom);
                    groupRoom.SourceMergeRoom.Add(canMergeRoom);
                }
                SourceGroupRoom.Add(groupRoom);
            }
        }
        #endregion

        #region method private
        /// <summary>
        /// method to close the merge room control
        /// </summary>
        private void CloseControl()
        {
            // The routed command runs with a null target, so WPF routes it from the element that
            // has keyboard focus and it closes the DialogHost that contains that element.
            DialogHost.CloseDialogCommand.Execute(null, null);
        }
        #endregion
    }
    /// <summary>
    /// One row per GroupKey, holding the pairs that share that key.
    /// </summary>
    public class GroupMerggeRoomViewModel : BaseViewModel
    {
        #region Property  & Attributes
        /// <summary>
        /// List of can merge room to show in listView
        /// </summary>
        private ObservableCollection<CanMergeRoomViewModel> _sourceMergeRoom;
        public ObservableCollection<CanMergeRoomViewModel> SourceMergeRoom
        {
            get { return _sourceMergeRoom; }
            set { _sourceMergeRoom = value; OnPropertyChanged(nameof(SourceMergeRoom)); }
        }
        #endregion
        /// <summary>
        /// Key of Group room
        /// </summary>
        private string _groupKey;
        public string GroupKey
        {
            get { return _groupKey; }
            set { _groupKey = value; OnPropertyChanged(nameof(GroupKey)); }
        }
        /// <summary>
        /// text to bind in reserve merge room (intrerior..etc)
        /// </summary>
        private string _groupName;
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; OnPropertyChanged(nameof(GroupName)); }
        }
    }

    /// <summary>
    /// customize binding for MERGE ROOM MODEL
    /// </summary>
    public class CanMergeRoomViewModel : BaseViewModel
    {
        #region Property 
        /// <summary>
        /// MERGE ROOM MODEL INSTANCE
        /// </summary>
        private CanMergeRoomModel _model;
        /// <summary>
        /// use for checkBox select merge room 
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// The wrapper holds a reference to the model rather than a copy, so flag changes made
        /// through it reach the parent's list.
        /// </summary>
        public CanMergeRoomModel model
        {
            get { return _model; }
            set
            {
                _model = value; OnPropertyChanged(nameof(model));
            }
        }
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value; OnPropertyChanged(nameof(IsChecked));
            }
        }
        #endregion
        /// <summary>
        /// ctor class
        /// </summary>
        /// <param name="model"></param>
        public CanMergeRoomViewModel(CanMergeRoomModel model)
        {
            this.model = model;
        }
    }
}

/*
 * Handles merging rooms. Ticking or unticking a group entry sets IsChecked on every room of the
 * matching groups in SourceGroupRoom, and GetDataRoomDetailAsync reloads the mergeable rooms for
 * the current search number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BBA01.Models;

namespace BBA01.ViewModels.RoomDetial1
{
    /// <summary>
    /// 并房: 可并房间与按组选择
    /// </summary>
    public partial class MergeRoomViewModel
    {
        /// <summary>
        /// 组合房的组 (GroupRoomList)
        /// </summary>
        public List<GroupRoomViewModel> resultRoomList { get; set; } = new List<GroupRoomViewModel>();

        /// <summary>
        /// 选中的组
        /// </summary>
        public List<GroupRoomViewModel> SelectedRoomList { get; set; } = new List<GroupRoomViewModel>();

        /// <summary>
        /// 选中一组: 该组的房间全部选中
        /// </summary>
        public void doMergeRoomAction(GroupRoomViewModel item)
        {
            SetGroupChecked(item?.model?.groupKey, true);
        }

        public void unMergeRoomAction(GroupRoomViewModel item)
        {
            SetGroupChecked(item?.model?.groupKey, false);
        }

        private void SetGroupChecked(string groupKey, bool isChecked)
        {
            // Groups are matched by equal GroupKey. A null item gives a null key, which matches
            // only groups whose key is also null, and a null SourceGroupRoom is treated as empty.
            foreach (var group in (SourceGroupRoom ?? new System.Collections.ObjectModel.ObservableCollection<GroupMerggeRoomViewModel>()).Where(g => g.GroupKey == groupKey))
            {
                foreach (var room in group.SourceMergeRoom)
                {
                    room.IsChecked = isChecked;
                }
            }
        }

        /// <summary>
        /// 重新取可并房间 (GetCanMergeRoomList) 并按查找的房号显示
        /// </summary>
        private async Task GetDataRoomDetailAsync()
        {
            var service = roomViewModel.bba01Service;
            // The service call runs on a pool thread. After the await, the list is stored (null
            // becomes empty) before GetMergeRoomList is called with the same search number.
            var list = await Task.Run(() => service.GetCanMergeRoomList(new { roomId = roomViewModel.DetailModel?.id, roomNo = SearchRoomNo }));
            roomViewModel.SourceRoomModel.CanMergeRoom = list ?? new List<CanMergeRoomModel>();
            GetMergeRoomList(SearchRoomNo);
        }
    }
}

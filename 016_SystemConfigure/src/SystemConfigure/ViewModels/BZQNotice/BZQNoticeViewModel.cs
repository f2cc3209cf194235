/*
 * Loads rooms, floors and room types from a BBA01 service into observable collections for the
 * notice view, and sends a call or clear-message request for the rooms the user has checked. The
 * constructor creates the service, wires both commands to one handler that differs only by a flag,
 * then fills the three lists. Floors and types are loaded once; UpdateData reloads only the room
 * list. The checked state lives on each RoomViewModel, so the request reflects whatever the view
 * has toggled on the current SourceRoomList instance.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using BBA01.ViewModels;
using BN_Base.Commands;
using BN_Base.ViewModels;
using SystemConfigure.Views;

namespace SystemConfigure.ViewModels.BZQNotice
{
    public class BZQNoticeViewModel : BaseViewModel
    {
        #region Field
        //房间列表
        private ObservableCollection<RoomViewModel> _SourceRoomList;
        //楼层列表
        private ObservableCollection<RoomFloorViewModel> _SourceRoomFloors;
        //房间类型
        private ObservableCollection<RoomTypeViewModel> _SourceRoomType;
        //View
        private BZQNoticeView _view;
        //Service
        private BBA01.IServices.IBBA01Service _service;

        //呼叫
        private DelegateCommand _OnClickCallCommand;
        //清空消息
        private DelegateCommand _OnClickClearCommand;

        #endregion

        #region Property
        /// <summary>
        /// 房间列表
        /// </summary>
        public ObservableCollection<RoomViewModel> SourceRoomList
        {
            get { return _SourceRoomList; }
            // Assigns only the field; each load swaps in a whole new collection through this
            // setter rather than editing the existing one.
            set { _SourceRoomList = value; }
        }

        /// <summary>
        /// 楼层列表
        /// </summary>
        public ObservableCollection<RoomFloorViewModel> SourceRoomFloors
        {
            get { return _SourceRoomFloors; }
            set { _SourceRoomFloors = value; }
        }

        /// <summary>
        /// 房间类型
        /// </summary>
        public ObservableCollection<RoomTypeViewModel> SourceRoomType
        {
            get { return _SourceRoomType; }
            set { _SourceRoomType = value; }
        }

        /// <summary>
        /// 界面
        /// </summary>
        public BZQNoticeView view
        {
            get { return _view; }
            set { _view = value; }
        }

        /// <summary>
        /// Service
        /// </summary>
        private BBA01.IServices.IBBA01Service service
        {
            get { return _service; }
            set { _service = value; }
        }

        /// <summary>
        /// 呼叫
        /// </summary>
        public DelegateCommand OnClickCallCommand
        {
            get { return _OnClickCallCommand; }
            set { _OnClickCallCommand = value; }
        }

        /// <summary>
        /// 清空消息
        /// </summary>
        public DelegateCommand OnClickClearCommand
        {
            get { return _OnClickClearCommand; }
            set { _OnClickClearCommand = value; }
        }
        #endregion

        #region Ctor
        public BZQNoticeViewModel(BZQNoticeView view)
        {
            this.view = view;
            // The service must exist before the three loaders below run, since each of them calls
            // it.
            this.service = new BBA01Service();
            // Both commands route to OnClickCall; call sends flg 1, clear sends flg 0, and the
            // command parameter is ignored.
            this.OnClickCallCommand = new DelegateCommand(o => OnClickCall(1));
            this.OnClickClearCommand = new DelegateCommand(o => OnClickCall(0));
            this.SourceRoomList = new ObservableCollection<RoomViewModel>();
            this.SourceRoomFloors = new ObservableCollection<RoomFloorViewModel>();
            this.SourceRoomType = new ObservableCollection<RoomTypeViewModel>();

            // Each loader replaces the empty collection created above with a fresh one, which
            // stays empty when the service returns null or no items.
            GetRoomList();
            GetRoomFloorList();
            GetRoomType();
        }

        #endregion

        #region Command
        #endregion

        #region Method
        /// <summary>
        /// UI数据刷新
        /// </summary>
        public void UpdateData()
        {
            // Clear empties the current instance, then GetRoomList assigns a new one, so every
            // room comes back unchecked.
            SourceRoomList.Clear();
            GetRoomList();
        }

        /// <summary>
        /// 获取房间列表
        /// </summary>
        public void GetRoomList()
        {
            List<RoomViewModel> roomList = new List<RoomViewModel>();
            var listTmp = service.GetVoRoomList("");
            if (listTmp != null && listTmp.Count > 0)
            {
                listTmp.ForEach(r =>
                {
                    // The second argument is not stored by the constructor, and IsChecked starts
                    // false, so loaded rooms are unselected.
                    roomList.Add(new RoomViewModel(r, false));
                });
            }
            SourceRoomList = new ObservableCollection<RoomViewModel>(roomList);
        }

        /// <summary>
        /// 呼叫 (flg 1) 或清空消息 (flg 0): 所选的房间
        /// </summary>
        private void OnClickCall(int flg)
        {
            // Example: rooms with ids 5 (checked), 7 (unchecked) and 9 (checked) give roomIds [5,
            // 9], and the call button then sends { roomIds = [5, 9], flg = 1 }. With nothing
            // checked, an empty list is still sent.
            var roomIds = SourceRoomList.Where(r => r.IsChecked).Select(r => r.model.roomId).ToList();
            service.RoomCallWarning(new { roomIds, flg });
        }

        /// <summary>
        /// 查询
        /// </summary>
        private void OnClickSearch()
        {
            // Search only rebuilds the room list; floors and types are not reloaded.
            UpdateData();
        }

        /// <summary>
        /// 获取房间楼层列表
        /// </summary>
        private void GetRoomFloorList()
        {
            List<RoomFloorViewModel> roomFloorList = new List<RoomFloorViewModel>();
            var listTmp = service.GetRoomFloor();
            if (listTmp != null && listTmp.Count > 0)
            {
                listTmp.ForEach(r =>
                {
                    roomFloorList.Add(new RoomFloorViewModel(r));
                });
            }
            // Same pattern as GetRoomList: a null or empty service result yields an empty
            // collection rather than null.
            SourceRoomFloors = new ObservableCollection<RoomFloorViewModel>(roomFloorList);
        }

        /// <summary>
        /// 获取房间类型列表
        /// </summary>
        private void GetRoomType()
        {
            List<RoomTypeViewModel> roomTypeList = new List<RoomTypeViewModel>();
            var listTmp = service.GetRoomType();
            if (listTmp != null && listTmp.Count > 0)
            {
                listTmp.ForEach(r =>
                {
                    roomTypeList.Add(new RoomTypeViewModel(r));
                });
            }
            SourceRoomType = new ObservableCollection<RoomTypeViewModel>(roomTypeList);
        }
        #endregion

        #region OT
        #endregion
    }
}

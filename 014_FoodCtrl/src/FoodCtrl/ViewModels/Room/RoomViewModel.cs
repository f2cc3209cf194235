/*
 * Holds the room list shown on the room panel and reloads it from IFoodCtrlService.GetRoomList
 * whenever UpdateRoomList is called.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BN_Base.Comm;
using BN_Base.ViewModels;
using BN_Utils;
using FoodCtrl.IServices;
using FoodCtrl.Models;

namespace FoodCtrl.ViewModels.Room
{
    /// <summary>
    /// 包间面板: 各包间的送餐/呼叫数及等待时长
    /// </summary>
    public class RoomViewModel : BaseViewModel
    {
        public IFoodCtrlService foodCtrlService { get; set; }

        private ObservableCollection<RoomInfoModel> sourceRoomList = new ObservableCollection<RoomInfoModel>();
        public ObservableCollection<RoomInfoModel> SourceRoomList
        {
            get { return this.sourceRoomList; }
            set { this.SetProperty(ref this.sourceRoomList, value); }
        }

        public RoomViewModel(IFoodCtrlService foodCtrlService)
        {
            this.foodCtrlService = foodCtrlService;
        }

        /// <summary>
        /// 刷新包间列表
        /// </summary>
        public void UpdateRoomList()
        {
            try
            {
                // A whole new collection is assigned, so the setter raises change notification and
                // bindings switch to it; a null result yields an empty list.
                this.SourceRoomList = new ObservableCollection<RoomInfoModel>(this.foodCtrlService.GetRoomList(new Dictionary<string, object>()) ?? new List<RoomInfoModel>());
            }
            catch (BnException ex)
            {
                // On a BnException the previous list stays in place and the error is only logged.
                LogHelper.Error("获取包间列表失败", ex);
            }
        }
    }
}

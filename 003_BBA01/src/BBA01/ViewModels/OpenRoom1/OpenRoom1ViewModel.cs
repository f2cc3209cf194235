/*
 * Drives one room's operation panel. InitUIData loads the room's detail through the room service,
 * then fills the three observable collections the view binds to: status actions, occupancy types
 * and hand cards. It also reads the default stay hours. The listen command posts the room and its
 * plan id to the watcher channel, and the open and clean actions pass the room and this view model
 * to the service's pre-check methods. The hour stepper commands read and write the view's combo
 * box text directly. Card readers reach this class through Execute, and because nearly every
 * member dereferences roomDetailModel, InitUIData must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BBA01.Views;
using System.Collections.ObjectModel;
using DRAROTRA.Models;
using BBA01.Models;
using BN_Base;
using System.Windows;
using System.Windows.Controls;
using BBA01.Models.OpenRoom1;
using BN_Base.Commands;
using BN_Base.ViewModels;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Diagnostics;
using DRAROTRA.Common;
using BN_Utils.Utils.HandCard;
using BN_Utils;
using BN_Utils.Helpers;
using BBA01.IServices;
using DRAROTRA.IServices;

namespace BBA01.ViewModels.OpenRoom1
{
    /// <summary>
    /// 单房作业
    /// </summary>
    public partial class OpenRoom1ViewModel : BaseViewModel, IHandCardExecute
    {
        /// <summary>
        /// 房间基础数据
        /// </summary>
        private RoomDetailModel _roomDetailModel;
        /// <summary>
        /// 房间基础数据
        /// </summary>
        public RoomDetailModel roomDetailModel { get => _roomDetailModel; set => _roomDetailModel = value; }

        /// <summary>
        /// 手卡列表
        /// </summary>
        private ObservableCollection<RoomHandCardViewModel> _sourceRoomHandCard = new ObservableCollection<RoomHandCardViewModel>();
        /// <summary>
        /// 手卡列表
        /// </summary>
        public ObservableCollection<RoomHandCardViewModel> SourceRoomHandCard
        {
            // Replacing this instance raises no change notification; UpdateRoomHandCardList
            // instead clears and refills the existing collection.
            get => _sourceRoomHandCard; set => _sourceRoomHandCard = value;
        }

        /// <summary>
        /// 房态列表
        /// </summary>
        private ObservableCollection<RoomPlanViewModel> _sourceRoomPlan = new ObservableCollection<RoomPlanViewModel>();
        /// <summary>
        /// 房态列表
        /// </summary>
        public ObservableCollection<RoomPlanViewModel> SourceRoomPlan
        {
            // UpdateRoomPlanList clears and refills this list, while UpDateUI_SourceRoomPlanUIUI
            // and UpDateUI_RoomPlanConstDataUI only append to it, so their order decides the final
            // contents.
            get => _sourceRoomPlan; set => _sourceRoomPlan = value;
        }

        /// <summary>
        /// 占用列表
        /// </summary>
        private ObservableCollection<RoomOccupyViewModel> _sourceRoomCocupy = new ObservableCollection<RoomOccupyViewModel>();
        /// <summary>
        /// 占用列表
        /// </summary>
        public ObservableCollection<RoomOccupyViewModel> SourceRoomCocupy
        {
            // UpdateRoomOccTypeList clears then fills this list, whereas
            // UpDateUI_RoomOccConstDataUI appends without clearing.
            get => _sourceRoomCocupy;
            set => _sourceRoomCocupy = value;
        }

        private string _newHandCard = "";
        /// <summary>
        /// The only property here that raises OnPropertyChanged; SaveNewCade sets it when Execute
        /// receives a card without a "model" entry.
        /// </summary>
        public string NewHandCard { get => _newHandCard; set { _newHandCard = value; OnPropertyChanged(); } }

        /// <summary>
        /// 默认开房小时数-后台配置
        /// </summary>
        private int _defaultOpenHours = 0;
        /// <summary>
        /// 默认开房小时数-后台配置
        /// </summary>
        public int DefaultOpenHours
        {
            // Filled from the service's stay-hour setting during InitUIData; the setter raises no
            // change notification.
            get => _defaultOpenHours;
            set => _defaultOpenHours = value;
        }

        /// <summary>
        /// 本房是否有手卡--是否可以操作-清洁房、开房、换房，主要是用来控制开清洁房在没有选中手卡的时候应该是可选的
        /// </summary>
        private bool _isEnableClick = true;
        /// <summary>
        /// 本房是否有手卡--是否可以操作-清洁房、开房、换房，主要是用来控制开清洁房在没有选中手卡的时候应该是可选的
        /// </summary>
        public bool IsEnableClick
        {
            // UpdateRoomHandCardList sets this to true whether or not any cards were found, so the
            // value stays true.
            get => _isEnableClick;
            set => _isEnableClick = value;
        }

        /// <summary>
        /// 房号
        /// </summary>
        public string RoomNo
        {
            // RoomNo, RoomFloor and RoomType read through roomDetailModel.RoomInfo and throw
            // NullReferenceException if read before InitUIData has assigned the detail.
            get => roomDetailModel.RoomInfo.RoomNo;
        }

        /// <summary>
        /// 楼层
        /// </summary>
        public string RoomFloor
        {
            get => roomDetailModel.RoomInfo.RoomFloor;
        }

        /// <summary>
        /// 房型
        /// </summary>
        public string RoomType
        {
            get => roomDetailModel.RoomInfo.RoomType;
        }

        /// <summary>
        /// 显示手卡和拜访房间号列表  0隐藏  1显示
        /// </summary>
        public string IsShowHandList
        {
            // Reads and writes go straight to RoomInfo, so the value is shared by everything
            // holding the same RoomDetailModel, and no notification is raised here.
            get => roomDetailModel.RoomInfo.IsShowHandList;
            set => roomDetailModel.RoomInfo.IsShowHandList = value;
        }


        /// <summary>
        /// 备注
        /// </summary>
        public string RoomRemark
        {
            // The remark is stored in RoomInfo.PostRemark; the setter edits the model directly.
            get => roomDetailModel.RoomInfo.PostRemark;
            set => roomDetailModel.RoomInfo.PostRemark = value;
        }


        /// <summary>
        /// 房态、对接到watcher上，方便监听
        /// </summary>
        public DelegateCommand OnListenEnterCommand { get; set; }

        /// <summary>
        ///输入框减号点击
        /// </summary>
        public DelegateCommand OnClickSubCommand { get; set; }

        /// <summary>
        ///输入框加号点击
        /// </summary>
        public DelegateCommand OnClickPlusCommand { get; set; }

        /// <summary>
        /// 打开按钮点击
        /// </summary>
        public DelegateCommand OnOpenRoomCommand { get; set; }

        /// <summary>
        /// Each access resolves the singleton from IOCer again; the empty setter discards any
        /// assignment.
        /// </summary>
        private IBBA01Service service { get { return IOCer.Instance.GetSingleton<IBBA01Service>(); } set { } }
        private IBAA01Service baaService { get { return IOCer.Instance.GetSingleton<IBAA01Service>(); } set { } }


        /// <summary>
        /// 此房间的页面对象
        /// </summary>
        private OpenRoom1View _view;
        /// <summary>
        /// 此房间的页面对象
        /// </summary>
        public OpenRoom1View view
        {
            // Assigned at the end of the constructor; the command lambdas use the constructor
            // parameter of the same name rather than this property.
            get => _view;
            set => _view = value;
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="view">此房间的页面对象</param>
        public OpenRoom1ViewModel(OpenRoom1View view)
        {
            //房态、对接到watcher上，方便监听
            this.OnListenEnterCommand = new DelegateCommand((e) =>
            {
                Debug.WriteLine("[-->RoomPlanViewModel.OnListenEnterCommand]" + roomDetailModel.RoomInfo.RoomNo);

                // The payload carries the whole room detail under "roomDetailModel" and the room's
                // plan id under "state", and WatcherHelper.Notify publishes it under
                // OpenRoom1Helper.ROOM_STATE.
                Dictionary<string, object> entityInfo = new Dictionary<string, object>();
                entityInfo["roomDetailModel"] = roomDetailModel;
                entityInfo["state"] = roomDetailModel.RoomInfo.RoomPlanId;
                WatcherHelper.Notify(OpenRoom1Helper.ROOM_STATE, entityInfo);

            });


            OnOpenRoomCommand = new DelegateCommand(async (e) =>
            {
                // The command parameter is ignored; the pre-check receives the current room detail
                // and this view model.
                await service.DoOpenPreCheck(roomDetailModel, this);
            });

            OnClickSubCommand = new DelegateCommand((e) =>
            {
                Debug.WriteLine("[-->" + "OnClickSubCommand" + "]");
                // Null or non-numeric text leaves the box unchanged, and values below 1 are not
                // decremented, so this path never goes below 0: "3" becomes "2", while "0" stays
                // "0".
                if (view.ComboBoxHoursValue.Text == null)
                {
                    return;
                }
                int currHour;
                if (!int.TryParse(view.ComboBoxHoursValue.Text, out currHour))
                {
                    return;
                }
                if (currHour < 1)
                {
                    return;
                }
                currHour = currHour - 1;
                view.ComboBoxHoursValue.Text = currHour.ToString();
            });

            OnClickPlusCommand = new DelegateCommand((e) =>
            {
                Debug.WriteLine("[-->" + "OnClickPlusCommand" + "]");
                if (view.ComboBoxHoursValue.Text == null)
                {
                    return;
                }
                int currHour;
                // Same parsing rule as the minus button, but there is no upper bound check, so "8"
                // becomes "9".
                if (!int.TryParse(view.ComboBoxHoursValue.Text, out currHour))
                {
                    return;
                }
                currHour = currHour + 1;
                view.ComboBoxHoursValue.Text = currHour.ToString();
            });

            this.view = view;

        }

        /// <summary>
        /// 更新当前房间的房态标签信息
        /// </summary>
        public void UpdateRoomPlanList()
        {
            Debug.WriteLine("UpdateRoomPlanList");
            // Clearing first makes this the reset point for the status list, since the other two
            // loaders in InitUIData only append after it.
            _sourceRoomPlan.Clear();
            // Count is read without a null check, so the service must return a list, possibly
            // empty.
            List<RoomPlanViewModel> allViewModelList = service.GetRoomPlanViewModel(roomDetailModel);
            Debug.WriteLine("UpdateRoomPlanList" +"rs="+ allViewModelList.Count);

            //将获取到的房态列表赋值给view层对应属性
            foreach (var item in allViewModelList)
            {
                _sourceRoomPlan.Add(item);
            }
            return;
        }

        /// <summary>
        /// 更新当前房间的占用列表信息
        /// </summary>
        public void UpdateRoomOccTypeList()
        {
            Debug.WriteLine("UpdateRoomOccTypeList");
            _sourceRoomCocupy.Clear();
            
            // Where throws on a null source, so the service must return a sequence; the filter is
            // lazy and runs only as the foreach enumerates it.
            var allOccTypePlanList = service.GetRoomOccTypeListViewModel(roomDetailModel);
            //双床没有什么意义 给用户添加转移只会导致误操作 故去掉
            var OccTypePlanList_Filter = allOccTypePlanList.Where(item => item.OccCode != "D");
            //将获取到的占用列表列表赋值给view层对应属性
            foreach (var item in OccTypePlanList_Filter)
            {
                _sourceRoomCocupy.Add(item);
            }
            return;
        }

        /// <summary>
        /// 更新当前房间的手卡列表
        /// </summary>
        private async void UpdateRoomHandCardList()
        {
            Debug.WriteLine("UpdateRoomHandCardList");
            // The list is cleared before the await, so it shows empty while the request is
            // pending; being async void, InitUIData does not wait for this method or see its
            // exceptions.
            _sourceRoomHandCard.Clear();

            string roomId = roomDetailModel.RoomInfo.RoomId;

            ParamModel model = new ParamModel();
            Dictionary<string, object> dicData = new Dictionary<string, object>();
            dicData["RoomId"] = roomId;
            model.dicData = dicData;

            var result = await baaService.GetHandCardDetailByRoomId(model);
            // A null result or a null Order leaves the list empty; otherwise each order entry
            // becomes one unselected row keyed by HandCardCode.
            if (result != null)
            {
                if (result.Order != null)
                {
                    foreach (var itemModel in result.Order)
                    {
                        _sourceRoomHandCard.Add(new RoomHandCardViewModel() { HandCard = itemModel.HandCardCode, IsSelected = false });
                    }
                }
            }

            //获取有没有手卡，以下几个功能取消有没有手卡都可以显示
            if (_sourceRoomHandCard.Count < 1)
            {
                // Both branches assign true, so the card count does not affect IsEnableClick.
                IsEnableClick = true;
            }
            else
            {
                IsEnableClick = true;

            }

        }

        /// <summary>
        /// 点击清洁按钮
        /// </summary>
        public async void CleanRoomFunc(object obj)
        {
            Debug.WriteLine("[StartToScanCarCommad-->" + roomDetailModel.RoomInfo.RoomNo + "]");

            string LogInfoStr = string.Format("打开{0}房间的预检界面结束", RoomNo);
            DRAROTRA.Models.ApiLogEntity apiLog = DRAROTRA.Common.ExceptionLog.WriteLog(DRAROTRA.Common.EnumComcode.M6004, LogInfoStr, this.GetType().Name);
            // The entry's types value picks the level: 0 goes to the error log and any other value
            // to the info log; a null entry skips logging but still runs the pre-check.
            if (apiLog != null)
            {
                if (apiLog.types == 0)
                {
                    LogHelper.ELog(apiLog.Content);
                }
                else
                {
                    LogHelper.ILog(apiLog.Content);
                }
            }
            // obj is unused; the clean pre-check, like the open command, gets the room detail and
            // this view model.
            await service.DoOpenCleanRoomPreCheck(roomDetailModel, this);
        }


        /// <summary>
        /// 指定房间初始化
        /// </summary>
        public void InitUIData(string roomId)
        {
            //1、根据房间id获取房间相关信息
            roomDetailModel = service.GetRoomDetailModelByRoomId(roomId);

            //2、房间号
            view.room_room_no.Text = roomDetailModel.RoomInfo.RoomNo;
            //房间的方案
            UpdateRoomPlanList();
            //3、渲染当前楼层的房态操作列表
            UpDateUI_SourceRoomPlanUIUI();

            //4、渲染当前楼层的房间状态标签列表
            UpDateUI_RoomPlanConstDataUI();

            //更细房间开房的时长组合框
            UpdateUI_RoomOpenDataItemUI();

            //渲染当前房间的占用操作列表
            UpdateRoomOccTypeList();

            //渲染当前楼层的手卡列表
            UpdateRoomHandCardList();
        }

        /// <summary>
        /// 为操作列表提供数据
        /// </summary>
        private async void UpDateUI_SourceRoomPlanUIUI()
        {
            // Being async void, this returns to InitUIData at the first await that does not
            // complete at once, so UpDateUI_RoomPlanConstDataUI's entries can reach
            // _sourceRoomPlan before the ones added below.
            string roomPlanDetJson = "";
            ParamModel paramModel = new ParamModel();
            //将param 传入获取
            Dictionary<string, object> dicData = new Dictionary<string, object>();
            dicData["RoomId"] = _roomDetailModel.RoomInfo.RoomId;
            paramModel.dicData = dicData;


            //测试数据
            roomPlanDetJson = GetMockData.GetRoomPlanUIData();
            // The request carries the room id plus the JSON string from GetMockData under "Data",
            // and the reply's BnServerData.Order supplies the action entries.
            dicData["Data"] = roomPlanDetJson;
            paramModel.dicData = dicData;
            //接口未对接调用测试json数据
            var JtestModel = await IOCer.Instance.GetSingleton<IBAA01Service>().GetRoomPlanTestData(paramModel);

            // i counts every entry, skipped ones included, so the entries at zero-based positions
            // 4 and 5 are dropped: with seven entries, positions 0 to 3 and 6 are added, five in
            // all.
            int i = 0;
            // JtestModel and BnServerData are dereferenced without checks; only a null Order is
            // tolerated.
            if (JtestModel.BnServerData.Order != null)
            {
                foreach (var item in JtestModel.BnServerData.Order)
                {
                    if (i == 4)//跳转watcher添加标签
                    {
                        i++;
                        continue;
                    }
                    if (i == 5)//跳转watcher换房
                    {
                        i++;
                        continue;
                    }
                    i++;
                    // Each kept entry is copied field by field into a new RoomPlanViewModel before
                    // being appended.
                    _sourceRoomPlan.Add(new RoomPlanViewModel() { CMD = item.CMD, Description = item.Description, Iconface = item.Iconface, IsEnable = item.IsEnable, IsSelsect = item.IsSelsect });
                }
            }


            return;
        }

        /// <summary>
        /// 加载所有操作列表控件常量数据
        /// </summary>
        private void UpDateUI_RoomPlanConstDataUI()
        {
            Debug.WriteLine("[-->" + "UpDateUI_RoomPlanConstDataUI" + "]");
            //查询所有的可变操作列表数据
            List<RoomPlanViewModel> allViewModelList = OpenRoom1Helper.GetAllViewModel();
            // Appends without clearing, so these constant entries follow whatever
            // UpdateRoomPlanList has already placed in the list.
            foreach (var item in allViewModelList)
            {
                _sourceRoomPlan.Add(item);
            }
            return;
        }

        /// <summary>
        /// 加载所有占用列表控件常量数据
        /// </summary>
        private void UpDateUI_RoomOccConstDataUI()
        {
            Debug.WriteLine("UpDateUI_RoomOccConstDataUI");
            // Unlike UpdateRoomOccTypeList, this fetches the full occupancy set without a room and
            // does not clear first, so running both would leave two batches in the list.
            var allOccTypePlanList = service.GetAllRoomOccTypeListViewModel();
            //双床没有什么意义 给用户添加转移只会导致误操作 故去掉
            var OccTypePlanList_Filter = allOccTypePlanList.Where(item => item.OccCode != "D");
            //将获取到的占用列表列表赋值给view层对应属性
            foreach (var item in OccTypePlanList_Filter)
            {
                _sourceRoomCocupy.Add(item);
            }
            return;
        }

        /// <summary>
        /// 加载所有组合框控件常量数据
        /// </summary>
        private void UpdateUI_RoomOpenDataItemUI()
        {
            Debug.WriteLine("[-->" + "UpdateUI_RoomOpenDataItemUI" + "]");
            // Only DefaultOpenHours is set here; the combo box text that the stepper commands edit
            // is not changed by this method.
            int hour = service.GetStayHourConfig();
            DefaultOpenHours = hour;

        }

        /// <summary>
        /// 键盘--输入事件
        /// </summary>
        /// <param name="e"></param>
        private void SaveNewCade(string e)
        {
            Debug.WriteLine("[-->" + "SaveNewCade" + "]");
            // Assigning through the property raises OnPropertyChanged, so the bound new-card field
            // updates.
            NewHandCard = e;
        }

        /// <summary>
        /// Without a "model" key the dictionary must hold "handCard": a missing key throws
        /// KeyNotFoundException, and a non-string value becomes null. With a "model" key the value
        /// must be a HandCardDetailModel, or the cast throws. Every path that completes returns
        /// true.
        /// </summary>
        public bool Execute(Dictionary<string, object> parameters)
        {
            //读卡器读到的手牌: 开房的新手牌
            if (!parameters.ContainsKey("model"))
            {
                SaveNewCade(parameters["handCard"] as string);
                return true;
            }
            DRAROTRA.Models.HandCardDetailModel model = ((HandCardDetailModel)parameters["model"]);
            // IsCheck becomes true when the card equals this room's RoomHand. It becomes false
            // when the card differs and RoomHand is "00". In any other case it is left as it was:
            // for example, RoomHand "05" with card "07" does not change IsCheck.
            if(model.HandCardCode == _roomDetailModel.RoomHand )
            {
                model.IsCheck = true;
            }
            if (model.HandCardCode != _roomDetailModel.RoomHand && _roomDetailModel.RoomHand== "00")
            {
                model.IsCheck = false;
            }
            return true;
        }
    }
}

/*
 * Backs a staff-assignment window: it loads service categories and available staff from the
 * service, holds the user's room, card, staff and count selections, and submits them as one
 * assignment order. The constructor creates every bound collection and then, on a worker thread,
 * fills the service-category list and the four staff lists; each service callback hands its
 * collection changes to the UI dispatcher. GetJsServiceItemList fills the item list for one
 * category id when it is called. On submit, the selections are validated on the UI thread and
 * AssignOrder is sent on a worker thread. A successful order closes the view, and a failure shows
 * a warning.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using BN_Base.Commands;
using BN_Base.Dto;
using BN_Base.IServices;
using BN_Base.IServices.BNBaseService;
using BN_Base.Comm;
using RoomModel = BN_Base.Model.JsAppoint.JsRoomModel;
using BN_Base.Model.JsAssign;
using BN_Base.Views;

namespace BN_Base.ViewModels.JsAssign
{
    /// <summary>
    ///     管家指派
    /// </summary>
    public partial class JsAssignViewModel : BaseViewModel
    {
        /// <summary>
        /// Category rows shown for selection; filled only through the dispatcher by
        /// GetJsServiceItemTypeList.
        /// </summary>
        private ObservableCollection<ItemTypeViewModel> _sourceItemType;

        /// <summary>
        /// Item rows for a chosen category; GetJsServiceItemList appends to it without clearing.
        /// </summary>
        private ObservableCollection<ItemViewModel> _sourceItem;
        /// <summary>
        ///     服务项目大类 绑定源
        /// </summary>
        public ObservableCollection<ItemTypeViewModel> SourceItemType
        {
            get { return _sourceItemType; }
            set
            {
                _sourceItemType = value;
                RaisePropertyChanged("SourceItemType");
            }
        }

        /// <summary>
        ///     服务项目 绑定源
        /// </summary>
        public ObservableCollection<ItemViewModel> SourceItem
        {
            get { return _sourceItem; }
            set
            {
                _sourceItem = value;
                RaisePropertyChanged("SourceItem");
            }
        }

        #region 可用管家

        /// <summary>
        /// The four staff lists are split by each staff record's workTypeId in GetStaffTypeList and
        /// are rebuilt from empty on each call.
        /// </summary>
        private ObservableCollection<JsStaffInfoViewModel> _sourceStaffNo_D;
        /// <summary>
        ///     配专  绑定源
        /// </summary>
        public ObservableCollection<JsStaffInfoViewModel> SourceStaffNo_D
        {
            get { return _sourceStaffNo_D; }
            set
            {
                _sourceStaffNo_D = value;
                RaisePropertyChanged("SourceStaffNo_D");
            }
        }

        private ObservableCollection<JsStaffInfoViewModel> _sourceStaffNo_X;
        /// <summary>
        ///     洗衣 绑定源
        /// </summary>
        public ObservableCollection<JsStaffInfoViewModel> SourceStaffNo_X
        {
            get { return _sourceStaffNo_X; }
            set
            {
                _sourceStaffNo_X = value;
                RaisePropertyChanged("SourceStaffNo_X");
            }
        }

        private ObservableCollection<JsStaffInfoViewModel> _sourceStaffNo_C;
        /// <summary>
        ///     送餐 绑定源
        /// </summary>
        public ObservableCollection<JsStaffInfoViewModel> SourceStaffNo_C
        {
            get { return _sourceStaffNo_C; }
            set
            {
                _sourceStaffNo_C = value;
                RaisePropertyChanged("SourceStaffNo_C");
            }
        }

        private ObservableCollection<JsStaffInfoViewModel> _sourceStaffNo_J;
        /// <summary>
        ///     机电 绑定源
        /// </summary>
        public ObservableCollection<JsStaffInfoViewModel> SourceStaffNo_J
        {
            get { return _sourceStaffNo_J; }
            set
            {
                _sourceStaffNo_J = value;
                RaisePropertyChanged("SourceStaffNo_J");
            }
        }

        #endregion

        private ItemTypeViewModel _selectItemType;
        /// <summary>
        ///     选择服务项目大类
        /// </summary>
        public ItemTypeViewModel SelectItemType
        {
            get { return _selectItemType; }
            set
            {
                _selectItemType = value;
                RaisePropertyChanged("SelectItemType");
            }
        }

        private ItemViewModel _selectItem;
        /// <summary>
        ///     选择服务项目
        /// </summary>
        public ItemViewModel SelectItem
        {
            get { return _selectItem; }
            set
            {
                _selectItem = value;
                RaisePropertyChanged("SelectItem");
            }
        }

        /// <summary>
        /// Set from the constructor argument only in mode 1; otherwise it starts null until the
        /// view binds a value. It is sent as roomNo on submit.
        /// </summary>
        private string roomNo;//房间号
        public string RoomNo
        {
            get { return roomNo; }
            set
            {
                roomNo = value;
                RaisePropertyChanged("RoomNo");
            }
        }

        private string cardNo;//卡号
        public string CardNo
        {
            get { return cardNo; }
            set
            {
                cardNo = value;
                RaisePropertyChanged("CardNo");
            }
        }

        /// <summary>
        /// Requested count paired with StaffNo_D; when it is above zero, submit requires a
        /// StaffNo_D selection.
        /// </summary>
        private int _LmanCount;//配专数量
        public int LmanCount
        {
            get { return _LmanCount; }
            set
            {
                _LmanCount = value;
                RaisePropertyChanged("LmanCount");
            }
        }

        /// <summary>
        /// Requested count paired with StaffNo_X; when it is above zero, submit requires a
        /// StaffNo_X selection.
        /// </summary>
        private int _LwomanCount;//洗衣数量
        public int LwomanCount
        {
            get { return _LwomanCount; }
            set
            {
                _LwomanCount = value;
                RaisePropertyChanged("LwomanCount");
            }
        }

        /// <summary>
        /// Requested count paired with StaffNo_C; when it is above zero, submit requires a
        /// StaffNo_C selection.
        /// </summary>
        private int _LotherCount;//送餐数量
        public int LotherCount
        {
            get { return _LotherCount; }
            set
            {
                _LotherCount = value;
                RaisePropertyChanged("LotherCount");
            }
        }

        /// <summary>
        /// Selected staff number for the first group. Submit treats null, empty or "0" as no
        /// selection.
        /// </summary>
        private string staffNo_D;
        public string StaffNo_D
        {
            get { return staffNo_D; }
            set
            {
                staffNo_D = value;
                RaisePropertyChanged("StaffNo_D");
            }
        }

        private string staffNo_X;
        public string StaffNo_X
        {
            get { return staffNo_X; }
            set
            {
                staffNo_X = value;
                RaisePropertyChanged("StaffNo_X");
            }
        }

        private string staffNo_C;
        public string StaffNo_C
        {
            get { return staffNo_C; }
            set
            {
                staffNo_C = value;
                RaisePropertyChanged("StaffNo_C");
            }
        }

        /// <summary>
        /// Selected staff number for the fourth group. Unlike the other three, no count is checked
        /// against it before submitting; it is passed through as-is.
        /// </summary>
        private string staffNo_J;
        public string StaffNo_J
        {
            get { return staffNo_J; }
            set
            {
                staffNo_J = value;
                RaisePropertyChanged("StaffNo_J");
            }
        }

        /// <summary>
        /// Starts true and is cleared only while an order is being sent, so a bound submit control
        /// cannot start a second order meanwhile.
        /// </summary>
        private bool _isEnableClick = true;
        /// <summary>
        ///     是否允许提交。
        /// </summary>
        public bool IsEnableClick
        {
            get { return _isEnableClick; }
            set
            {
                _isEnableClick = value;
                RaisePropertyChanged("IsEnableClick");
            }
        }

        /// <summary>
        ///     服务接口
        /// </summary>
        private IBNBaseService bnbaseService { get; set; }

        /// <summary>
        ///     添加事项命令
        /// </summary>
        public DelegateCommand OnClickPlusCommand { get; set; }
        /// <summary>
        ///     移除事项命令
        /// </summary>
        public DelegateCommand OnClickSubCommand { get; set; }
        /// <summary>
        ///     监听回车命令
        /// </summary>
        public DelegateCommand OnListenEnterCommand { get; set; }
        /// <summary>
        ///     提交指派命令
        /// </summary>
        public DelegateCommand OnClickSubmitCommand { get; set; }
        /// <summary>
        /// 视图对象
        /// </summary>
        public JsAssignView view { get; set; }
        /// <summary>
        /// Only the value 1 changes behaviour, by copying the roomNo argument into RoomNo; 2 and
        /// any other value leave RoomNo unset.
        /// </summary>
        public int mode { get; set; }
        #region 构造函数
        /// <summary>
        ///     构造函数
        /// </summary>
        public JsAssignViewModel(JsAssignView view, int mode, string roomNo = null)
        {
            // The view is kept because plusItem, subItem and submit work directly on its controls
            // and methods.
            this.view = view;
            this.mode = mode;
            bnbaseService = new BNBaseService();

            OnClickPlusCommand = new DelegateCommand(plusItem);
            OnClickSubCommand = new DelegateCommand(subItem);
            OnListenEnterCommand = new DelegateCommand(OnListenEnterFunc);
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmitFunc);

            // All bound collections exist before the background load starts, so the loaders never
            // add to a null collection.
            SourceStaffNo_D = new ObservableCollection<JsStaffInfoViewModel>();
            SourceStaffNo_X = new ObservableCollection<JsStaffInfoViewModel>();
            SourceStaffNo_C = new ObservableCollection<JsStaffInfoViewModel>();
            SourceStaffNo_J = new ObservableCollection<JsStaffInfoViewModel>();
            SourceItemType = new ObservableCollection<ItemTypeViewModel>();
            SourceItem = new ObservableCollection<ItemViewModel>();

            switch (this.mode)
            {
                case 1: this.RoomNo = roomNo; break;//来源于临时会议通知、日编、周编报事件
                case 2: break;
            }

            // Both loads run off the UI thread, so the window can open before the service answers.
            // Their UI updates therefore have to go through the dispatcher.
            Task.Run(() =>
            {
                GetJsServiceItemTypeList();
                GetStaffTypeList();
            });
        }
        #endregion

        #region 服务项目大类
        /// <summary>
        ///     获取事项大类列表
        /// </summary>
        public void GetJsServiceItemTypeList()
        {
            // The reply is read as a dictionary-like object. A false "success" adds nothing, and
            // any parsing or cast exception is only written to the console.
            bnbaseService.GetJsServiceItemTypeList(obj =>
            {
                try
                {
                    var itemTypeList = new List<ItemTypeViewModel>();

                    if ((bool)obj["success"])
                    {
                        // Each "data" entry must expose name and id members. A missing member
                        // throws inside the dispatcher call, and the outer catch logs that
                        // exception.
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            foreach (dynamic v in obj["data"])
                            {
                                // The category view model gets this instance, which lets it call
                                // back into the owning view model.
                                var itemType = new ItemTypeViewModel(this)
                                {
                                    Name = v.name.ToString(),
                                    Id = v.id.ToString()
                                };
                                itemTypeList.Add(itemType);
                            }
                        }));

                        // Parsed rows are added in a second dispatcher pass, so SourceItemType
                        // grows only after the whole reply has been read.
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            foreach (var itemType in itemTypeList)
                            {
                                SourceItemType.Add(itemType);
                            }
                        }));
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            });
        }

        #endregion

        #region 服务项目
        /// <summary>
        ///     获取服务项目
        /// </summary>
        public void GetJsServiceItemList(string typeId)//根据服务项目大类的Id去获取相应的服务项目
        {
            // Same reply handling as the category list: rows are parsed first, then added in a
            // separate dispatcher call, and failures are only logged to the console.
            bnbaseService.GetJsServiceItemList(typeId, obj =>
            {
                try
                {
                    var itemList = new List<ItemViewModel>();

                    if ((bool)obj["success"])
                    {
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            foreach (dynamic v in obj["data"])
                            {
                                var item = new ItemViewModel
                                {
                                    Name = v.name.ToString(),
                                    Id = v.id.ToString()
                                };
                                itemList.Add(item);
                            }
                        }));

                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            foreach (var item in itemList)
                            {
                                // Rows are appended after any existing ones. Calling this for two
                                // category ids in a row leaves both sets of items in SourceItem.
                                SourceItem.Add(item);
                            }
                        }));
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            });
        }
        #endregion

        /// <summary>
        /// 获取配专、洗衣、送餐类型的管家人员
        /// </summary>
        public void GetStaffTypeList()
        {
            // Unlike the category calls, GetCanDoStaffList returns its result directly and blocks
            // the calling thread; the constructor runs it inside Task.Run.
            var service = bnbaseService;
            // The logged-in user's code is sent as userName; if no user is set, the
            // null-conditional operator sends null instead of throwing.
            var data = new
            {
                userName = Common.userInfo?.code
            };
            var ret = service.GetCanDoStaffList(data);
            // A null reply or a null staff list leaves the four lists untouched, including
            // whatever an earlier call put there.
            if (ret?.staffList != null)
            {
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    // Clearing first means a repeated load replaces the lists instead of adding
                    // duplicate entries.
                    SourceStaffNo_D.Clear();
                    SourceStaffNo_X.Clear();
                    SourceStaffNo_C.Clear();
                    SourceStaffNo_J.Clear();
                    foreach (var child in ret.staffList)
                    {
                        // Only the codes "0" to "3" are placed; a record with any other workTypeId
                        // is dropped. For example, workTypeId "1" goes to SourceStaffNo_X.
                        switch (child.workTypeId)//根据fcJstPositionId来判断是哪种类型的管家
                        {
                            case "0"://配专
                                // CommonUse is true only when iswork equals 1, so 0, 2 or any
                                // other value gives false.
                                SourceStaffNo_D.Add(new JsStaffInfoViewModel(this)
                                {
                                    StaffNo = child.staffNo,
                                    StaffName = child.name,
                                    CommonUse = child.iswork == 1,
                                    cardNo = child.cardno
                                });
                                break;
                            case "1"://洗衣
                                SourceStaffNo_X.Add(new JsStaffInfoViewModel(this)
                                {
                                    StaffNo = child.staffNo,
                                    StaffName = child.name,
                                    CommonUse = child.iswork == 1,
                                    cardNo = child.cardno
                                });
                                break;
                            case "2"://送餐
                                SourceStaffNo_C.Add(new JsStaffInfoViewModel(this)
                                {
                                    StaffNo = child.staffNo,
                                    StaffName = child.name,
                                    CommonUse = child.iswork == 1,
                                    cardNo = child.cardno
                                });
                                break;
                            case "3":    //机电
                                SourceStaffNo_J.Add(new JsStaffInfoViewModel(this)
                                {
                                    StaffNo = child.staffNo,
                                    StaffName = child.name,
                                    CommonUse = child.iswork == 1,
                                    cardNo = child.cardno
                                });
                                break;
                        }
                    }
                }));
            }
        }

        private void plusItem(object d)//添加事项
        {
            // The limit is measured by the number of children in the Grid that contains the plus
            // button. When that button is not inside a Grid, a click does nothing.
            var a = view.Plus_command.Parent as Grid;
            if (a != null)
            {
                var j = a.Children.Count;
                // Adding is refused once the Grid holds more than 15 children; with exactly 15,
                // view.plusItem still runs.
                if (j > 15)
                {
                    MessageBox.Show("受理人不足", " 警告 ", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    view.plusItem();
                }
            }
        }

        private void subItem(object d)//删除事项
        {
            // The view itself removes the row; this view model keeps no state about the rows.
            view.subItem();
        }

        /// <summary>
        ///  监听回车
        /// </summary>
        public void OnListenEnterFunc(object obj)
        {
        }

        /// <summary>
        ///     提交指派 
        /// </summary>
        public async void OnClickSubmitFunc(object obj)
        {
            try
            {
                // Each check applies only when its count is positive. For example, LmanCount 2
                // with StaffNo_D "0" shows the message and stops, while LmanCount 0 with no
                // selection passes.
                if ((string.IsNullOrEmpty(StaffNo_D) || StaffNo_D == "0") && LmanCount > 0)
                {
                    MessageBox.Show("请选择配专，不能为空。");
                    return;
                }
                if ((string.IsNullOrEmpty(StaffNo_X) || StaffNo_X == "0") && LwomanCount > 0)
                {
                    MessageBox.Show("请选择洗衣，不能为空。");
                    return;
                }
                if ((string.IsNullOrEmpty(StaffNo_C) || StaffNo_C == "0") && LotherCount > 0)
                {
                    MessageBox.Show("请选择送餐，不能为空。");
                    return;
                }

                // Cleared before the ItemIds() call and the send, and set back after the awaited
                // task returns.
                IsEnableClick = false;//是否能点击

                // The item ids are read from the view on the UI thread, before the worker starts,
                // because the worker cannot touch view controls.
                List<string> itemIds = view.ItemIds();
                // LoadStaffList catches its own exceptions, so this await returns normally even
                // when the order fails, and IsEnableClick is restored.
                await Task.Run(() => { LoadStaffList(itemIds); });

                IsEnableClick = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private bool CheckField()
        {
            bool valid = true;

            return valid;
        }

        private bool CheckRoomNo(string d)
        {
            return true;
        }

        private List<RoomModel> GetRoomInfoEx(string d)
        {
            return null;
        }

        private JSStaffDetail GetStaffDetail(string d)
        {
            var staffDto = new JSStaffDetail();

            return staffDto;
        }

        private void ShowErrMsg(string msg)
        {
        }

        private void ShowStaffInfo()
        {
        }

        private void LoadStaffList(List<string> itemIds)
        {
            try
            {
                // The whole selection goes out as one anonymous object. itemId is null when no
                // item is selected, and the counts are sent even when they are zero.
                bnbaseService.AssignOrder(new
                {
                    roomNo = RoomNo,
                    cardNo = CardNo,
                    itemId = SelectItem?.Id,
                    itemIds,
                    staffNo_D = StaffNo_D,
                    staffNo_X = StaffNo_X,
                    staffNo_C = StaffNo_C,
                    staffNo_J = StaffNo_J,
                    manCount = LmanCount,
                    womanCount = LwomanCount,
                    otherCount = LotherCount
                });
                // The view closes only when AssignOrder returns without throwing. The call goes
                // through the dispatcher because this method runs on a worker thread.
                Application.Current.Dispatcher.Invoke(() => view.OnCloseFunc());
            }
            catch (Exception e)
            {
                // On failure the window stays open with the entered values, and the exception text
                // is shown to the user on the UI thread.
                Application.Current.Dispatcher.Invoke(() => MessageBox.Show(e.Message, " 警告 ", MessageBoxButton.OK, MessageBoxImage.Warning));
            }
        }
    }
}

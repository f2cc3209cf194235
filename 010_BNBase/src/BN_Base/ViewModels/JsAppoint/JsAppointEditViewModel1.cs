/*
 * View model behind an appointment edit window: it holds the form's bound fields, fills selection
 * lists through bnbaseService, validates the form and posts a new or edited reservation order.
 * Before the window is used, the constructor sets view and creates the lists, and the caller
 * assigns bnbaseService. After that, InitAppointTime builds the date list, labelling each day with
 * an hour derived from that day's reservation rows. LoadStaffData fills the staff list for
 * SelectDate. Choosing an appointment type switches which buttons show, and the staff and item
 * dialogs feed StaffId, ItemId and the head counts. On submit, the fields are checked in a fixed
 * order, copied into a dictionary and sent, and the window closes when the call returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.Model.JsAppoint;
using BN_Base.Views;
using BN_Utils;

namespace BN_Base.ViewModels.JsAppoint
{
    public partial class JsAppointEditViewModel1 : BaseViewModel
    {
        #region 私有字段

        /// <summary>
        /// These bound collections are created in the constructor before anything else runs, and
        /// later code clears or refills them rather than expecting fresh instances.
        /// </summary>
        private ObservableCollection<AppointTimeViewModel> _sourceAppointTime;
        private ObservableCollection<AppointRoomViewModel> _sourceAppointRoom;
        private ObservableCollection<AppointDateViewModel> _sourceDate;
        private ObservableCollection<AppointTypeViewModel> _sourceAppointType;
        private ObservableCollection<JsAppointStaffViewModel> _sourceAppointStaff;

        /// <summary>
        /// Backing field for SelectedAppointType, whose setter also drives the three visibility
        /// strings and clears item data.
        /// </summary>
        private AppointTypeViewModel _sltAppointType;

        private string name;
        private string phone;
        private bool isMan;
        private bool isWoman;
        private bool isSendMsg;

        /// <summary>
        /// These hold Visibility names as strings ("Visible" or "Collapsed"); in this file only the
        /// SelectedAppointType setter assigns them.
        /// </summary>
        private string isShowType5;
        private string isShowType1;
        private string _isShowItem;

        private string _selectDate;
        private string _appointTime;

        /// <summary>
        /// The three counts are summed into AppointNum after the staff dialog is confirmed and
        /// zeroed when an item is picked; submit validation reads them, and they are sent as
        /// juniorNum, jobNum and unlimitedStaffNum.
        /// </summary>
        private int _womanCount;
        private int _manCount;
        private int _otherCount;

        private string _staffNo;
        private string _staffName;
        private string _remark;
        private int _appointNum;

        private string infoId;
        private string staffId;
        private string orderId;
        private string orderType;
        /// <summary>
        /// Decides whether OnSendAppointData calls the edit or the add service and whether
        /// appointId is included.
        /// </summary>
        private bool isEditFlg;
        private string itemId;
        private string _itemName;
        private string itemTypeId;

        /// <summary>
        /// Replaced by the full result in LoadStaffData, and by a one-entry list when a staff
        /// member is chosen in OnSelectStaff.
        /// </summary>
        private List<JsAppointStaffModel> _staffList;

        #endregion

        #region 公共属性
        /// <summary>
        /// 时间段数据
        /// </summary>
        public ObservableCollection<AppointTimeViewModel> SourceJsAppointTime
        {
            get => _sourceAppointTime;
            set => SetProperty(ref _sourceAppointTime, value);
        }

        /// <summary>
        /// 房间区域数据
        /// </summary>
        public ObservableCollection<AppointRoomViewModel> SourceAppointRoom
        {
            get => _sourceAppointRoom;
            set => SetProperty(ref _sourceAppointRoom, value);
        }

        /// <summary>
        /// 下一周数据
        /// </summary>
        public ObservableCollection<AppointDateViewModel> SourceDate
        {
            get => _sourceDate;
            set => SetProperty(ref _sourceDate, value);
        }

        /// <summary>
        /// 预约类型数据
        /// </summary>
        public ObservableCollection<AppointTypeViewModel> SourceAppointType
        {
            get => _sourceAppointType;
            set => SetProperty(ref _sourceAppointType, value);
        }

        /// <summary>
        /// 所选班次数据
        /// </summary>
        public ObservableCollection<JsAppointStaffViewModel> SourceAppointStaff
        {
            get => _sourceAppointStaff;
            set => SetProperty(ref _sourceAppointStaff, value);
        }

        /// <summary>
        /// 所选时间段
        /// </summary>
        public AppointTimeViewModel SelectedTime { get; set; }

        /// <summary>
        /// 所选预约类型
        /// </summary>
        public AppointTypeViewModel SelectedAppointType
        {
            get
            {
                return this._sltAppointType;
            }
            set
            {
                // The value is stored and notified first, so the switch below reads the new type
                // through the property.
                SetProperty<AppointTypeViewModel>(ref _sltAppointType, value);

                // A null type yields a null code and falls to default, which hides all three
                // buttons.
                switch (SelectedAppointType?.Code)
                {
                    //店内类型
                    case "1":
                        // 道具按钮
                        IsShowType1 = "Visible";
                        // 技师选择按钮
                        IsShowType5 = "Collapsed";
                        IsShowItem = "Collapsed";
                        // Switching to type 1 drops any item chosen earlier, so submit's item
                        // check for type 1 starts from empty.
                        ItemId = string.Empty;
                        Dispatcher.CurrentDispatcher.Invoke(() =>
                        {
                            // Writes the backing field, not ItemName, so this reset raises no
                            // change notification; it falls back to an empty string when the
                            // resource is missing or not a string.
                            _itemName = (Application.Current.TryFindResource(ResourceToken.SelectItem) as string)
                                        ?? string.Empty;
                        });
                        ItemTypeId = string.Empty;
                        break;
                    //商务预约类型
                    case "5":
                        // 商务按钮
                        IsShowType5 = "Visible";
                        // Type 5 leaves ItemId, ItemName and ItemTypeId as they were;
                        // OnSendAppointData sends typeFrom empty for every type but 1.
                        IsShowType1 = "Collapsed";
                        IsShowItem = "Collapsed";
                        break;
                    default:
                        // 商务按钮
                        IsShowType5 = "Collapsed";
                        IsShowType1 = "Collapsed";
                        IsShowItem = "Collapsed";
                        break;

                }
            }
        }

        /// <summary>
        /// 联系人
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                SetProperty<string>(ref this.name, value);
            }
        }

        /// <summary>
        /// 电话
        /// </summary>
        public string Phone
        {
            get
            {
                return this.phone;
            }
            set
            {
                SetProperty<string>(ref this.phone, value);
            }
        }

        /// <summary>
        /// 性别：男
        /// </summary>
        public bool IsMan
        {
            get
            {
                return this.isMan;
            }
            set
            {
                SetProperty<bool>(ref this.isMan, value);
            }
        }

        /// <summary>
        /// 性别：女
        /// </summary>
        public bool IsWoman
        {
            get
            {
                return this.isWoman;
            }
            set
            {
                SetProperty<bool>(ref this.isWoman, value);
            }
        }

        /// <summary>
        /// 是否发送短信(默认自动发送)
        /// </summary>
        public bool IsSendMsg
        {
            get
            {
                return this.isSendMsg;
            }
            set
            {
                SetProperty<bool>(ref this.isSendMsg, value);
            }
        }

        /// <summary>
        /// 商务预约按钮
        /// </summary>
        public string IsShowType5
        {
            get { return isShowType5; }
            set { SetProperty(ref isShowType5, value); }
        }

        /// <summary>
        /// 道具按钮
        /// </summary>
        public string IsShowType1
        {
            get { return isShowType1; }
            set { SetProperty(ref isShowType1, value); }
        }

        /// <summary>
        /// 道具按钮
        /// </summary>
        public string IsShowItem
        {
            get { return _isShowItem; }
            set { SetProperty(ref _isShowItem, value); }
        }

        /// <summary>
        /// 预约时间(日期)
        /// </summary>
        public string SelectDate
        {
            get
            {
                return this._selectDate;
            }
            set
            {
                SetProperty<string>(ref this._selectDate, value);
            }
        }
        /// <summary>
        /// 预约时间(hh:mm:ss)
        /// </summary>
        public string AppointTime
        {
            get
            {
                return this._appointTime;
            }
            set
            {
                SetProperty<string>(ref this._appointTime, value);
            }
        }

        /// <summary>
        /// 第一女职预约数
        /// </summary>
        public int WomanCount
        {
            get
            {
                return this._womanCount;
            }
            set
            {
                SetProperty<int>(ref this._womanCount, value);
            }
        }

        /// <summary>
        /// 第一男职预约数
        /// </summary>
        public int ManCount
        {
            get
            {
                return this._manCount;
            }
            set
            {
                SetProperty<int>(ref this._manCount, value);
            }
        }

        /// <summary>
        /// 不限预约数
        /// </summary>
        public int OtherCount
        {
            get
            {
                return this._otherCount;
            }
            set
            {
                SetProperty<int>(ref this._otherCount, value);
            }
        }

        /// <summary>
        /// 员工编号
        /// </summary>
        public string StaffNo
        {
            get { return _staffNo; }
            set { SetProperty(ref _staffNo, value); }
        }

        /// <summary>
        /// 指定员工
        /// </summary>
        public string StaffName
        {
            get
            {
                return _staffName;
            }
            set
            {
                SetProperty(ref _staffName, value);
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get
            {
                return _remark;
            }
            set
            {
                SetProperty(ref _remark, value);
            }
        }

        /// <summary>
        /// 预约的客人数量
        /// </summary>
        public int AppointNum
        {
            get
            {
                return _appointNum;
            }
            set
            {
                SetProperty(ref _appointNum, value);
            }
        }

        /// <summary>
        /// 选中预约的信息ID
        /// </summary>
        public string InfoId
        {
            get
            {
                return this.infoId;
            }
            set
            {
                SetProperty<string>(ref this.infoId, value);
            }
        }

        /// <summary>
        /// 选中预约的客人ID
        /// </summary>
        public string StaffId
        {
            get
            {
                return staffId;
            }
            set
            {
                SetProperty(ref staffId, value);
            }
        }

        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId
        {
            get { return orderId; }
            set { SetProperty(ref orderId, value); }
        }

        /// <summary>
        /// 预约类型
        /// </summary>
        public string OrderType
        {
            get { return orderType; }
            set { SetProperty(ref orderType, value); }
        }
        /// <summary>
        /// 修改标识
        /// </summary>
        public bool IsEditFlg
        {
            get { return isEditFlg; }
            set { SetProperty(ref isEditFlg, value); }
        }
        /// <summary>
        /// 道具id
        /// </summary>
        public string ItemId
        {
            get {
                return itemId;
            }
            set {
                SetProperty(ref itemId, value);
            }
        }

        /// <summary>
        /// 道具名称
        /// </summary>
        public string ItemName
        {
            get { return _itemName; }
            set
            {
                SetProperty(ref _itemName, value);
            }
        }

        public string ItemTypeId
        {
            get { return itemTypeId; }
            set { SetProperty(ref itemTypeId, value); }
        }

        public List<JsAppointStaffModel> StaffList
        {
            get
            {
                return this._staffList;
            }
            set
            {
                SetProperty<List<JsAppointStaffModel>>(ref this._staffList, value);
            }
        }

        #endregion

        #region 公共字段

        /// <summary>
        /// Used as snackbar host, dialog owner, dispatcher for the save call and the window closed
        /// after saving, so it must not be null.
        /// </summary>
        public JsAppointEditView1 view { get; set; }

        /// <summary>
        /// The constructor does not assign this, so it must be set before InitAppointTime,
        /// LoadStaffData or submit, all of which call through it.
        /// </summary>
        public IBNBaseService bnbaseService { get; set; }
        #endregion

        #region 命令

        /// <summary>
        /// 命令：提交事项
        /// </summary>
        public DelegateCommand OnClickSubmitCommand { get; set; }

        /// <summary>
        /// 命令：选择班次
        /// </summary>
        public DelegateCommand OnSelectStaffCommand { get; set; }

        /// <summary>
        /// 命令：选择道具
        /// </summary>
        public DelegateCommand OnSelectItemCommand { get; set; }

        #endregion

        #region 构造方法
        /// <summary>
        /// Collections are created before commands are wired so bindings and later Clear calls
        /// never meet null; each command maps to a private handler below.
        /// </summary>
        public JsAppointEditViewModel1(JsAppointEditView1 view, string title, string orderId)
        {
            #region 初始化属性
            //时间段
            SourceJsAppointTime = new ObservableCollection<AppointTimeViewModel>();
            //房间区域
            SourceAppointRoom = new ObservableCollection<AppointRoomViewModel>();
            //下一周
            SourceDate = new ObservableCollection<AppointDateViewModel>();
            //预约类型
            SourceAppointType = new ObservableCollection<AppointTypeViewModel>();
            //班次列表
            SourceAppointStaff = new ObservableCollection<JsAppointStaffViewModel>();

            this.view = view;
            this.OrderId = orderId;

            #endregion

            #region 初始化命令
            //提交订单
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmitAppoint);
            //选择班次
            OnSelectStaffCommand = new DelegateCommand(OnSelectStaff);
            //选择道具
            OnSelectItemCommand = new DelegateCommand(OnSelectItem);
            #endregion
        }

        #endregion


        #region 初始化时间段
        /// <summary>
        /// 初始化时间段
        /// </summary>
        /// <param name="orderList"></param>
        public void InitAppointTime(object orderList)
        {

            //	受基本情报参数中“最早预约时间” ：当前时间+最早预约时间之前的时间段会显示（如上午11点）
            var day7 = DateProcess.LoadWeekData();
            // Cleared first so calling this again rebuilds the week instead of appending to it.
            SourceDate.Clear();
            // Today's label is only used to decide below whether the time list is replaced or
            // cleared.
            var firstTime = CheckDateAppoint(orderList, DateTime.Now.ToString("yyyy-MM-dd"));
            foreach (var day in day7)
            {
                // CheckDateAppoint returns null for days without reservations, and concatenating
                // null leaves Name unchanged; otherwise the name gains a suffix such as "（12时）".
                SourceDate.Add(new AppointDateViewModel()
                {
                    Code = day.Code,
                    Name = day.Name + CheckDateAppoint(orderList, day.Code),
                    IsSelected = day.IsSelected
                });
            }

            // Both branches leave SourceJsAppointTime empty; the first assigns a new collection
            // through the setter and raises a change, the second empties the existing one in
            // place.
            if (firstTime != null)
            {
                SourceJsAppointTime = new ObservableCollection<AppointTimeViewModel>();
            }
            else
            {
                SourceJsAppointTime.Clear();
            }


            // Defaults to the first day returned; an empty week list would throw here.
            SelectDate = day7[0].Code;

            // Cleared so submit rejects the form until a time is picked again.
            AppointTime = string.Empty;



        }
        #endregion

        #region  判断当前日期是否有预约时段
        /// <summary>
        /// 判断当前日期是否有预约时段
        /// </summary>
        /// <param name="orderList"></param>
        /// <param name="s_date"></param>
        /// <returns></returns>
        private string CheckDateAppoint(object orderList, string s_date)
        {
            var application = Application.Current ?? throw new InvalidOperationException();
            // A null from GetReserveList (after a BnException) or a result of another type both
            // become null here and are treated as no reservations.
            var result = GetReserveList(s_date) as List<JsAppointModel>;
            if (result == null || result.Count == 0)
            {
                return null;
            }

            // Added to the current time as minutes below, so it shifts the earliest hour that can
            // be offered.
            int appTime = Type1StartTime;


            var model = CalendarRows(result);

            // Each row's day is parsed through ToString and int.Parse, so a non-numeric day throws
            // FormatException; minDay is the earliest day across all rows.
            int minDay = model.Select(t => int.Parse(t.day.ToString())).Min();
            // This compares strings: only the date equal to the earliest row day gets the "next
            // hour from now" label, all others the branch below.
            if (s_date == model.Select(t => t.day).Min())
            {
                //获取最小时速
                int Hour = DateTime.Now.Add(new TimeSpan(0, appTime, 0)).Hour;
                //获取所有时间
                int[] Ho;

                #region 判断条件
                if (model.Max(t => int.Parse(t.endHour.ToString())) == 24)
                {
                    // Ho holds the start hours of the rows on the earliest day.
                    Ho = model.Where(t => int.Parse(t.day.ToString()) == minDay).Select(t => (int)int.Parse(t.startHour.ToString())).ToArray();
                }
                else
                {

                    Ho = model.Where(t => int.Parse(t.day.ToString()) == minDay).Select(t => (int)int.Parse(t.startHour.ToString())).ToArray();
                }
                #endregion
                ////选择当前时间大的适合可访问的时间
                int? Hono = (from m in Ho where m >= Hour orderby m descending select (int?)m).Min();
                // Hono is the smallest start hour at or after Hour; the ordering does not affect
                // Min. Example: now 10:20 with 60 minutes added gives Hour 11; starts 9, 12 and 15
                // give "（12时）".
                if (Hono != null)
                {
                    return $"（{Hono}时）";
                }
                else
                {
                    // When no start hour is left, the label uses the largest end hour of any row.
                    // Example: Hour 23, starts 9 and 12, end hours up to 21 give "（21时）".
                    return $"（{model.Max(t => int.Parse(t.endHour.ToString()))}时）";
                }
            }
            //需要返回取最大的
            else
            {
                //找到当前时间段的最大时间
                var houMax = model.Where(t => int.Parse(t.day.ToString()) == minDay).Max(t => int.Parse(t.endHour.ToString()));
                // For other dates, an end hour of 24 on the earliest day shows the earliest start
                // hour, otherwise the latest. Example: rows starting at 8 and 14 ending at 24 give
                // "（8时）", and ending at 20 give "（14时）".
                if (houMax == 24)
                {
                    return $"（{model.Where(t => int.Parse(t.day.ToString()) == minDay).Min(t => int.Parse(t.startHour.ToString()))}时）";
                }
                else
                {
                    return $"（{model.Where(t => int.Parse(t.day.ToString()) == minDay).Max(t => int.Parse(t.startHour.ToString()))}时）";
                }
            }
        }

        #endregion

        #region 初始化班次列表
        /// <summary>
        /// 初始化班次列表
        /// </summary>
        public void InitSourceAppointStaff() => LoadStaffData();


        /// <summary>
        /// 初始化班次列表(原版本)
        /// </summary>
        private async void LoadStaffData()
        {
            // The first delegate does the load; the second, which empties SourceAppointStaff, is
            // passed to Execute as well. Being async void, callers cannot await completion.
            await bnbaseService.Execute(delegate
            {
                // Queries by store and SelectDate, so SelectDate should already be set, as
                // InitAppointTime does.
                var result = bnbaseService.GetStaffList(new { storeId = Common.storeId, date = SelectDate });
                if (result?.stafflist != null)
                {
                    // The mapping sets only staffId, Number and Name, so QCCode, SortNo and
                    // IsTeacher copied below carry the model's default values.
                    var lst = result.stafflist.Select(s => new JsAppointStaffModel { staffId = s.staffId, Number = s.staffNo, Name = s.staffName }).ToList();
                    StaffList = lst;
                    // Rows are appended here without clearing; every loaded staff member starts
                    // selected.
                    Dispatcher.CurrentDispatcher.Invoke(() =>
                    {
                        foreach (JsAppointStaffModel staffModel in StaffList)
                        {
                            SourceAppointStaff.Add(new JsAppointStaffViewModel()
                            {
                                Code = staffModel.Number,
                                QCCode = staffModel.QCCode,
                                SortNo = staffModel.SortNo,
                                Name = staffModel.Name,
                                IsTeacher = staffModel.IsTeacher,
                                IsSelected = true,
                            });
                        }

                        return;
                    });
                }
                else
                {
                    // A null response or a null stafflist shows the request-failed message and
                    // leaves StaffList as it was.
                    ShowErrMsg(Application.Current.TryFindResource(ResourceToken.DataRequestFailed) as string);
                }
            }, delegate
            {
                SourceAppointStaff.Clear();
            });
        }

        public object GetReserveList(string date)
        {
            try
            {
                // The raw service result is returned as object; CheckDateAppoint casts it to a
                // list of reservation models.
                var data1 = bnbaseService.GetReserveList(new { storeId = Common.storeId, date });
                return data1;
            }
            catch (BnException ex)
            {
                // Only BnException is caught: the server message is shown and null returned, while
                // other exceptions reach the caller.
                var err = string.Format(Application.Current.TryFindResource(ResourceToken.ServerError) as string ?? null, ex.Message);
                ShowErrMsg(err);
                return null;
            }
        }
        #endregion

        #region 回调处理
        /// <summary>
        /// 显示错误信息
        /// </summary>
        /// <param name="msg"></param>
        private void ShowErrMsg(string msg)
        {
            // Requires view to be set, since the snackbar lives on it; the same method also shows
            // the save-success message.
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                SnackbarTools.ShowTip(msg, view.jsAppointSnackeBar);
            });
        }
        #endregion

        #region 命令的处理

        #region +初始化预约类型
        /// <summary>
        /// 初始化预约类型
        /// </summary>
        private async void InitAppointType()
        {
            // Loads appointment type codes through the service; the list is rebuilt inside the
            // dispatcher call so repeated loads do not duplicate entries.
            await bnbaseService.Execute(delegate
            {
                //API：取得类型数据列表
                var response = bnbaseService.GetSysCode(new { type = "AppointType" });

                //API调用是否成功
                if (response != null)
                {
                    var lstData = response;
                    Dispatcher.CurrentDispatcher.Invoke(delegate
                    {
                        SourceAppointType.Clear();
                        //排除房间预约
                        foreach (Model.SysInfoCodeModel appointTypeModel in lstData.Where(aType => !aType.code.Equals("8")))
                        {
                            SourceAppointType.Add(new AppointTypeViewModel
                            {
                                Code = appointTypeModel.code,
                                Name = appointTypeModel.vals
                            });
                        }
                    });
                }
                else
                {
                    ShowErrMsg(Application.Current.TryFindResource(ResourceToken.DataRequestFailed) as string);
                }
            });
        }
        #endregion

        /// <summary>
        /// 手动预约、保存预约数据
        /// </summary>
        /// <param name="obj"></param>
        private async void OnClickSubmitAppoint(object obj)
        {
            // Most checks below share this one generic data-format message.
            var applicationResource = Application.Current.TryFindResource(ResourceToken.DataFormatError) as string;

            // Checks run in this order and stop at the first failure, showing one message each.
            if (string.IsNullOrEmpty(SelectDate))
            {
                ShowErrMsg(applicationResource);
                return;
            }

            if (string.IsNullOrEmpty(AppointTime))
            {
                ShowErrMsg(applicationResource);
                return;
            }

            if (AppointNum <= 0)
            {
                ShowErrMsg(applicationResource);
                return;
            }

            if (AppointNum != 0)
            {
                // A phone number is required once any head count is set. Example: ManCount 1 with
                // a blank phone is rejected.
                if (string.IsNullOrWhiteSpace(this.Phone) && (this.WomanCount != 0 || this.ManCount != 0 || this.OtherCount != 0))
                {
                    ShowErrMsg(Application.Current.TryFindResource(ResourceToken.DataFormatError) as string);
                    return;
                }
            }

            // DateTime.Parse throws FormatException on text it cannot read; a time-only string is
            // placed on today's date, so "14:00:00" entered at 15:00 is rejected.
            if (DateTime.Parse(AppointTime) <= DateTime.Now)
            {
                ShowErrMsg(Application.Current.TryFindResource("DateValidMsg") as string);
                return;
            }

            // Null remarks are allowed; anything over 100 characters is rejected.
            if (Remark != null && Remark.Length > 100)
            {
                ShowErrMsg(Application.Current.TryFindResource("RemarkMaxMsg") as string);
                return;
            }

            // Tested before the code comparisons below, which dereference SelectedAppointType.
            if (SelectedAppointType == null)
            {
                ShowErrMsg(applicationResource);
                return;
            }

            // Except for code "8", the form needs some head count or a chosen staff member. Only
            // the literal "0" counts as no staff, so a null StaffId passes.
            if (SelectedAppointType.Code != "8" && (WomanCount == 0 && ManCount == 0 && OtherCount == 0) && StaffId == "0")
            {
                ShowErrMsg(Application.Current.TryFindResource(ResourceToken.PlsChoosePersonScheduling) as string);
                return;
            }

            // For type 1 an item is needed when all counts are zero or the phone is blank.
            // Example: counts 0 and ItemId "" fails; ManCount 2 with a phone passes without an
            // item.
            if (SelectedAppointType.Code == "1" && ((WomanCount == 0 && ManCount == 0 && OtherCount == 0) || string.IsNullOrWhiteSpace(this.Phone)) && (string.IsNullOrEmpty(ItemId) || ItemId == "0"))
            {
                ShowErrMsg(Application.Current.TryFindResource(ResourceToken.ChoosePropsMsg) as string);
                return;
            }

            // Not awaited, so this handler returns as soon as the send has started.
            OnSendAppointData();
        }

        /// <summary>
        /// 发送预约请求
        /// </summary>
        private async void OnSendAppointData()
        {
            var data = new Dictionary<string, object>();
            data.Add("shopId", Common.storeId);
            // A selected slot wins over the free-typed time. Example: SelectDate plus " " plus a
            // slot code "10:00"; with no slot code, AppointTime is sent as entered.
            data.Add("appointDate", string.IsNullOrEmpty(SelectedTime?.Code) ? AppointTime : SelectDate + " " + SelectedTime.Code);
            if (IsEditFlg)
            {
                data.Add("appointId", InfoId);
            }
            data.Add("appointName", Name);
            data.Add("phone", Phone);
            data.Add("remarks", Remark);
            // Gender codes: "1" when IsMan, else "2" when IsWoman, else "3".
            data.Add("gender", (bool)IsMan == true ? "1" : ((bool)IsWoman == true ? "2" : "3"));
            data.Add("typeId", this.SelectedAppointType.Code);
            // Both operator values are null when Common.userInfo is null.
            data.Add("operator", Common.userInfo?.name);
            data.Add("operatorId", Common.userInfo?.staffId);
            data.Add("appointNum", AppointNum);
            data.Add("unlimitedStaffNum", OtherCount);
            data.Add("jobNum", ManCount);
            data.Add("juniorNum", WomanCount);
            data.Add("isMessage", IsSendMsg == true ? "1" : "0");
            // typeFrom carries ItemTypeId only for type 1, and typeFromId carries StaffId only for
            // type 5; other types send empty and "0".
            data.Add("typeFrom", SelectedAppointType.Code != "1" ? string.Empty : ItemTypeId);
            data.Add("typeFromId", this.SelectedAppointType.Code != "5" ? "0" : StaffId);
            data.Add("productId", ItemId);
            // An empty order id is sent as "0".
            data.Add("orderId", string.IsNullOrEmpty(OrderId) ? "0" : OrderId);
            // One record repeats the totals and head counts already sent at the top level.
            data.Add("viewRecord", new List<AppointRecordModel>
            {
                new AppointRecordModel()
                {
                    Num = AppointNum,
                    UnlimitedNum = OtherCount,
                    JobNum = ManCount,
                    JuniorNum = WomanCount
                }
            });

            // The service call runs inside Invoke on the window's own dispatcher, so it executes
            // on that window's thread.
            await this.bnbaseService.Execute((Func<dynamic>)(() => ((Window)this.view).Dispatcher.Invoke<dynamic>((Func<dynamic>)(() =>
            {
                // Chooses edit or add by IsEditFlg; if either call throws, the success message and
                // the close below are skipped.
                if (IsEditFlg)
                    bnbaseService.EditReserveOrder(data);
                else
                    bnbaseService.AddNewReserveOrder(data);
                {
                    // Runs only after the service call returned normally: it shows the success
                    // text and closes the window.
                    Dispatcher.CurrentDispatcher.Invoke(delegate
                    {
                        {
                            ShowErrMsg(Application.Current.TryFindResource("SaveSuccess") as string);
                            //确认完成后修改查询时间 (预约列表在本窗口关闭后刷新)
                            ((Window)this.view).Close();
                        }
                    });
                }
                // The dynamic result is null; nothing here reads it.
                return null;
            }))));
        }

        /// <summary>
        /// 命令处理：选择班次(变更班次接口)
        /// </summary>
        /// <param name="obj"></param>
        private void OnSelectStaff(object obj)
        {
            var dic = new Dictionary<string, object>();
            dic.Add("staffList", StaffList);
            dic.Add("shopId", Common.storeId);

            // Modal dialog owned by the edit window, opened with the current StaffNo.
            var editStaff = new StaffSearchView("指定技师", StaffNo) { Owner = view };
            if (editStaff.ShowDialog() == true)
            {
                // Only on OK is the total recomputed. Example: ManCount 1, WomanCount 2,
                // OtherCount 0 give AppointNum 3.
                AppointNum = ManCount + WomanCount + OtherCount;
            }

            // Runs whatever the dialog returned, as long as it exposes a staff number.
            if (!string.IsNullOrEmpty(editStaff.staffNo))
            {
                StaffList = null;
                // StaffList becomes a single-entry list holding the chosen staff member.
                StaffList = new List<JsAppointStaffModel> { new JsAppointStaffModel { staffId = editStaff.staffId, Number = editStaff.staffNo, Name = editStaff.staffName } };
                foreach (JsAppointStaffViewModel item in SourceAppointStaff)
                {
                    // Only rows whose Code equals the chosen number stay selected; all others are
                    // deselected.
                    item.IsSelected = StaffList.Any(x => x.Number == item.Code);
                }
                StaffNo = editStaff.staffNo;
                StaffName = editStaff.staffName;
                // StaffId is checked against "0" on submit and sent as typeFromId for type 5.
                this.StaffId = editStaff.staffId;
            }
        }

        /// <summary>
        /// 命令处理：选择道具
        /// </summary>
        /// <param name="obj"></param>
        private void OnSelectItem(object obj)
        {
            // The item dialog receives the current StaffId and ItemId.
            var addWindoItemSelectView = new JsAppointItemView(StaffId, ItemId);
            ((Window)addWindoItemSelectView).Owner = (Window)view;
            ((Window)addWindoItemSelectView).ShowInTaskbar = false;
            ((Window)addWindoItemSelectView).ShowDialog();
            // When no item comes back, ItemId, the counts and AppointNum keep their earlier
            // values.
            if (string.IsNullOrEmpty(addWindoItemSelectView.itemId))
                return;
            ItemId = addWindoItemSelectView.itemId;
            ItemName = addWindoItemSelectView.itemName;
            // The counts are zeroed once an item is picked, so for type 1 the submit check then
            // relies on ItemId.
            ManCount = 0;
            WomanCount = 0;
            OtherCount = 0;
            // Example: dialog type "AC" gives "3"; any other value, null included, gives "1". This
            // is sent as typeFrom for type 1.
            this.ItemTypeId = addWindoItemSelectView.typeId == "AC" ? "3" : "1";
            // Within this branch the expression yields 1; an item id of "0" leaves AppointNum
            // unchanged.
            if (ItemId != "0")
                AppointNum = ItemId == "0" ? 2 : 1;
        }
        #endregion
    }
}

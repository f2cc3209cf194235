/*
 * Runs a WPF dialog that assigns a room, an attendance type and staff to one appointment order.
 * The constructor loads the order detail synchronously through the service, then fills the room
 * list and, unless Gid is "6", the attendance-type list on background tasks that hand their
 * results back to the UI thread through the dispatcher. User actions arrive as DelegateCommands.
 * Choosing an item fills ItemId, ItemName, InfoId and SnackeColor, and choosing a room fills
 * InputRoomNo. OnOpenRoom and OnSubmit check these values and send them to the service, closing
 * the view with DialogResult true when the returned Code is "0". Staff options are rebuilt from
 * fixed lists by InitSourceAppointStaff according to ManCount, WomanCount and OtherCount, and the
 * commands and asynchronous callbacks all read and write the same public properties.
 */
using BN_Base.Commands;
using BN_Base.Dto;
using BN_Base.IServices;
using BN_Base.Model.JsAppoint;
using BN_Base.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;

namespace BN_Base.ViewModels.JsAppoint
{
    public partial class JsAppointAssignViewModel : BaseViewModel
    {
        /// <summary>
        /// Order detail loaded in the constructor; when the service returns null an empty
        /// AppointOrderDetailRes is used instead, so later reads of RezArm, Gid or WorkItemId run
        /// against an object rather than null.
        /// </summary>
        public AppointOrderDetailRes AppointDetail { get; set; }
        /// <summary>
        /// Every room returned by the service, with the A/B reserve flags already computed; only a
        /// filtered subset of it is appended to AppointDetail.Rooms.
        /// </summary>
        public ObservableCollection<JsRoomModel> SourceRoom { get; set; }
        public ObservableCollection<AppointTypeViewModel> SourceAppointType { get; set; }
        public ObservableCollection<AppointStaffViewModel> SourceAppointStaff { get; set; }

        public string OrderId { get; set; }

        /// <summary>
        /// Starts true so the popup is open when the dialog appears; OnClickPop with "2" and
        /// SelectAppointItem close it.
        /// </summary>
        public bool IsPopupOpen { get; set; } = true;

        /// <summary>
        /// Visibility values kept as the strings "Visible" and "Collapsed"; OnClickPop always sets
        /// these two to opposite values, so the room list and the room input are not shown together
        /// after it runs.
        /// </summary>
        public string IsVisRoomList { get; set; }
        public string IsVisRoomInput { get; set; }

        public JsRoomModel SelectRoom { get; set; }

        public string IsShowType5 { get; set; }
        public string IsShowType1 { get; set; }

        /// <summary>
        /// Selection counters used as toggles: ToggleAssignCount leaves at most one of the three
        /// nonzero, and ManCount can also be 2, which InitSourceAppointStaff treats as a separate
        /// mode.
        /// </summary>
        public int WomanCount { get; set; }
        public int ManCount { get; set; }
        public int OtherCount { get; set; }

        public bool IsOnWorking { get; set; } = true;

        public string InputRoomNo { get; set; }

        /// <summary>
        /// Alternative to InputRoomNo; OnSubmit accepts a dialog where either of the two is filled.
        /// </summary>
        public string ChgRoomNo { get; set; }

        public string ItemId { get; set; }

        public string ItemName { get; set; }

        public string InfoId { get; set; }

        /// <summary>
        /// Sent as strCodeName; OnListenEnter turns both null and the option "不選擇" into an empty
        /// string.
        /// </summary>
        public string SnackeColor { get; set; }

        /// <summary>
        /// Stays true unless the constructor finds a preassigned staff member on the order, in
        /// which case it is set to false.
        /// </summary>
        public bool IsAllInChecked { get; set; } = true;
        /// <summary>
        /// Set to false when InitSourceAppointStaff runs with ManCount 2; none of the methods here
        /// set it back to true.
        /// </summary>
        public bool IsEnableType { get; set; } = true;

        /// <summary>
        /// Staff sent with OnOpenRoom and OnSubmit. Depending on where it was filled, it holds a
        /// StaffJobId (RealnameCreateId, JsGetInfoBackByOrderId) or a StaffId
        /// (RealnameCreateStaffId, the change-assign response).
        /// </summary>
        public string AssignStaffId { get; set; }

        public string AssignStaffNo { get; set; }


        public AppointTypeViewModel SelectedAppointType { get; set; }
        public JsAppointAssignView AssignView { get; set; }
        /// <summary>
        /// Resolved in the constructor from ServiceLocator under the key "BNBaseService"; every
        /// server call in this class goes through it.
        /// </summary>
        public IBNBaseService bnbaseService { get; set; }


        /// <summary>
        /// All of these are created in the constructor, each wrapping the private handler of the
        /// same name without the Command suffix.
        /// </summary>
        public DelegateCommand OnClickPopCommand { get; set; }
        public DelegateCommand OnSubmitCommand { get; set; }
        public DelegateCommand OnSelectItemCommand { get; set; }
        public DelegateCommand OnListenEnterCommand { get; set; }
        public DelegateCommand OnOpenRoomCommand { get; set; }
        public DelegateCommand OnCancelCommand { get; set; }

        public DelegateCommand OnChgAssignNoCommand { get; set; }
        /// <summary>
        /// The steps run in a fixed order: commands first, then the service, then the order detail,
        /// which every later block reads. The room list and the type list are filled by background
        /// tasks, so AppointDetail.Rooms and SourceAppointType can still be filling after the
        /// constructor returns.
        /// </summary>
        public JsAppointAssignViewModel(JsAppointAssignView v, string orderId)
        {
            // commands
            OnClickPopCommand = new DelegateCommand(this.OnClickPop);
            OnSubmitCommand = new DelegateCommand(this.OnSubmit);
            OnSelectItemCommand = new DelegateCommand(this.OnSelectItem);
            OnListenEnterCommand = new DelegateCommand(this.OnListenEnter);
            OnOpenRoomCommand = new DelegateCommand(this.OnOpenRoom);
            OnCancelCommand = new DelegateCommand(this.OnCancel);
            OnChgAssignNoCommand = new DelegateCommand(this.OnChgAssignNo);


            this.AssignView = v;
            // Must be resolved before the next line, which makes the first service call.
            bnbaseService = ServiceLocator.Current.GetService<IBNBaseService>("BNBaseService");
            OrderId = orderId;
            // The order id is passed wrapped in an anonymous object with a single orderId member.
            AppointDetail = bnbaseService.GetAppointOrderDetail(new { orderId }) ?? new AppointOrderDetailRes();

            // 取得包廂資料
            #region 取得房間列表
            Task.Run(async () =>
            {
                // The request runs on a thread-pool task, and the result is applied inside
                // Dispatcher.Invoke because collections and view state bound to WPF controls are
                // changed on the UI thread.
                var result = await bnbaseService.CallztJsGetRoomList();
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    var model = result.Content.Datas;
                    foreach (var m in model)
                    {
                        // ARitem "RezLined" gives AReserve "1", a null ARitem gives "2", and any
                        // other value gives "". ARezExists is "1" only for "RezLined". The B
                        // fields follow the same rule with "RezLinedB", so BRitem "X" yields
                        // BReserve "" and BRezExists "".
                        m.AReserve = m.ARitem == "RezLined" ? "1" : m.ARitem == null ? "2" : "";
                        m.BReserve = m.BRitem == "RezLinedB" ? "1" : m.BRitem == null ? "2" : "";
                        m.ARezExists = m.ARitem == "RezLined" ? "1" : "";
                        m.BRezExists = m.BRitem == "RezLinedB" ? "1" : "";
                    }
                    SourceRoom = new ObservableCollection<JsRoomModel>(model);
                    var roomList = new ObservableCollection<JsRoomModel>();
                    //根據各線房間初始化搜尋
                    if (string.IsNullOrEmpty(AppointDetail.RezArm))
                    {
                        roomList = new ObservableCollection<JsRoomModel>(SourceRoom.Where(p => p.Available == "1"));

                    }
                    else
                    {
                        if (AppointDetail.RezArm == "A")
                        {
                            roomList = new ObservableCollection<JsRoomModel>(SourceRoom.Where(p => p.AReserve == "2" && p.Available == "1"));
                        }
                        else if (AppointDetail.RezArm == "B")
                        {
                            roomList = new ObservableCollection<JsRoomModel>(SourceRoom.Where(p => p.BReserve == "2" && p.Available == "1"));
                        }

                    }
                    //包廂選項
                    var roomcount = roomList.Count();
                    // Appends the filtered rooms in order and keeps entries already present in
                    // AppointDetail.Rooms.
                    for (int i = 0; i < roomcount; i++)
                    {
                        AppointDetail.Rooms.Add(roomList[i]);
                    }

                }));
            });
            #endregion
            //綁定出勤方式下拉
            #region 綁定出勤方式下拉

            v.sltGuest.SelectedIndex = 0;
            // Created empty here so the background lookup in the else branch can add to this same
            // instance.
            SourceAppointType = new ObservableCollection<AppointTypeViewModel>();
            // For Gid "6" the types come from the fixed list below and no server call is made;
            // every other Gid loads them from CallztJsGetItemType.
            if (AppointDetail.Gid == "6")
            {
                SourceAppointType = new ObservableCollection<AppointTypeViewModel>
                {
                    new AppointTypeViewModel { AWorkItemId = "1", AWorkItemName = "人名出勤" },
                    new AppointTypeViewModel { AWorkItemId = "13", AWorkItemName = "单指定" },
                    new AppointTypeViewModel { AWorkItemId = "14", AWorkItemName = "双指定" },
                    new AppointTypeViewModel { AWorkItemId = "19", AWorkItemName = "421指定" },
                    new AppointTypeViewModel { AWorkItemId = "24", AWorkItemName = "单点指定" },
                    new AppointTypeViewModel { AWorkItemId = "34", AWorkItemName = "双点指定" },
                    new AppointTypeViewModel { AWorkItemId = "44", AWorkItemName = "421点指定" },
                    new AppointTypeViewModel { AWorkItemId = "9", AWorkItemName = "自由鐘客專用" }
                };
                // Id "1" is the first entry of the list above, so this selects that entry.
                SelectedAppointType = SourceAppointType.FirstOrDefault(p => p.AWorkItemId == "1");

            }
            else
            {
                // A blank placeholder; the background callback later copies id and name into this
                // same instance rather than assigning a new object.
                SelectedAppointType = new AppointTypeViewModel();
                //根據商品綁定出勤方式下拉選單
                Task.Run(async () =>
                {
                    var result = await bnbaseService.CallztJsGetItemType();
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        var model = result.Content.Datas;
                        foreach (var m in model)
                        {
                            SourceAppointType.Add(new AppointTypeViewModel { AWorkItemId = m.AWorkItemId, AWorkItemName = m.AWorkItemName });
                        }
                        // Picks the loaded type whose id equals the order's WorkItemId, then
                        // passes its id to ChangeSource in the same way OnSelectItem does.
                        var selectItem = SourceAppointType.Where(d => d.AWorkItemId == AppointDetail.WorkItemId).FirstOrDefault<AppointTypeViewModel>();
                        SelectedAppointType.AWorkItemId = selectItem.AWorkItemId;
                        SelectedAppointType.AWorkItemName = selectItem.AWorkItemName;
                        ChangeSource(selectItem.AWorkItemId);
                    }));
                });

            }

            #endregion
            //綁定人員選項
            #region 綁定人員選項
            SourceAppointStaff = new ObservableCollection<AppointStaffViewModel>();
            // At this point ManCount, WomanCount and OtherCount are all 0, so
            // InitSourceAppointStaff takes its general branch and its filter adds no entries.
            InitSourceAppointStaff();
            #endregion
            //判斷身長職業關係
            #region 判斷身長職業關係
            if (AppointDetail.Gid == "6")
            {
                v.cboxHigh.Visibility = System.Windows.Visibility.Collapsed;
                v.cboxPro.Visibility = System.Windows.Visibility.Collapsed;
                v.lblHigh.Visibility = System.Windows.Visibility.Collapsed;
                v.lblPro.Visibility = System.Windows.Visibility.Collapsed;

            }
            else
            {
                v.cboxHigh.Visibility = System.Windows.Visibility.Visible;
                v.cboxPro.Visibility = System.Windows.Visibility.Visible;
                v.lblHigh.Visibility = System.Windows.Visibility.Visible;
                v.lblPro.Visibility = System.Windows.Visibility.Visible;
            }
            #endregion
            //綁定指定人員IsChecked
            #region 綁定指定人員IsChecked
            if (!string.IsNullOrEmpty(AppointDetail.RealnameCreateId))
            {
                AssignStaffId = AppointDetail.RealnameCreateId;
                AssignStaffNo = AppointDetail.RealnameCreateNo;

                // SourceAppointStaff was just built with all counts at 0 and holds no entries, so
                // this lookup returns null and only the assignee fields and IsAllInChecked change.
                var model = SourceAppointStaff.FirstOrDefault(p => p.StaffJobId == AppointDetail.RealnameCreateId);
                if (model != null) model.IsChecked = true;
                IsAllInChecked = false;

            }
            else if (!string.IsNullOrEmpty(AppointDetail.RealnameCreateStaffId))
            {
                AssignStaffId = AppointDetail.RealnameCreateStaffId;
                AssignStaffNo = AppointDetail.RealnameCreateStaffNo;

                var model = SourceAppointStaff.FirstOrDefault(p => p.StaffId == AppointDetail.RealnameCreateStaffId);
                if (model != null) model.IsChecked = true;
                IsAllInChecked = false;
            }
            else
            {
                AssignStaffId = "";
                AssignStaffNo = "";
                AppointDetail.WorkItemId = "1";
            }
            #endregion

        }
        /// <summary>
        /// 彈出視窗切換
        /// </summary>
        /// <param name="d"></param>
        private void OnClickPop(object d)
        {
            // The parameter is compared through ToString. "1" opens the room list. "2" copies the
            // chosen room number into the input, closes the popup and shows the input. Any other
            // value changes nothing.
            if (d.ToString() == "1")
            {
                IsPopupOpen = true;
                IsVisRoomList = "Visible";
                IsVisRoomInput = "Collapsed";
            }
            else if (d.ToString() == "2")
            {
                if (SelectRoom != null)
                {
                    InputRoomNo = SelectRoom.RoomNo;
                }
                IsPopupOpen = false;
                IsVisRoomInput = "Visible";
                IsVisRoomList = "Collapsed";
            }
        }
        /// <summary>
        /// 單檔按鈕
        /// </summary>
        private void ToggleSingleAssign()
        {
            // A second press while ManCount is 1 only resets it to 0 and returns, leaving the
            // staff flags as they are. Otherwise ManCount becomes 1 and the other counts become 0.
            // Entries with job id "134" or "135" are checked and all others unchecked, and every
            // entry gets IsEnabled "Collapsed". The staff list itself is not rebuilt here.
            if (ManCount == 1) { ManCount = 0; return; }
            ManCount = 1;
            WomanCount = 0;
            OtherCount = 0;

            //指定人員轉換
            foreach (var d in SourceAppointStaff)
            {
                if (d.StaffJobId == "134" || d.StaffJobId == "135")
                {
                    d.IsChecked = true;
                    d.IsEnabled = "Collapsed";
                }
                else
                {
                    d.IsChecked = false;
                    d.IsEnabled = "Collapsed";
                }
            }
        }
        /// <summary>
        /// 指定人員初始化
        /// </summary>
        public void InitSourceAppointStaff()
        {
            // Cleared first so that each call replaces the options instead of adding to them.
            SourceAppointStaff.Clear();
            // ManCount 2 is a separate mode: only these two fixed entries are offered, and the
            // type selector is disabled through IsEnableType.
            if (ManCount == 2)
            {
                IsEnableType = false;
                var d = new List<AppointStaffViewModel>
                {
                    new AppointStaffViewModel { StaffId = "2244", StaffJobId = "134", StaffNo = "38", CodeName = "23-星星月月", Sex = "M", IsChecked = false, IsEnabled = "True" },
                    new AppointStaffViewModel { StaffId = "2222", StaffJobId = "135", StaffNo = "19", CodeName = "23-捧", Sex = "M", IsChecked = false, IsEnabled = "True" }
                };
                foreach (var i in d)
                {
                    SourceAppointStaff.Add(i);
                }
            }
            else
            {
                #region
                // Fixed base list of ten entries, each tagged with Sex "M", "F" or "T"; the loop
                // below filters by that tag.
                var colStaff = new List<AppointStaffViewModel>
                {
                    new AppointStaffViewModel { StaffJobId = "120", StaffNo = "1", CodeName = "02-晨光捧", Sex = "M", IsChecked = false, IsEnabled = "True" },
                    new AppointStaffViewModel { StaffJobId = "123", StaffNo = "If", CodeName = "02-青竹捧", Sex = "F", IsChecked = false, IsEnabled = "True" },
                    new AppointStaffViewModel { StaffJobId = "124", StaffNo = "U", CodeName = "02-雲朵捧", Sex = "F", IsChecked = false, IsEnabled = "True" },
                    new AppointStaffViewModel { StaffJobId = "122", StaffNo = "2", CodeName = "25-琳達", Sex = "M", IsChecked = false, IsEnabled = "True" },
                    new AppointStaffViewModel { StaffJobId = "139", StaffNo = "10", CodeName = "04-豆花捧", Sex = "F", IsChecked = false, IsEnabled = "True" },
                    new AppointStaffViewModel { StaffJobId = "140", StaffNo = "23", CodeName = "04-檸檬冰", Sex = "F", IsChecked = false, IsEnabled = "True" },
                    new AppointStaffViewModel { StaffJobId = "125", StaffNo = "Ch", CodeName = "03-茶藝", Sex = "F", IsChecked = false, IsEnabled = "True" },
                    new AppointStaffViewModel { StaffJobId = "121", StaffNo = "M", CodeName = "松捧", Sex = "M", IsChecked = false, IsEnabled = "True" },
                    new AppointStaffViewModel { StaffJobId = "591", StaffNo = "27", CodeName = "如意", Sex = "F", IsChecked = false, IsEnabled = "True" },
                    new AppointStaffViewModel { StaffJobId = "136", StaffNo = "35", CodeName = "", Sex = "T", IsChecked = false, IsEnabled = "True" }

                };
                // Single mode (ManCount 1) adds two more "M" entries, giving five "M" options in
                // all.
                if (ManCount == 1)
                {
                    colStaff.Add(new AppointStaffViewModel { StaffJobId = "134", StaffNo = "38", CodeName = "18-晴空捧", Sex = "M", IsChecked = false, IsEnabled = "True" });
                    colStaff.Add(new AppointStaffViewModel { StaffJobId = "135", StaffNo = "19", CodeName = "04-小熊捧", Sex = "M", IsChecked = false, IsEnabled = "True" });
                }

                #endregion

                //判斷指定人員選項
                foreach (var d in colStaff)
                {
                    // Entries are kept by sex according to the counters. For example, WomanCount 1
                    // keeps the six "F" entries, OtherCount 1 keeps the single "T" entry, and
                    // ManCount 1 keeps the five "M" entries.
                    if (d.Sex.Equals("M") && ManCount >= 1) { SourceAppointStaff.Add(d); continue; }
                    if (d.Sex.Equals("F") && WomanCount >= 1) { SourceAppointStaff.Add(d); continue; }
                    if (d.Sex.Equals("T") && OtherCount >= 1) { SourceAppointStaff.Add(d); }

                }
            }

        }
        /// <summary>
        /// 雙指定按鈕
        /// </summary>
        /// <param name="d"></param>
        private void ToggleAssignCount(string d)
        {
            // For "T", "F", "M" or "2": pressing the active choice again resets that counter to 0
            // and returns before the rebuild. Otherwise that counter is set and the other two are
            // zeroed. For example, going from ManCount 1 with "2" gives ManCount 2 and the
            // two-entry list. An unknown letter just rebuilds the list with the counters
            // unchanged.
            if (d == "T") { if (OtherCount == 1) { OtherCount = 0; return; }; OtherCount = 1; WomanCount = 0; ManCount = 0; }
            if (d == "F") { if (WomanCount == 1) { WomanCount = 0; return; }; WomanCount = 1; OtherCount = 0; ManCount = 0; }
            if (d == "M") { if (ManCount == 1) { ManCount = 0; return; }; ManCount = 1; WomanCount = 0; OtherCount = 0; }
            if (d == "2") { if (ManCount == 2) { ManCount = 0; return; }; ManCount = 2; WomanCount = 0; OtherCount = 0; }

            InitSourceAppointStaff();
        }
        /// <summary>
        /// 選擇服務分類
        /// </summary>
        /// <param name="d"></param>
        private void OnSelectItem(object d)
        {
            // The command parameter is expected to be the type ListBox. Only ItemId is set from
            // the selection; ItemName is filled by SelectAppointItem.
            var model = d as System.Windows.Controls.ListBox;
            var model1 = model.SelectedItem as AppointTypeViewModel;
            ItemId = model1.AWorkItemId;
            ChangeSource(model1.AWorkItemId);
        }

        /// <summary>
        /// 訂房名稱轉換
        /// </summary>
        /// <param name="d"></param>
        private void OnListenEnter(object d)
        {
            // Returns without changes when no parameter is given or the list has no JsRoomModel
            // selected; the values themselves are then read from the bound SelectRoom.
            if (d == null) { return; }
            var model = d as System.Windows.Controls.ListBox;
            var model1 = model.SelectedItem as JsRoomModel;
            if (model1 == null) { return; }
            InputRoomNo = SelectRoom.RoomNo;
            InfoId = SelectRoom.InfoId;
            SnackeColor = SelectRoom.SnackeColor == "不選擇" ? "" : SelectRoom.SnackeColor == null ? "" : SelectRoom.SnackeColor;


        }
        /// <summary>
        /// 立即開房
        /// </summary>
        /// <param name="obj"></param>
        public async void OnOpenRoom(object obj)
        {

            // Checks run in this order, so an empty ItemName is reported before an empty room.
            // Each failure shows the timed popup from ShowErrMsg and sends nothing.
            if (string.IsNullOrEmpty(ItemName))
            {
                ShowErrMsg("指名不可為空，請選取");
                return;
            }
            if (string.IsNullOrEmpty(InputRoomNo))
            {
                ShowErrMsg("包廂不可為空，請選取");
                return;
            }
            // Both the order staff id and the staff number come from GetUserNo, and strAppointSex
            // is always "F". isFreeClock is "1" when ItemId is "9" or "9005", or when the order's
            // WorkItemId is "9005". For example, ItemId "13" with WorkItemId "1" gives "0".
            var dict = new Dictionary<string, object>
            {
                { "strAssignStaffId", AssignStaffId ?? "" },
                { "strAssignStaffNo", AssignStaffNo ?? "" },
                { "strAssignStaffName", "" },
                { "strOrderGroupId", RBN_Base.MUserInfoUtil.GetGroupId },
                { "strOrderStaffId", RBN_Base.MUserInfoUtil.GetUserNo },
                { "strOrderStaffName", "" },
                { "strOrderStaffNo", RBN_Base.MUserInfoUtil.GetUserNo },
                { "strOrderId",  OrderId },
                { "strItemCategory", "2" },
                { "strItemId", ItemId },
                { "strItemName", ItemName  },
                { "strInfoId", InfoId },
                { "strCodeName", SnackeColor },
                { "strRoomNo", InputRoomNo},
                { "strToken", RBN_Base.MUserInfoUtil.GetToken },
                { "strAppointSex", "F" },
                { "isFreeClock", (ItemId == "9" || ItemId == "9005"  || AppointDetail.WorkItemId == "9005") ? "1" : "0" },

                { "strRezOrderId",  AppointDetail.RezOrderId },
                { "strRezItemId", AppointDetail.RezItemId },
                { "strBookingNo", AppointDetail.BookingRoomNo }
            };
            // Only RezArm "A" gives the A line control "Y"; any other value, including empty,
            // gives the B line "Y" instead.
            if (AppointDetail.RezArm == "A")
            {
                dict.Add("strAReserveControl", "Y");
                dict.Add("strBReserveControl", "N");
            }
            else
            {
                dict.Add("strAReserveControl", "N");
                dict.Add("strBReserveControl", "Y");
            }
            // The button text shows a waiting message during the call. The await resumes on the
            // calling context, so the text is restored and the view is closed from the same
            // thread.
            AssignView.SwShow.Content = "請稍後...";
            var result = await bnbaseService.CallztJsInCallRoom(dict);
            AssignView.SwShow.Content = "下一步";
            // Code "0" closes the dialog with DialogResult true. Any other code closes it with
            // false and then shows the server's Msg in a message box.
            if (result.Content.Code.Equals("0"))
            {
                this.AssignView.DialogResult = true;
                this.AssignView.Close();
            }
            else
            {
                this.AssignView.DialogResult = false;
                this.AssignView.Close();
                Melvolio.UI.Common.Message.DialogResult(result.Content.Msg, Melvolio.UI.Common.Message.Dialog_Btn.OK);

            }

        }
        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="obj"></param>
        private async void OnSubmit(object obj)
        {

            // Fails only when both room fields are empty; either one is enough to continue.
            if (string.IsNullOrEmpty(InputRoomNo) && string.IsNullOrEmpty(ChgRoomNo))
            {
                ShowErrMsg("進房不可為空，請選取");
                return;
            }



            // These keys are always sent, with ItemId and InfoId included even when empty. The
            // optional keys below are added only when they hold non-whitespace text, so blank
            // values are left out of the request rather than sent empty.
            var dict = new Dictionary<string, object>
            {
                { "strOrderGroupId", RBN_Base.MUserInfoUtil.GetGroupId },
                { "strOrderStaffId", RBN_Base.MUserInfoUtil.GetUserNo },
                { "strOrderStaffName", "" },
                { "strOrderStaffNo", RBN_Base.MUserInfoUtil.GetUserNo },
                { "strOrderId",OrderId },
                { "strItemIdEx", ItemId },
                { "strInfoIdEx", InfoId },

            };

            if (!string.IsNullOrWhiteSpace(SnackeColor))
            {
                dict.Add("strCodeName", SnackeColor);
            }

            if (!string.IsNullOrWhiteSpace(ItemName))
            {
                dict.Add("strItemNameEx", ItemName);
            }

            if (!string.IsNullOrWhiteSpace(InputRoomNo))
            {
                dict.Add("strInputRoomNo", InputRoomNo);
            }

            if (!string.IsNullOrWhiteSpace(ChgRoomNo))
            {
                dict.Add("strChgRoomNo", ChgRoomNo);
            }

            if (!string.IsNullOrWhiteSpace(AssignStaffId))
            {
                dict.Add("strAssignStaffId", AssignStaffId);
            }

            if (!string.IsNullOrWhiteSpace(AssignStaffNo))
            {
                dict.Add("strAssignStaffNo", AssignStaffNo);
            }


            // The dictionary is converted with GetJsonData before the call, whereas OnOpenRoom
            // hands its dictionary to the service as is.
            var data = RBN_Base.HttpHelper.GetJsonData(dict);

            AssignView.btnSubmit.Content = "請稍後...";
            var result = await bnbaseService.CallztJsModifyOrder(data);
            AssignView.btnSubmit.Content = "更改並提交";

            // Unlike OnOpenRoom, a failed response keeps the dialog open and shows the server's
            // Msg, so the user can correct the values and submit again.
            if (result.Content.Code.Equals("0"))
            {
                this.AssignView.DialogResult = true;
                this.AssignView.Close();
            }
            else
            {
                Melvolio.UI.Common.Message.DialogResult(result.Content.Msg, Melvolio.UI.Common.Message.Dialog_Btn.OK);
            }

        }
        /// <summary>
        /// 更新指定人
        /// </summary>
        /// <param name="d"></param>
        private async void JsGetInfoBackByOrderId(object d)
        {
            // The command parameter is used as the order id. When Totalsize is not the string "0",
            // the first record's RealnameCreateId is matched to a staff entry by StaffJobId. That
            // entry is checked and its job id and number become the assignee; with no match,
            // nothing changes.
            var dict = new Dictionary<string, string>
            {
                { "strOrderId", (string) d}
            };
            var data = RBN_Base.HttpHelper.GetJsonData(dict);
            var result = await bnbaseService.CallztJsGetInfoBackByOrderId(data);
            if (result.Content.Data.Totalsize != "0")
            {
                var model = result.Content.Data.Datas[0];
                var p = SourceAppointStaff.Where(s => s.StaffJobId == model.RealnameCreateId).FirstOrDefault();
                if (p != null)
                {
                    p.IsChecked = true;
                    AssignStaffId = p.StaffJobId;
                    AssignStaffNo = p.StaffNo;
                }

            }
            else
            {
                Melvolio.UI.Common.Message.DialogResult(result.Content.Msg, Melvolio.UI.Common.Message.Dialog_Btn.OK);
            }
        }


        /// <summary>
        /// 錯誤訊息
        /// </summary>
        /// <param name="msg"></param>
        private void ShowErrMsg(string msg, bool flg = false)
        {

            // Opens the view's popup with the message, then waits 2000 ms on a background task and
            // closes and clears it again on the UI thread; the optional flag does not change this.
            var popup = AssignView.pop;


            popup.IsOpen = true;
            AssignView.swMsg.Content = msg;
            Task.Run(async () =>
            {
                await Task.Delay(2000);
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    popup.IsOpen = false;
                    AssignView.swMsg.Content = "";
                }));

            });
        }

        /// <summary>
        /// 選擇指名
        /// </summary>
        private void SelectAppointItem()
        {

            // Guards run in order: a missing attendance type is reported first, then a missing
            // item selection in lbRoom, and either one stops before any state changes.
            if (SelectedAppointType == null)
            {
                Melvolio.UI.Common.Message.DialogResult("出勤方式不可為空請選取", Melvolio.UI.Common.Message.Dialog_Btn.OK);
                return;
            }

            var model = AssignView.lbRoom.SelectedItem as JsAppointItemViewModel;
            if (model == null)
            {
                Melvolio.UI.Common.Message.DialogResult("指名不可為空請選取", Melvolio.UI.Common.Message.Dialog_Btn.OK);
                return;
            }

            // Copies the chosen item into the fields that OnOpenRoom and OnSubmit send, and closes
            // the popup.
            ItemId = model.ItemId;
            ItemName = model.ItemName;
            InfoId = model.InfoId;
            SnackeColor = model.ANote;
            IsPopupOpen = false;

            // strRoomNo is sent as an empty string when no room has been selected yet.
            var dict = new Dictionary<string, string>
            {
                { "strItemId", ItemId },
                { "strToken", RBN_Base.MUserInfoUtil.GetToken },
                { "strRoomNo", SelectRoom == null ? "" : SelectRoom.RoomNo }


            };

            var data = RBN_Base.HttpHelper.GetJsonData(dict);
            Task.Run(async () =>
            {
                ChgAssignMns chgAssignMns;
                // Response codes "305" and "-305" take their data from ErrContent, and every other
                // code from Content; the code itself is kept for the ShowMsg call below.
                var result = await bnbaseService.CallztJsGetChgAssignNo(data);
                var stateCode = result.Content.Code;
                if(stateCode == "305" || stateCode == "-305")
                {
                    chgAssignMns = result.ErrContent; 
                }
                else
                {
                    chgAssignMns = result.Content;
                }
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {  

                    // Messages are shown unless they are empty or the literal "<NoChgAssign/>". A
                    // message containing "應異動人員:" also opens a modal box before ShowMsg. ShowMsg
                    // receives whether the code was "0".
                    if (!string.IsNullOrEmpty(chgAssignMns.Msg) && !chgAssignMns.Msg.Equals("<NoChgAssign/>"))
                    {
                        if (chgAssignMns.Msg.Contains("應異動人員:"))
                        {
                            Melvolio.UI.Common.Message.DialogResult(chgAssignMns.Msg, Melvolio.UI.Common.Message.Dialog_Btn.OK);
                        }
                        AssignView.ShowMsg(chgAssignMns.Msg, stateCode.Equals("0"));
                    }

                    // The first returned record supplies the assignee. Without records, an order
                    // with a RezOrderId fetches the assignee through JsGetInfoBackByOrderId, which
                    // runs asynchronously and is not awaited; otherwise the assignee is cleared.
                    if (chgAssignMns.Datas != null && chgAssignMns.Datas.Count > 0)
                    {
                        AssignStaffId = chgAssignMns.Datas[0].StaffId;
                        AssignStaffNo = chgAssignMns.Datas[0].StaffNo;

                    }
                    else
                    {
                        //根據預訂單號判斷是否帶入指定人員
                        if (!string.IsNullOrWhiteSpace(AppointDetail.RezOrderId))
                        {
                            // The request object only carries the order id; its StrOrderId string
                            // is what JsGetInfoBackByOrderId receives.
                            JsGetInfoBackByOrderIdReq jsGetInfoBackByOrderIdReq = new JsGetInfoBackByOrderIdReq();
                            jsGetInfoBackByOrderIdReq.StrOrderId = AppointDetail.RezOrderId;
                            JsGetInfoBackByOrderId(jsGetInfoBackByOrderIdReq.StrOrderId);
                        }

                        else
                        {
                            AssignStaffId = "";
                            AssignStaffNo = "";
                        }
                    }
                }));
            });
        }
    }
}

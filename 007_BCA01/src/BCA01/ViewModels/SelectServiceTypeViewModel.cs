/*
 * Runs the selection dialog behind SelectServiceTypeView. The constructor creates the service
 * client, wires the three commands, starts empty lists and subscribes to the view's Loaded event.
 * On load, the staff list for the logged-in user is fetched on a worker thread. All three sections
 * are then hidden, and only the staff section is shown again once at least one staff row has been
 * added, with the first row checked. Submitting just closes the view; nothing here reads the
 * checked rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BCA01.IService;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.Model;
using BN_Base.ViewModels;
using BCA01APIService = BCA01.IService.BCA01Service.BCA01Service;

namespace BCA01.ViewModels
{
    /// <summary>
    /// 回饋檢舉選擇班線畫面ViewModel
    /// </summary>
    public class SelectServiceTypeViewModel : BaseViewModel
    {
        #region ========P R O P E R T Y========■
        #region -----    工作狀態List     -----□

        private ObservableCollection<WorkStatusViewModel> _sourceWorkStatus;
        /// <summary>
        /// 工作狀態
        /// </summary>
        public ObservableCollection<WorkStatusViewModel> SourceWorkStatus
        {
            get { return _sourceWorkStatus; }
            // Every setter here raises a change notification by property name, so the name string
            // must match the property for bindings to refresh.
            set { _sourceWorkStatus = value; NotifyPropertyChanged("SourceWorkStatus"); }
        }
        #endregion
        #region -----    班線List     -----□

        private ObservableCollection<ServiceTypeViewModel> _sourceServiceType;
        /// <summary>
        /// 回饋類型
        /// </summary>
        public ObservableCollection<ServiceTypeViewModel> SourceServiceType
        {
            get { return _sourceServiceType; }
            set { _sourceServiceType = value; NotifyPropertyChanged("SourceServiceType"); }
        }
        #endregion
        #region -----    員工List     -----□

        private ObservableCollection<StaffViewModel> _sourceStaff;
        /// <summary>
        /// 工號
        /// </summary>
        public ObservableCollection<StaffViewModel> SourceStaff
        {
            get { return _sourceStaff; }
            set { _sourceStaff = value; NotifyPropertyChanged("SourceStaff"); }
        }
        #endregion

        #region -----    StaffNo     -----□

        private string _StaffNo;
        /// <summary>
        /// StaffNo
        /// </summary>
        public string StaffNo
        {
            get { return _StaffNo; }
            set
            {

                _StaffNo = value;
                NotifyPropertyChanged("StaffNo");
            }
        }
        #endregion

        #region -----    PushNo     -----□

        private string _PushNo;
        /// <summary>
        /// PushNo
        /// </summary>
        public string PushNo
        {
            get { return _PushNo; }
            set
            {

                _PushNo = value;
                NotifyPropertyChanged("PushNo");
            }
        }
        #endregion

        #region -----    是否顯示班線     -----□

        /// <summary>
        /// Each section has a bool flag and a string twin holding a visibility name
        /// ("Visible"/"Collapsed"); neither setter updates the other, so the Loaded handler sets
        /// both together.
        /// </summary>
        private bool _IsShowServiceType = true;
        /// <summary>
        /// 是否顯示班線
        /// </summary>
        public bool IsShowServiceType
        {
            get { return _IsShowServiceType; }
            set { _IsShowServiceType = value; NotifyPropertyChanged("IsShowServiceType"); }
        }

        /// <summary>
        /// Starts null rather than a visibility name; it gets a value only after the staff request
        /// returns without a message.
        /// </summary>
        private string _IsVisServiceType;
        /// <summary>
        /// 是否顯示班線
        /// </summary>
        public string IsVisServiceType
        {
            get { return _IsVisServiceType; }
            set { _IsVisServiceType = value; NotifyPropertyChanged("IsVisServiceType"); }
        }
        #endregion
        #region -----    是否顯示工號     -----□

        private bool _IsShowStaffNo = true;
        /// <summary>
        /// 是否顯示工號
        /// </summary>
        public bool IsShowStaffNo
        {
            get { return _IsShowStaffNo; }
            set { _IsShowStaffNo = value; NotifyPropertyChanged("IsShowStaffNo"); }
        }

        private string _IsVisStaffNo;
        /// <summary>
        /// 是否顯示工號
        /// </summary>
        public string IsVisStaffNo
        {
          get { return _IsVisStaffNo; }
          set { _IsVisStaffNo = value; NotifyPropertyChanged("IsVisStaffNo"); }
        }
        #endregion
        #region -----    是否顯示推播編號     -----□

        private bool _IsShowPushNo = true;
        /// <summary>
        /// 是否顯示推播編號
        /// </summary>
        public bool IsShowPushNo
        {
            get { return _IsShowPushNo; }
            set { _IsShowPushNo = value; NotifyPropertyChanged("IsShowPushNo"); }
        }

        private string _IsVisPushNo;
        /// <summary>
        /// 是否顯示推播編號
        /// </summary>
        public string IsVisPushNo
        {
          get { return _IsVisPushNo; }
          set { _IsVisPushNo = value; NotifyPropertyChanged("IsVisPushNo"); }
        }
        #endregion
        #region -----    員工當前Text     -----□

        private string _SelectedTextStaff;
        /// <summary>
        /// 員工當前Text
        /// </summary>
        public string SelectedTextStaff
        {
            get { return _SelectedTextStaff; }
            set
            {
                _SelectedTextStaff = value;
                
                NotifyPropertyChanged("SelectedTextStaff");
            }
        }
        #endregion
        #region -----    推播編號當前Text     -----□

        private string _SelectedTextPush;
        /// <summary>
        /// 推播編號當前Text
        /// </summary>
        public string SelectedTextPush
        {
            get { return _SelectedTextPush; }
            set
            {
                _SelectedTextPush = value;
                
                NotifyPropertyChanged("SelectedTextPush");
            }
        }
        #endregion
        #region -----    是否顯示輸入鍵盤     -----□
        /// <summary>
        /// 是否顯示輸入鍵盤
        /// </summary>
        public string IsVisInput { get; } = "Collapsed";
        #endregion
        #region -----    是否顯示觸摸鍵盤     -----□
        /// <summary>
        /// 是否顯示觸摸鍵盤
        /// </summary>
        public string IsVisTouch { get; } = "Collapsed";
        #endregion
        #region -----    API     -----□

        /// <summary>
        /// Assigned once in the constructor; its only use is the staff request inside the Loaded
        /// handler.
        /// </summary>
        private IBCA01Service _api;
        /// <summary>
        /// API
        /// </summary>
        private IBCA01Service api
        {
            get { return _api; }
            set { _api = value; }
        }
        #endregion
        #region -----    欲顯示的View     -----□

        /// <summary>
        /// Comes from the constructor argument; it is used to close the window and is handed to
        /// every StaffViewModel created on load.
        /// </summary>
        private Views.SelectServiceTypeView _view;
        /// <summary>
        /// 欲顯示的View
        /// </summary>
        public Views.SelectServiceTypeView view
        {
            get { return _view; }
            set { _view = value; }
        }

        #endregion
        #region -----    OnClickSubmitCommand     -----□

        private DelegateCommand _OnClickSubmitCommand;
        /// <summary>
        /// 送出
        /// </summary>
        public DelegateCommand OnClickSubmitCommand
        {
          get { return _OnClickSubmitCommand; }
          set { _OnClickSubmitCommand = value; }
        }
        #endregion
        #region -----    OnSelectStaffNoCommand     -----□

        private DelegateCommand _OnSelectStaffNoCommand;
        public DelegateCommand OnSelectStaffNoCommand
        {
          get { return _OnSelectStaffNoCommand; }
          set { _OnSelectStaffNoCommand = value; }
        }

        #endregion
        #region -----    OnSelectPushNoCommand     -----□

        private DelegateCommand _OnSelectPushNoCommand;
        public DelegateCommand OnSelectPushNoCommand
        {
            get { return _OnSelectPushNoCommand; }
            set { _OnSelectPushNoCommand = value; }
        }

        #endregion
        #endregion

        #region ------------F I E L D-------------------

        /// <summary>
        /// Static, so it always points at the most recently constructed instance; creating a second
        /// dialog replaces the first.
        /// </summary>
        private static SelectServiceTypeViewModel vm; //統一存取ViewModel
        #endregion

        #region ------------M E T H O D-------------------

        /// <summary>
        /// 建構子
        /// </summary>
        public SelectServiceTypeViewModel(Views.SelectServiceTypeView view)
        {
            vm = this;                                     //統一存取ViewModel
            // The concrete client is built here, so the Loaded handler can rely on api being set.
            api = new BCA01APIService();                   //實體Server


            this.view = view;
            this.OnClickSubmitCommand = new DelegateCommand(OnClickSubmitFunc);
            // The command parameter is cast with "as string", so any non-string parameter reaches
            // the handler as null.
            this.OnSelectStaffNoCommand = new DelegateCommand(o => OnSelectStaffNo(o as string));
            this.OnSelectPushNoCommand = new DelegateCommand(o => OnSelectPushNo(o as string));

            // The lists are created before the view is given this ViewModel, so its bindings start
            // with empty, non-null collections.
            SourceWorkStatus = new ObservableCollection<WorkStatusViewModel>();
            SourceServiceType = new ObservableCollection<ServiceTypeViewModel>();
            SourceStaff = new ObservableCollection<StaffViewModel>();

            //這裡包含Command要用
            view.ViewModel = this;

            // The handler is async void; an exception thrown after an await is not returned to any
            // caller.
            view.Loaded += async (s, e) =>
            {
                #region 員工 (GetStaffList)
                // Task.Run keeps the blocking api.Call off the UI thread. The await resumes on the
                // captured context, so the later collection adds and property changes happen where
                // the bound view expects them. If no user is logged in, "@I_User_NO" is sent as
                // null.
                var res = await Task.Run(() => api.Call(a => a.GetStaffList(new Dictionary<string, string>()
                    {
                        {"@I_User_NO", Common.userInfo?.code },
                        {"@Business_Type", "01" },
                    })));
                // Any message other than the empty string is treated as failure. It is shown and
                // loading stops before the visibility fields are touched, so the bool flags stay
                // true and the string twins stay null.
                if (res.message != string.Empty)
                {
                    MessageBoxDlg.MessageBoxDlg.Show(res.message);
                    return;
                }

                // Everything is hidden first. The empty-staff branch below returns without
                // changing these, so in that case all three sections remain collapsed.
                IsVisPushNo = "Collapsed";
                IsShowPushNo = false;
                IsVisStaffNo = "Collapsed";
                IsShowStaffNo = false;
                IsVisServiceType = "Collapsed";
                IsShowServiceType = false;

                // A null data or null stafflist becomes an empty list, so both cases lead to the
                // missing-staff message instead of an exception.
                var staffs = res.data?.stafflist ?? new List<StaffSearchModel>();
                if (staffs.Count == 0)//未找到帳號
                {
                    MessageBoxDlg.MessageBoxDlg.Show("查無此工號請建立工號!");
                    return;
                }
                else //找到帳號
                {
                    int idx = 0;
                    foreach (var r1 in staffs)
                    {
                        StaffViewModel staffViewModel = new StaffViewModel(r1)
                        {
                            IsChecked  = false,
                        };

                        // The post-increment compares before adding, so only the first row is
                        // checked; with three staff rows, row 1 is true and rows 2 and 3 keep
                        // false.
                        if (idx++ == 0) staffViewModel.IsChecked = true;

                        staffViewModel.view = this.view;
                        this.SourceStaff.Add(staffViewModel);
                    }

                    // Staff visibility is restored only after every row has been added.
                    IsVisStaffNo = "Visible";
                    IsShowStaffNo = true;
                }
                #endregion
            };
        }

        /// <summary>
        /// 選擇推播編號
        /// </summary>
        /// <param name="d"></param>
        private void OnSelectPushNo(string d) { }

        /// <summary>
        /// 選擇工號
        /// </summary>
        /// <param name="d"></param>
        private void OnSelectStaffNo(string d) { }

        /// <summary>
        /// 送出: 選定的服務類型、員工與推播編號由畫面帶回
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickSubmitFunc(object obj)
        {
            // Closing is delegated to the view; the command parameter is ignored.
            this.view.OnCloseWindow();
        }
        #endregion

        #region ------------E V E N T-------------------
        #endregion
    }
}

/*
 * Holds the main window's bindable state and startup logic. The constructor reads UISource and
 * StoreName from the App settings, shows the assembly version, and starts a one-second timer that
 * refreshes the clock and the network icons. The customer command records the party size and
 * clears the card number once the count reaches zero or below, and the cancel command shuts the
 * whole application down.
 */
using BN_Base.Commands;
using PrideTro.Views;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace PrideTro.ViewModel
{
    public partial class MainWindowViewModel
    {
        private string _UISource;
        private object _UserInfo;
        private object _PopDialogWindowContent;
        /// <summary>
        /// Kept as object and exposed as FrameworkElement through CustomerDialog, so a value of any
        /// other type reads back as null.
        /// </summary>
        private object _CustomerDialog;
        private int _vquene_person_num;
        private int _QueueNo;
        private string _InputNo;

        /// <summary>
        /// 画面模式: Func 时功能菜单需要登录
        /// </summary>
        public string UISource
        {
            get { return _UISource; }
            set
            {
                _UISource = value;
                RaisePropertyChanged("UISource");
            }
        }

        /// <summary>
        /// 登录的员工
        /// </summary>
        public object UserInfo
        {
            get { return _UserInfo; }
            set
            {
                _UserInfo = value;
                RaisePropertyChanged("UserInfo");
            }
        }

        /// <summary>
        /// 功能菜单的登录信息 (UserNo, UserPwd)
        /// </summary>
        public Dictionary<string, string> LoginInfo { get; } = new Dictionary<string, string> { { "UserNo", "" }, { "UserPwd", "" } };

        /// <summary>
        /// 弹出画面的内容
        /// </summary>
        public object PopDialogWindowContent
        {
            get { return _PopDialogWindowContent; }
            set
            {
                _PopDialogWindowContent = value;
                RaisePropertyChanged("PopDialogWindowContent");
            }
        }

        /// <summary>
        /// 取号画面 (字段为object, 本类不含WPF类型的字段)
        /// </summary>
        public FrameworkElement CustomerDialog
        {
            get { return _CustomerDialog as FrameworkElement; }
            set { _CustomerDialog = value; }
        }

        /// <summary>
        /// 本组还没取号的人数
        /// </summary>
        public int vquene_person_num
        {
            get { return _vquene_person_num; }
            set
            {
                _vquene_person_num = value;
                RaisePropertyChanged("vquene_person_num");
            }
        }

        /// <summary>
        /// 最后发出的号码
        /// </summary>
        public int QueueNo
        {
            get { return _QueueNo; }
            set
            {
                _QueueNo = value;
                RaisePropertyChanged("QueueNo");
            }
        }

        /// <summary>
        /// 顾客卡号 (员工卡刷卡时为员工卡号)
        /// </summary>
        public string InputNo
        {
            get { return _InputNo; }
            set
            {
                _InputNo = value;
                RaisePropertyChanged("InputNo");
            }
        }

        public DelegateCommand OnShowCustomerCommand { get; set; }

        public MainWindowViewModel()
        {
            // Requires App.quene_model to be set first and both keys to exist in appSettings;
            // otherwise the dictionary indexer throws.
            this.UISource = App.quene_model.Settings["UISource"];
            this.StoreName = App.quene_model.Settings["StoreName"];
            this.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            this.IsVisClose = "Visible";
            this.IsVisBack = "Collapsed";
            // Called once directly so the clock and network icons are filled before the first
            // timer tick, one second later.
            this.ShowStatus();
            aTimer = new Timer(1000);
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so ShowStatus sets these
            // properties off the UI thread.
            aTimer.Elapsed += (s, e) => this.ShowStatus();
            aTimer.Start();

            this.OnShowCustomerCommand = new DelegateCommand(o => this.v_OnShowCustomerCommand(o));
            // Cancel ends the whole application, not only the window.
            this.OnCancelCommand = new DelegateCommand(o => Application.Current.Shutdown());
        }

        /// <summary>
        /// 时间与网络状态
        /// </summary>
        private void ShowStatus()
        {
            this.LocalDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            bool online = NetworkInterface.GetIsNetworkAvailable();
            // WifiOn and WifiOff hold visibility names as strings and are always opposite;
            // GetIsNetworkAvailable only reports whether any network interface is up, not whether
            // the internet can be reached.
            this.WifiOn = online ? "Visible" : "Collapsed";
            this.WifiOff = online ? "Collapsed" : "Visible";
        }

        /// <summary>
        /// 选择人数 (参数为人数), 取号后刷新 (参数为null)
        /// </summary>
        public void v_OnShowCustomerCommand(object o)
        {
            if (o != null)
            {
                // A non-null argument sets the party size, e.g. "4" gives 4; a value that is not a
                // number makes Convert.ToInt32 throw.
                this.vquene_person_num = Convert.ToInt32(o.ToString());
            }
            // With a null argument only this check runs, so the card number is cleared once the
            // count is zero or below; the count itself is not changed here.
            if (this.vquene_person_num <= 0)
            {
                //本组取号完毕
                this.InputNo = null;
            }
        }

        /// <summary>
        /// 打开功能画面
        /// </summary>
        public void v_OnShowHomeMethodWindowCommand(Button button)
        {
            // The button's Content and Tag are passed as strings, an empty string when unset, and
            // the window opens modally over the main window.
            HomeMethodWindow view = new HomeMethodWindow(Convert.ToString(button.Content), Convert.ToString(button.Tag));
            view.Owner = Application.Current.MainWindow;
            view.ShowDialog();
        }
    }
}

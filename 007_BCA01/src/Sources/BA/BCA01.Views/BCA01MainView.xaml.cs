/*
 * Main page that feeds barcode-scanner and card-reader input into a BCA01MainViewModel. The
 * constructor builds the view model under vm and passes it the snackbar. On each Loaded it picks
 * IC-card or hand-card input, restarts the scanner hook and card reading, and queues ChooseArea on
 * the dispatcher. A successful scan trims the code, stores it in _barCode, calls HandleUpMoney and
 * resets focus. Unloaded and the close button stop the scanner and card reading, and the close
 * button also runs the caller's closeWindow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BCA01.Comm;
using BCA01.ViewModels;
using BN_Base;
using BN_Utils;
using BN_Utils.Helpers;
using BN_Utils.Utils;
using MaterialDesignThemes.Wpf;
using System.Media;

namespace BCA01.Views
{
    /// <summary>
    /// BCA01MainView.xaml 的交互逻辑
    /// </summary>
    public partial class BCA01MainView : UserControl
    {
        public bool isFirst { get; set; } = true;
        /// <summary>
        /// True only when an IC device is cached and OpenICCardEnableFlag is 1. Window_Loaded sets
        /// it, and it decides whether cardNo or textHandCard takes input.
        /// </summary>
        private bool isSetIc;

        /// <summary>
        /// One hook is kept for the lifetime of the view, so the OnScaned subscription made on
        /// first load carries over later loads.
        /// </summary>
        private BarScannerHook keyListen {
            get; set; } = new BarScannerHook();
        private string _barCode;

        /// <summary>
        /// The scan handler writes _barCode directly, so the setter is not involved when a scan
        /// stores a code.
        /// </summary>
        public string barCode
        {
            get
            { 
                return this._barCode; } 
            set
            { 
                this._barCode=value; }
        }

        public BCA01MainView(string roomNo = null, Action closeWindow = null, string kfRoomNo = null, string cardNo = null)
        { 
            
            this.DataContext = new

                              {
                                  vm = new BCA01MainViewModel(null, roomNo, closeWindow, this, kfRoomNo, cardNo)
                              };
            this.InitializeComponent();
            (((dynamic)this.DataContext).vm as BCA01MainViewModel).snackbar = this.mainSnackbar;
            this.btn_sumAccount.Content = UIHelper.GetUpAccountString();
            // The button is widened only when the IC-card flag is on but no IC device is cached.
            if (LocalCacheHelper.IICDevice == null && BasicInfo.Instance.OpenICCardEnableFlag == 1)
            {
                this.btn_sumAccount.Width = 140;
            }
            // The wheel is handled in the preview phase, so scrollViewer_MouseWheel steps
            // scrollViewer1 one line per notch.
            this.scrollViewer1.PreviewMouseWheel += scrollViewer_MouseWheel;
            this.scrollViewer1.GiveFeedback += scrollViewer_GiveFeedback;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            isSetIc = (LocalCacheHelper.IICDevice != null && BasicInfo.Instance.OpenICCardEnableFlag == 1);
            // Loaded fires again whenever the page is shown, so without this guard OnScaned would
            // be subscribed repeatedly and each scan would call HandleUpMoney once per
            // subscription.
            if (isFirst)
            {
                this.GetHandCardFocus();
                this.keyListen.OnScaned += new BarScannerHook.ScanedHandle(KeyListen_OnScaned);
                this.isFirst = false;
            }
            // 每次显示 (含切回本页) 都重新挂上扫码枪与读卡器
            this.keyListen.EndScaner();
            this.keyListen.BeginScaner();
            (((dynamic)this.DataContext).vm as BCA01MainViewModel).StartReading();
            // 营业区域对话框要等界面内的 DialogHost 也载入之后
            this.Dispatcher.BeginInvoke(new Action(this.ChooseArea));
        }
        public void GetHandCardFocus()
        {
            if (isSetIc)
                this.cardNo.Focus();
            else
                this.textHandCard.Focus();
        }
        public void SetHandCardReading()
        {
            // The reading placeholder is shown only in IC mode; the hand-card box is left
            // untouched.
            if (isSetIc)
            {
                this.cardNo.Text = "读取中...";
            }
        }
        private void scrollViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
                scrollViewer1.LineUp();
            else
                scrollViewer1.LineDown();
        }
        private void scrollViewer_GiveFeedback(object sender, GiveFeedbackEventArgs e) => e.Handled = true;

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            this.keyListen.EndScaner();
            (((dynamic)this.DataContext).vm as BCA01MainViewModel).StopReading();
        }
        void KeyListen_OnScaned(BarScannerHook.ScanerCodes value)
        {
            if (value == BarScannerHook.ScanerCodes.SCAN_SUCCESS)
            {
                // Everything up to and including the last "96" is dropped. For example, "12963456"
                // gives LastIndexOf 2, Substring(4) gives "3456", and a code without "96" is kept
                // whole.
                if(this.keyListen.codes.IndexOf("96") != -1)
                {
                    this.keyListen.codes = this.keyListen.codes.Substring(this.keyListen.codes.LastIndexOf("96") + 2);
                }
                this._barCode = this.keyListen.codes;
                var controller = ((dynamic)this.DataContext).vm as BCA01MainViewModel;
                // The trimmed code is stored in _barCode before HandleUpMoney runs.
                controller.HandleUpMoney();
                if (isSetIc)
                {
                    this.cardNo.Focus();
                }
                else
                {
                    this.textHandCard.Text = "";
                }
                this.textHandCard.Focus();
            }
        }

        /// <summary>
        /// Card reading is stopped and closeWindow is invoked when one was passed in, and then the
        /// scanner hook is released.
        /// </summary>
        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            LogHelper.Info("BCA01 ==========================================卖扣界面关闭 ================");
            var controller = ((dynamic)this.DataContext).vm as BCA01MainViewModel;
            controller.StopReading();
            if (controller.closeWindow != null)
                controller.closeWindow();

            if (this.keyListen != null)
                this.keyListen.EndScaner();
        }
    }
}

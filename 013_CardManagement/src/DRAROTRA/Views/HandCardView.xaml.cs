/*
 * Hosts the hand-card list and opens function windows from it. The constructor builds the view
 * model and watches its property changes. It also wires two Loaded handlers: one clears the
 * snackbar on every load, and one loads the list and starts MQTT only once. ShowMsg messages from
 * other windows are queued onto the snackbar. When the view model's SelectFunc changes, OpenFunc
 * maps the function code to a modal window. After that window closes normally, the list is
 * searched again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using BN_Utils;

using DRAROTRA.ViewModels;
using BN_Base.Comm;
using BN_Base.Messaging;
using MaterialDesignThemes.Wpf;

namespace DRAROTRA.Views
{
    /// <summary>
    /// HandCardView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HandCardView : System.Windows.Controls.UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HandCardView"/> class.
        /// </summary>
        public HandCardView()
        {
            InitializeComponent();

            this.ViewModel = new HandCardViewModel();
            this.DataContext = this.ViewModel;
            // This subscription is what turns a selected function in the view model into an opened
            // window.
            this.ViewModel.PropertyChanged += OnViewModelPropertyChanged;

            // Runs on every load, including a reload after the control is unloaded, so queued
            // snackbar messages are dropped each time. A failure to clear is logged and does not
            // stop loading.
            this.Loaded += (e, o) =>
            {
                try
                {
                    this.baa01SnackeBar.MessageQueue?.Clear();
                }
                catch (Exception ee)
                {
                    LogHelper.Error(ee.ToString());
                }
            };
            this.Loaded += OnLoadHandCards;
            // 功能窗口的提示 (如快速录入的 "保存成功") 显示在提示条
            MessageBus.Default.Register<ShowMsg>(this, m => this.baa01SnackeBar.MessageQueue?.Enqueue(m.Msg));
        }

        /// <summary>
        /// 首次显示: 读取手牌一览, 有MQTT服务器时接收手牌消息
        /// </summary>
        private void OnLoadHandCards(object sender, RoutedEventArgs e)
        {
            // The handler removes itself, so the list load and MQTT setup happen only on the first
            // Loaded.
            this.Loaded -= OnLoadHandCards;
            this.ViewModel.UpdateCardInfo("");
            // MQTT is started only when a server URL is configured; otherwise only the initial
            // UpdateCardInfo("") load runs.
            if (!string.IsNullOrEmpty(Common.mqttUrl))
            {
                this.ViewModel.InitMqtt();
            }
        }

        /// <summary>
        /// 选中功能按钮: 打开功能界面
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes are ignored, and so is a SelectFunc change to null.
            if (e.PropertyName == "SelectFunc" && this.ViewModel.SelectFunc != null)
            {
                OpenFunc(this.ViewModel.SelectFunc.FuncCode);
            }
        }

        /// <summary>
        /// 以选中的手牌（或录入的卡号）打开功能界面, 关闭后刷新一览
        /// </summary>
        private void OpenFunc(string funcCode)
        {
            var model = this.ViewModel.SelectHandCard?.handCardDetailModel;
            // The selected card's number wins, then the typed number, then "". For example, with
            // no selection and InputCardNo "123", cardNo is "123" and cardId is "".
            string cardNo = model?.cardno ?? this.ViewModel.InputCardNo ?? "";
            string cardId = model?.id.ToString() ?? "";
            Window view;
            try
            {
                switch (funcCode)
                {
                    case "DepositView": view = new DepositView(cardNo); break;
                    // These cases also keep the new window in a field, which holds the most
                    // recently opened instance.
                    case "ManualOpenView": view = this._manualOpenView = new ManualOpenView(); break;
                    case "QuickInsertView": view = new QuickInsertView(cardNo); break;
                    case "QueryCardBillView": view = new QueryCardBillView(cardNo); break;
                    case "SpecialCardTypeView": view = new SpecialCardTypeView(cardNo); break;
                    case "SpecialRemarkView": view = new SpecialRemarkView(cardNo, cardId); break;
                    case "HandCardRemarkView": view = new HandCardRemarkView(cardNo); break;
                    case "ChangeHandCardView": view = new ChangeHandCardView(); break;
                    case "TpView": view = this._tpView = new TpView(); break;
                    case "CancelAsReadingView": view = new CancelAsReadingView(cardId); break;
                    case "OperatorView": view = new OperatorView(cardNo); break;
                    // The payment amount falls back to 0 when no hand card is selected.
                    case "QRCodePayView": view = new QRCodePayView(new Dictionary<string, object> { { "cardNo", cardNo }, { "amount", model?.TotalAmount ?? 0 } }); break;
                    case "HandDepositHisView": view = new BN_Base.Views.HandDepositHisView(); break;
                    case "NotificationView": view = this.stepView = new BN_Base.Views.NotificationView(); break;
                    // An unknown code returns at once; the finally block still resets the tab
                    // index, but no search is run.
                    default: return;
                }
                view.Owner = Window.GetWindow(this);
                // ShowDialog blocks until the window closes, so the code after this point runs
                // only after the user is done.
                view.ShowDialog();
            }
            finally
            {
                //功能界面关闭 (或打开失败) 后回到手牌一览
                __GlobalData.MainTabSelectedIndex = 0;
            }
            // This is reached only after a normal close. If a constructor or the dialog throws,
            // the exception passes through finally and the refresh is skipped.
            this.ViewModel.SearchCommand.Execute(null);
        }


        #endregion

        #region View-ViewModel Bindings
        /// <summary>
        /// Gets or sets the ViewModel.
        /// </summary>
        /// <value>The ViewModel.</value>
        private DRAROTRA.ViewModels.HandCardViewModel ViewModel { get; set; }
        #endregion

        #region Fields
        private ManualOpenView _manualOpenView = null;
        private BN_Base.Views.NotificationView stepView = null;
        private TpView _tpView = null;
        #endregion

        #region Command Handlers
        private void OnClickHelp(object e, RoutedEventArgs o)
        {
            // Shows the help view inside the DialogHost whose identifier is "BtnsDialog".
            DialogHost.Show(new TakeCareView(), "BtnsDialog");
        }

        private void OnScrollViewerMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The offset moves by ten times the wheel delta against the wheel direction. For
            // example, one notch up (Delta 120) scrolls 1200 units to the left.
            this.scrollViewer1.ScrollToHorizontalOffset(this.scrollViewer1.HorizontalOffset - (e.Delta * 10));
        }

        public void GetInputFocus()
        {
        }

        public void SetHandCardReading()
        {
        }

        #endregion

        #region key event
        #region agora*
        private BN_Utils.Utils.HotKey agoraF1HotKey;
        #endregion
        #region page*
        private BN_Utils.Utils.HotKey prevPageAlp;
        private BN_Utils.Utils.HotKey nextPageAlp;
        private BN_Utils.Utils.HotKey otherHotKey;

        #endregion
        #endregion

    }
}

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mantin.Controls.Wpf.Notification;
using System.Windows.Threading;
using BN_Utils.Utils.AgentIdentify;
using BN_Utils.Utils;

using DRAROTRA.ViewModels;
using DRAROTRA.IServices;
using BN_Base;
using System.Windows.Interop;
using BN_Utils.Utils.Window;
using BN_Base.Views;
using DRAROTRA.Resources.Messages;
using BN_Utils.Services;

using System.Windows.Forms;
using BN_Utils.Utils.HandCard;
using DRAROTRA.Services;
using Microsoft.Win32;
using BN_Utils.Utils.ViewModel;
using Newtonsoft.Json;
using DRAROTRA.Core.Models;
using System.Windows.Resources;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.TextFormatting;
using System.Windows.Forms.VisualStyles;
using DRAROTRA.Providers;
using BN_Utils.Utils.Print;
using MaterialDesignThemes.Wpf;
using BN_Base.Core.Message;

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

            this.Loaded += (e, o) =>
            {
                try
                {
                    NotificationManager.Default.Clear();
                }
                catch (Exception ee)
                {
                    Cliver.Log.Error(ee.ToString());
                }
            };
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
            DialogHost.Show(new TakeCareView(), "BtnsDialog");
        }

        private void OnScrollViewerMouseWheel(object sender, MouseWheelEventArgs e)
        {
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

using System;
using System.Windows;
using System.Windows.Controls;
using BN_Utils.Utils.StaffCard;
using T_BuffetCtrl.ViewModels;

namespace T_BuffetCtrl.Views
{
    /// <summary>
    /// 自助餐主界面: 刷员工卡登记用餐
    /// </summary>
    public partial class StaffPanel : UserControl
    {
        /// <summary>
        /// 正在显示的自助餐界面
        /// </summary>
        public static StaffPanel CurrentWindow { get; private set; }

        private readonly TBuffetViewModel vm;

        public StaffPanel()
        {
            InitializeComponent();
            // The strings are merged only once. "CloseTime" is the probe key, so loading the panel
            // again does not add the dictionary twice.
            if (Application.Current.TryFindResource("CloseTime") == null)
            {
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/T_BuffetCtrl;component/src/T_BuffetCtrl/Views/BuffetStrings.xaml", UriKind.Relative) });
            }
            this.DataContext = this.vm = new TBuffetViewModel();
            this.Loaded += delegate
            {
                // Loaded and Unloaded are a pair. CurrentWindow, card reading and the timers start
                // here and are undone on Unloaded, so an unloaded panel reads no cards.
                CurrentWindow = this;
                StaffCardHandler.SetReadMode(this.vm);
                this.vm.StartTimer(true);
            };
            this.Unloaded += delegate
            {
                CurrentWindow = null;
                this.vm.StopTimer();
                this.vm.StopMealTimer();
                StaffCardHandler.StopReadMode();
            };
        }

        /// <summary>
        /// 在界面上显示消息, 3 秒后自动关闭
        /// </summary>
        public void ShowMessageBox(string message)
        {
            BN_Window bn = new BN_Window();
            MessageView messageView = new MessageView();
            messageView.ConfirmSelectClick += delegate (bool r) { bn.Close(); };
            messageView.messageText.Text = message;
            bn.Content = messageView;
            // ShowDialog blocks until the message closes, either by OK or by its 3-second timer.
            bn.ShowDialog();
        }
    }
}

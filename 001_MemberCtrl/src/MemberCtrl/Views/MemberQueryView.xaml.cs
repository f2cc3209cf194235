/*
 * Shows a member lookup window that searches by card number through the shared query controller.
 * Each search passes the query text, the snackbar for messages and the scroll viewer that shows
 * the results. The constructor sets the view model and turns off the card-holder photo flag in the
 * shared configuration. When a card number is given, it also fills the box and searches at once.
 * Enter in the box repeats the search, and txtSearch and TakeParent expose the box and the view
 * model to other code.
 */
using BN_Base.ViewModels;
using MemberCtrl.Bll;
using MemberCtrl.ViewModels;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MemberCtrl.Views
{
    /// <summary>
    /// MemberQueryView.xaml 的交互逻辑
    /// </summary>
    public partial class MemberQueryView : Window
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cardNo">传递默认的会员卡号</param>
        public MemberQueryView(string cardNo = null)
        {
            InitializeComponent();
            this.DataContext = new MemberQueryViewModel(this, cardNo);
            // This flag lives in the application-wide configuration. It is reset each time the
            // window is constructed, before any query, so the automatic search below runs with it
            // off.
            App.mcApp.config.isShowCardHolderPhoto = false;
            // A null or empty card number skips the automatic search. For example, calling
            // MemberQueryView() opens an empty box and waits for input.
            if (!String.IsNullOrEmpty(cardNo))
            {
                this.inputText.Text = cardNo;
                App.mcApp.CtrlQueryview.MemberQuery(this.inputText.Text, this.memberQuerySnackeBar, this.scrollViewer);
            }

        }

        /// <summary>
        /// 查询框 (也用于模拟刷卡)
        /// </summary>
        public TextBox txtSearch => this.inputText;

        /// <summary>
        /// 提示显示在本窗口的视图模型上
        /// </summary>
        public BaseViewModel TakeParent()
        {
            // The result is null if the DataContext is not a BaseViewModel.
            return this.DataContext as BaseViewModel;
        }
        /// <summary>
        /// 快捷键查询
        /// </summary>
        /// <param name="sender">快捷键按下</param>
        private void barcodeEleven_TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (RegularEnum.KeyRegular(e, RegularEnum.ENTER))
            {
                // The box text is passed as it stands, empty included. Any validation is left to
                // MemberQuery.
                App.mcApp.CtrlQueryview.MemberQuery(this.inputText.Text, this.memberQuerySnackeBar, this.scrollViewer);
            }
        }
        /// <summary>
        /// 一查看滑动鼠标内容超过ScrollViewer，这个里面会自动变化页面
        /// </summary>
        private void btnQueryDetail_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The original wheel event is marked handled and a copy with the same device,
            // timestamp and delta is raised on scrollViewer. Wheel movement over the detail
            // element therefore scrolls the outer viewer.
            e.Handled = true;
            MouseWheelEventArgs e2 = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            e2.RoutedEvent = UIElement.MouseWheelEvent;
            this.scrollViewer.RaiseEvent(e2);
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void OnCloseWindow()
        {
            // The one-second wait runs off the UI thread, and Close is queued back on the calling
            // thread's synchronization context.
            var searchTask = Task.Factory.StartNew(() => {Thread.Sleep(TimeSpan.FromSeconds(1));});
            searchTask.ContinueWith((p) =>
            {
                this.Close();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// 返回
        /// </summary>
        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            // Only a tagged button closes the window, and it does so without setting DialogResult.
            if ((e.OriginalSource as Button).Tag != null)
            {

                this.Close();
            }
        }
    }
}

/*
 * Opens a window for one room id. It builds an OpenRoom2ViewModel with a close callback, which
 * closes the window after a delay the view model supplies, and a failure callback. It then acts on
 * the code passed in: ERROR_MEMBER_CARDINFO runs the card-info query at once, and
 * ERROR_MEMBER_ROOMSTATUS shows a modal notice and then schedules the window's close. The view
 * model becomes the main element's DataContext last.
 */
using BBA01.ViewModels.OpenRoom2;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// OpenRoom2View.xaml 的交互逻辑
    /// </summary>
    public partial class OpenRoom2View : Window
    {
        public string roomId { get; set; }
        public string roomNo { get; set; }
        public OpenRoom2View(string roomId, string roomNo = null, int code = 0)
        {
            InitializeComponent();
            // A queue is created only when the XAML supplied none, so the snackbar always has a
            // queue to post to.
            if (openRoom2SnackeBar.MessageQueue == null)
            {
                openRoom2SnackeBar.MessageQueue = new MaterialDesignThemes.Wpf.SnackbarMessageQueue();
            }
            this.roomId = roomId;
            this.roomNo = roomNo;

            DirectoryPageCacheView.pageDialogStack.Add(this);

            // The view model passes a time value, which Utility.RunTask uses to delay OnCloseFunc,
            // so the view model decides when the window closes.
            var viewModel = new OpenRoom2ViewModel(this.roomId,time => Utility.RunTask(time, OnCloseFunc),OnCloseFailFunc);
            viewModel.roomNo = roomNo;
            viewModel.view = this;
            if (code == ComCode.ERROR_MEMBER_CARDINFO)
            {
                viewModel.MassCardInputOverBaseInfoQuery();
            }
            else if (code == ComCode.ERROR_MEMBER_ROOMSTATUS)
            {
                KfWornNoticeView kfWornNoticeView = new KfWornNoticeView("房间状态异常，请联系管理员处理！");
                // ShowDialog blocks until the notice is dismissed, so the two-unit close timer
                // starts only afterwards.
                kfWornNoticeView.ShowDialog();
                Utility.RunTask(2, () =>
                {
                    // The close is marshalled onto the application dispatcher because WPF windows
                    // must be closed on their UI thread.
                    Application.Current.Dispatcher.BeginInvoke((Action)delegate {
                        try
                        {
                            this.Close();
                        }
                        catch
                        {

                        }
                    });
                    
                });
            }
            main.DataContext = viewModel;
        }

        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 关闭窗口方法
        /// </summary>
        public void OnCloseFunc()
        {
            // This runs from the delayed task, so Close is queued on the UI dispatcher instead of
            // being called directly.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(delegate {
                try
                {
                    this.Close();
                }
                catch
                {

                }
            }));
            
        }
        /// <summary>
        /// 发卡失败退出
        /// </summary>
        public void OnCloseFailFunc()
        {
        }

        private void gridMain_KeyDown(object sender, KeyEventArgs e)
        {

        }
    }
}

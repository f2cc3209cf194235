/*
 * Shows a modal face-authentication window for one member number. The constructor stores the
 * number and passes this window's snackbar to the shared picture-capture controller's OpenPic. The
 * window does not decide the result itself. Callers end it in one of two ways: OnCloseWindow
 * closes after a one-second background wait and sets DialogResult to the given outcome, while
 * OnCloseWindowFailed closes at once with false.
 */
using MemberCtrl.Bll;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace MemberCtrl.Views
{
    /// <summary>
    /// FaceAuthView.xaml 的交互逻辑
    /// </summary>
    public partial class FaceAuthView : Window
    {
        /// <summary>
        /// 会员号
        /// </summary>
        private string _memberId;

        /// <summary>
        /// 会员号
        /// </summary>
        public string memberId {
            set { this._memberId = value; }
            get { return this._memberId; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="memberId">会员号</param>
        public FaceAuthView(string memberId)
        {
            // InitializeComponent has to run first, so that faceAuthSnackeBar exists before it is
            // handed to OpenPic.
            InitializeComponent();
            this._memberId = memberId;
            App.mcApp.CtrlPicCapture.OpenPic(faceAuthSnackeBar);
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="flg">认证结果</param>
        public void OnCloseWindow(bool flg)
        {
            // The one-second sleep runs on a pool thread, so closing is delayed without blocking
            // the UI thread.
            var searchTask = Task.Factory.StartNew(() => { Thread.Sleep(TimeSpan.FromSeconds(1)); });
            // The continuation is scheduled on the synchronization context captured at this call.
            // OnCloseWindow must therefore be called from the UI thread, because setting
            // DialogResult and calling Close both touch the window.
            searchTask.ContinueWith((p) =>
            {
                this.DialogResult = flg;
                this.Close();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// 认证失败关闭窗口
        /// </summary>
        public void OnCloseWindowFailed()
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}

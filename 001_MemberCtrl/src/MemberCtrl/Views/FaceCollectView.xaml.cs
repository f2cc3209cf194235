/*
 * Shows the captured face images for one card number and collection type, and lets the operator
 * save them. The constructor binds the face list to faceItems. Unless the configuration is in
 * center mode, it also passes the snackbar, this window, the list, the type and the card number to
 * the face controller's BackImg. The collect shortcut key and a click on a tagged close button
 * both send that same data to SaveImg. OnCloseWindow closes after a one-second wait and continues
 * on the caller's synchronization context.
 */
using MemberCtrl.Bll;
using MemberCtrl.Models.Face;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MemberCtrl.Views
{
    /// <summary>
    /// FaceCollectView.xaml 的交互逻辑
    /// </summary>
    public partial class FaceCollectView : Window
    {
        /// <summary>
        /// 获取的图片Buffer
        /// </summary>
        private List<MCFaceInfoModel> _faceList;
        /// <summary>
        /// 会员号
        /// </summary>
        private string _confirmCardNo;
        /// <summary>
        /// 采集类型
        /// </summary>
        private int _type;
        /// <summary>
        /// 会员号
        /// </summary>
        public string cardNo {
            set { this._confirmCardNo = value; }
            get { return this._confirmCardNo; }
        }
        /// <summary>
        /// 像素组
        /// </summary>
        public List<MCFaceInfoModel> faceList
        {
            set { this._faceList = value; }
            get { return this._faceList; }
        }
        /// <summary>
        /// 采集类型
        /// </summary>
        public int type
        {
            set { this._type = value; }
            get { return this._type; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="faceList">采集的图片</param>
        public FaceCollectView(string cardNo, List<MCFaceInfoModel> faceList, int type)
        {
            InitializeComponent();
            // The same list instance is kept in the field, exposed through faceList and used as
            // the ItemsSource, so BackImg and SaveImg receive the list that is on screen.
            this._faceList = faceList;
            this._confirmCardNo = cardNo;
            this._type = type;
            this.faceItems.ItemsSource = faceList;
            this.btn_close.Focus();
            // In center mode BackImg is skipped, and the window only displays the list it was
            // given.
            if (!App.mcApp.config.isCenterMode) {
                App.mcApp.CtrlFaceCtrl.BackImg(this.faceCollectSnackeBar, this, faceList, this._type, this._confirmCardNo);
            }
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void OnCloseWindow()
        {
            // The wait runs off the UI thread, and the continuation must be queued on the UI
            // context, so call this method from the UI thread.
            var searchTask = Task.Factory.StartNew(() => { Thread.Sleep(TimeSpan.FromSeconds(1)); });
            searchTask.ContinueWith((p) =>
            {
                this.Close();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        

        /// <summary>
        ///  按键控制
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // KeyRegular decides whether the pressed key matches FACE_COLLECT_KEY. Any other key
            // falls through with no action.
            if (RegularEnum.KeyRegular(e, RegularEnum.FACE_COLLECT_KEY))
            {
                App.mcApp.CtrlFaceCtrl.SaveImg(faceCollectSnackeBar, this, this._faceList, this._type, this._confirmCardNo);
            }
        }

        /// <summary>
        /// 退出或返回
        /// </summary>
        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless the clicked element carries a Tag. When it does, the click
            // saves the same data as the shortcut key. This handler never closes the window
            // itself.
            if ((e.OriginalSource as Button).Tag != null)
            {
                App.mcApp.CtrlFaceCtrl.SaveImg(faceCollectSnackeBar, this, this._faceList, this._type, this._confirmCardNo);    
            }
        }
    }
}

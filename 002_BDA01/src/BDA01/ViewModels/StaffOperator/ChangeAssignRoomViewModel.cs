/*
 * Changes the room of one order from a dialog: the view, occupant ID and order ID come in through
 * the constructor, and the submit command runs OnClickSubmit with the room number bound to
 * NewRoomNo. Submission lays a grey modal cover over the view's WindowInfo window and sends the
 * order ID and room number to the BDA01 service. It then reports success and closes the view about
 * one second later; on an exception it removes the cover, shows an error box and logs the
 * exception.
 */
using BDA01.IServices;
using BDA01.Views;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Utility.Tool;
using static BDA01.Views.ChangeAssignRoomView;
using Utility.Tool.Controls;
using System.Windows.Controls;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils;

namespace BDA01.ViewModels.StaffOperator
{
    /// <summary>
    /// BDA01-T008A 更改房间VM
    /// </summary>
    public class ChangeAssignRoomViewModel : BaseViewModel
    {
        #region 属性变量
        /// <summary>
        /// 新房间号
        /// </summary>
        private string  _NewRoomNo;

        /// <summary>
        /// 新房间号
        /// </summary>
        public string NewRoomNo
        {
            get { return _NewRoomNo; }
            set { base.SetProperty(ref _NewRoomNo, value); }
        }

        /// <summary>
        /// 是否允许提交
        /// </summary>
        private bool _IsEnable = true;

        /// <summary>
        /// 是否允许提交
        /// </summary>
        public bool IsEnable
        {
            get { return _IsEnable; }
            set { base.SetProperty(ref _IsEnable, value); }
        }

        /// <summary>
        /// 业务后台
        /// </summary>
        private IBDA01Service _BDA01Service;

        /// <summary>
        /// BDA01 业务操作接口
        /// </summary>
        private IBDA01Service BDA01Service
        {
            get { return _BDA01Service; }
            set { _BDA01Service = value; }
        }

        /// <summary>
        /// 提交命令
        /// </summary>
        DelegateCommand _OnClickSubmitCommand;

        /// <summary>
        /// 提交命令
        /// </summary>
        public DelegateCommand OnClickSubmitCommand
        {
            get { return _OnClickSubmitCommand; }
            set { this._OnClickSubmitCommand = value; }
        }

        /// <summary>
        /// view
        /// </summary>
        private ChangeAssignRoomView _view;

        /// <summary>
        /// view
        /// </summary>
        public ChangeAssignRoomView view
        {
            get { return _view; }
            set { this._view = value; }
        }

        /// <summary>
        /// 入住者ID
        /// </summary>
        private string _staffId;

        /// <summary>
        /// 入住者ID
        /// </summary>
        public string staffId
        {
            get { return _staffId; }
            set { _staffId = value; }
        }

        /// <summary>
        /// 订单ID
        /// </summary>
        private string _orderId;

        /// <summary>
        /// 订单ID
        /// </summary>
        public string orderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }
        #endregion 属性变量

        #region 方法
        /// <summary>
        /// 创建构造函数
        /// </summary>
        /// <param name="view"></param>
        /// <param name="staffId"></param>
        /// <param name="orderId"></param>
        public ChangeAssignRoomViewModel(ChangeAssignRoomView view, string staffId, string orderId)
        {
            //赋值
            this.staffId = staffId;
            this.view = view;
            this.orderId = orderId;

            #region 绑定事件

            //绑定提交命令
            this.OnClickSubmitCommand = new DelegateCommand(
                new Action<object>(this.OnClickSubmit),
                new Func<object, bool>((o) => true));

            this.BDA01Service = new IServices.BDA01Service.BDA01Service();
            #endregion 绑定事件
        }

        /// <summary>
        /// 进行确认按钮
        /// </summary>
        /// <param name="obj"></param>
        public async void OnClickSubmit(object obj)
        {
            #region 创建遮罩层窗口
            //创建遮罩层内容
            CoverContentView myCover = new CoverContentView();
            // The cover content is 20 units smaller than the covered window in each direction,
            // e.g. an 800 by 600 window gives a 780 by 580 cover.
            myCover.Width = this.view.WindowInfo.Width - 20;
            myCover.Height = this.view.WindowInfo.Height - 20;

            //创建CoverWindow  且把遮罩层放入的覆盖的窗口（WindowInfo）
            Window myCoverWindow = new Window();
            // Alpha 168 of 255 makes the covering window a partly see-through grey, so the view
            // stays faintly visible beneath it.
            myCoverWindow.Background = new SolidColorBrush(Color.FromArgb(168, 178, 178, 178));
            myCoverWindow.WindowStyle = WindowStyle.None;//窗口样式没有窗口
            myCoverWindow.ResizeMode = ResizeMode.NoResize;//禁止调整窗口大小
            myCoverWindow.ShowInTaskbar = false;//不在任务栏显示
            // WPF only accepts AllowsTransparency together with WindowStyle.None, which is set
            // above; without transparency the alpha in the background brush would not show.
            myCoverWindow.AllowsTransparency = true;
            myCoverWindow.Owner = this.view.WindowInfo;
            myCoverWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;//窗口起始位置是屏幕中央
            myCoverWindow.Width = this.view.WindowInfo.ActualWidth;
            myCoverWindow.Height = this.view.WindowInfo.ActualHeight;
            myCoverWindow.Content = myCover;
            #endregion 创建遮罩层窗口

            #region 显示遮罩层窗口
            try
            {
                // The lambda is how the service puts text into the cover's text block; the order
                // ID and NewRoomNo make up the change request.
                var result = this.BDA01Service.BDA01_T008_C((x) => myCover.textBlock.Text = x, this.orderId, this.NewRoomNo);
                //显示遮罩层
                myCoverWindow.ShowDialog();
                // ShowDialog above blocks until the cover window is closed, so the success message
                // is only shown after that.
                this.view.SnackMsg("更改成功");

                // The close is scheduled off the current call so the handler returns at once; the
                // one-second delay leaves the success message on screen before the view closes.
                new Action(async () =>
                {
                    await Task.Delay(1000);
                    #region 回调
                    Action action = () =>
                    {
                        this.view.DialogResult = true;
                    };
                    // DialogResult is set on the view's own thread by marshalling through its
                    // Dispatcher; setting it closes the view as a dialog and reports true to the
                    // caller.
                    this.view.Dispatcher.Invoke(action);
                    #endregion 回调
                }).BeginInvoke(null, null);
            }
            catch (Exception ex)
            {
                // Re-enabling the view and closing the cover undo the blocking state so the user
                // can edit the room number and submit again.
                this.view.IsEnabled = true;
                //关闭窗口
                myCoverWindow.Close();

                //显示信息框
                CusMessageBox.Show("网络异常，请联系维护人员！", "提示", MsgImage.Error);

                //打印日志
                Logger.Debug(ex);

            }
            #endregion 显示遮罩层窗口
        }
        #endregion  方法
    }
}

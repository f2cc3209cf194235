/*
 * A dialog for entering a room number that works in two modes. The one-argument constructor binds
 * a ChangeRoomViewModel, which then handles submission. The titled constructor clears that
 * binding, so the window only collects input. On OK, the trimmed text box value either goes to the
 * view model and its submit command runs, or OnCloseWindow stores it in newRoomNo and closes with
 * DialogResult true.
 */
using BDA01.ViewModels.StaffOperator;
using MaterialDesignThemes.Wpf;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BDA01.Views
{
    /// <summary>
    /// ChangeRoomView.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeRoomView : Window
    {
        string _newRoomNo;
        /// <summary>
        /// 新房间号
        /// </summary>
        public string newRoomNo
        {
            get { return _newRoomNo; }
            set { _newRoomNo = value; }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public ChangeRoomView(string roomNo)
        {
            InitializeComponent();
            this.PreviewKeyDown += Window_KeyDown;
            this.MouseLeftButtonDown += MainWnd_MouseLeftButtonDown;
            newRoomNo = roomNo;
            NewRoomNo.Text = roomNo;
            btn_close.Click += btn_close_Click;
            this.DataContext = new ChangeRoomViewModel(this, roomNo);
        }

        /// <summary>
        /// 带标题 (如 "安排位置")
        /// </summary>
        public ChangeRoomView(string roomNo, string title) : this(roomNo)
        {
            this.Title = title;
            // Removing the view model set by the chained constructor makes btn_ok_Click fall
            // through to OnCloseWindow, so the caller reads roomNo after a true DialogResult.
            this.DataContext = null;
        }

        /// <summary>
        /// 房间号 (newRoomNo)
        /// </summary>
        public string roomNo => newRoomNo;

        #region 事件
        /// <summary>
        /// 窗体快捷键响应事件
        /// </summary>
        void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// 鼠标左键按下事件，释放主窗体拖动支持
        /// </summary>
        private void MainWnd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// 关闭按钮点击事件
        /// </summary>
        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// 换房窗口由视图模型提交; 带标题的只取输入
        /// </summary>
        private void btn_ok_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ChangeRoomViewModel vm)
            {
                // The view model gets the trimmed input before its submit command runs with a null
                // parameter, and the return skips the local close path.
                vm.NewRoomNo = NewRoomNo.Text.Trim();
                vm.OnClickSubmitCommand.Execute(null);
                return;
            }
            OnCloseWindow();
        }

        /// <summary>
        /// 确认搬床按钮点击事件
        /// </summary>
        public void OnCloseWindow()
        {
            // Null text becomes "", so blank or whitespace-only input keeps the window open with
            // focus on the box; for example "  305 " is stored as "305".
            this.newRoomNo = (NewRoomNo.Text==null)?"":NewRoomNo.Text.Trim();

            if (newRoomNo == "")
            {
                NewRoomNo.Focus(); return;
            }

            this.DialogResult = true;
            this.Close();
        }
        #endregion
    }
}

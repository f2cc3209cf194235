/*
 * A dialog for editing a waiting-queue entry. Its view model receives this window, the
 * JSOnWaitingModel and a new BDA01Service, while the window itself only handles Escape, dragging
 * and closing. The close button sets DialogResult false and the public OnCloseWindow sets it true.
 */
using BDA01.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BDA01.ViewModels.ShowMode2;

namespace BDA01.Views
{
    /// <summary>
    /// EditJsWaitingView.xaml 的交互逻辑
    /// </summary>
    public partial class EditJsWaitingView : Window
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public EditJsWaitingView(JSOnWaitingModel model)
        {
            InitializeComponent();
            this.PreviewKeyDown += Window_KeyDown;
            this.MouseLeftButtonDown += MainWnd_MouseLeftButtonDown;

            btn_close.Click += btn_close_Click;
            // The service is assigned through the initializer, after the view model constructor
            // has run with the window and model.
            this.DataContext = new EditJsWaitingViewModel(this, model) { bda01Service = new IServices.BDA01Service.BDA01Service() };
        }

        /// <summary>
        /// 从看板的等候队列打开 (分配成功后看板收到消息重新加载)
        /// </summary>
        public EditJsWaitingView(JSOnWaitingModel model, ShowMode2ViewModel board) : this(model)
        {
        }

        #region 事件
        /// <summary>
        /// 窗体快捷键响应事件
        /// </summary>
        void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape closes without setting DialogResult, which ShowDialog reports as false,
                // like the close button.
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
        /// 确认关闭窗体
        /// </summary>
        public void OnCloseWindow()
        {
            this.DialogResult = true;
            this.Close();
        }
        #endregion
    }
}

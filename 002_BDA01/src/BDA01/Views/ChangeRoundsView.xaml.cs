/*
 * A drag-movable dialog whose logic lives in a ChangeRoundsViewModel built from the staff id and
 * type id and handed this window. The close button sets DialogResult false and OnCloseWindow sets
 * it true, so the ShowDialog caller can tell cancel from confirm.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BDA01.ViewModels.StaffOperator;

namespace BDA01.Views
{
    /// <summary>
    /// ChangeRoundsView.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeRoundsView : Window
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public ChangeRoundsView(string staffId, string typeId)
        {
            InitializeComponent();
            this.DataContext = new ChangeRoundsViewModel(this, staffId, typeId);
            this.PreviewKeyDown += Window_KeyDown;
            this.MouseLeftButtonDown += MainWnd_MouseLeftButtonDown;

            btn_close.Click += btn_close_Click;
        }

        #region 事件
        /// <summary>
        /// 窗体快捷键响应事件
        /// </summary>
        void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without setting DialogResult, which ShowDialog reports as false, the
            // same as the close button.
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
        /// 确认关闭窗体
        /// </summary>
        public void OnCloseWindow()
        {
            // Public so code holding the window, such as the view model given it in the
            // constructor, can confirm and close the dialog.
            this.DialogResult = true;
            this.Close();
        }
        #endregion
    }
}

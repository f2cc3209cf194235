/*
 * Code-behind for a window shown for one OrderItemModel. The constructor attaches a
 * ChangeItemViewModel built from this window and the item, loads the XAML, then calls UcEvent. The
 * Escape key and the button handler both route through OnCloseWindow, which only closes the
 * window. A mouse handler lets the user drag the window.
 */
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using System.Windows.Input;
using BEA01.ViewModels.ChangeItem;
using BEA01.Models.BillOperatorModel;

namespace BEA01.Views
{
    /// <summary>
    /// ChangeItemView.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeItemView : Window
    {
        #region ---------------------------成员变量---------------------------
        private bool isCloseAsTrue = false;          //关闭方式
        #endregion ---------------------------成员变量---------------------------

        #region ---------------------------构造方法---------------------------

        public ChangeItemView(OrderItemModel itemModel)
        {
            // The view model is assigned before InitializeComponent, so the bindings created while
            // the XAML loads already have their data context.
            this.DataContext = new ChangeItemViewModel(this,itemModel);
            InitializeComponent();
            this.UcEvent();
        }
        #endregion ---------------------------构造方法---------------------------
        #region ---------------------------事件操作---------------------------

        #region ---------------------------窗口UI显示生成---------------------------
        /// <summary>
        /// ESC主窗体关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.OnCloseWindow();
        }
        /// <summary>
        /// 移动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveWindow(object sender, MouseButtonEventArgs e)
        {
            // WPF's DragMove throws unless the left mouse button is down, so this handler only
            // works when wired to a left-button press.
            this.DragMove();
        }
        /// <summary>
        /// 窗口关闭为取消
        /// </summary>
        public void OnCloseWindow()
        {
            // Public so that any code holding the window reference can close it, such as the view
            // model that receives this in the constructor.
            this.Close();
        }
        /// <summary>
        /// 取消关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Add_Click(object sender, RoutedEventArgs e)
        {
            // Only closes the window and records no result, the same as pressing Escape.
            this.OnCloseWindow();
        }
        #endregion ---------------------------窗口UI显示生成---------------------------
        #endregion ---------------------------事件操作---------------------------
    }
}

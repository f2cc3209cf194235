/*
 * Code-behind for the cashier report window. The constructor passes this window and a new
 * SplashScreenWin to a CashierReportViewModel and loads the XAML. It then calls Window_Loaded
 * directly to set StartTime's font size, and calls UcEvent last. Escape and the close button both
 * set isCloseAsTrue before closing. A wheel handler replaces the ScrollViewer's default scrolling
 * with its own step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using BEA01.ViewModels.CashierReport;
using System.Windows.Threading;
using System.Windows.Interop;
using BEA01.ViewModels.BillOperator;
using BEA01.Models.BillOperatorModel;
using BEA01;

namespace BEA01.Views
{
    /// <summary>
    /// CashierReportView.xaml 的交互逻辑
    /// </summary>
    public partial class CashierReportView : Window
    {
        #region ---------------------------成员变量---------------------------
        private bool isCloseAsTrue = false;          //关闭方式
        #endregion ---------------------------成员变量---------------------------

        #region ---------------------------构造方法---------------------------
        public CashierReportView()
        {
            SplashScreenWin splashScreenWin = new SplashScreenWin();
            // The view model is set before InitializeComponent, so the bindings see it as soon as
            // the XAML loads.
            this.DataContext = new CashierReportViewModel(this, splashScreenWin);
            InitializeComponent();
            // Must come after InitializeComponent, because StartTime exists only once the XAML is
            // loaded. The null arguments are fine since the handler never reads them.
            Window_Loaded(null, null);
            this.UcEvent();
        }     
        #endregion ---------------------------构造方法---------------------------

        #region ---------------------------事件操作---------------------------
        /// <summary>
        /// ESC主窗体关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape goes through CloseWindow, so it also marks the close as true.
            if (e.Key == Key.Escape)
                this.CloseWindow(null, null);
        }
        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseWindow(object sender, RoutedEventArgs e)
        {
            this.isCloseAsTrue = true;
            this.OnCloseWindow();
        }    
        /// <summary>
        /// 鼠标滚轮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer viewer = sender as ScrollViewer;
            // The division is integer division: one notch up (Delta 120) gives 120/4 = 30, so the
            // offset drops by 30; Delta -120 raises it by 30.
            double newVOffset = viewer.VerticalOffset - e.Delta / 4;
            // Marking the event handled stops the ScrollViewer's own wheel scrolling, so only this
            // step applies.
            e.Handled = true;
            if (e.Delta > 0)
            {
                viewer.ScrollToVerticalOffset(newVOffset);
            }
            else
            {
                viewer.ScrollToVerticalOffset(newVOffset);
            }
        }

        #region ---------------------------窗口UI显示生成---------------------------
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.StartTime.SetFontSize();//设置日期的字体大小
        }

        #endregion ---------------------------窗口UI显示生成---------------------------
        #endregion ---------------------------事件操作---------------------------
    }
}

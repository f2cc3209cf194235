/*
 * Wires the cashier report date pickers to the view model and supplies small helpers: a snackbar
 * wrapper for in-window tips, a borderless loading window, and a date picker font-size extension.
 */
using System.Windows;
using System.Windows.Controls;

namespace BEA01.Views
{
    public partial class CashierReportView
    {
        /// <summary>
        /// 提示 (窗口内的提示条)
        /// </summary>
        public CashierReportMessage Container => new CashierReportMessage(this.reportSnackbar);

        private void UcEvent()
        {
            // Dates reach the view model as yyyy-MM-dd strings, and a cleared picker gives null.
            // DataContext must be a CashierReportViewModel here, or the cast throws.
            this.StartTime.SelectedDateChanged += (s, e) => ((ViewModels.CashierReport.CashierReportViewModel)this.DataContext).StartDate = this.StartTime.SelectedDate?.ToString("yyyy-MM-dd");
            this.EndTime.SelectedDateChanged += (s, e) => ((ViewModels.CashierReport.CashierReportViewModel)this.DataContext).EndDate = this.EndTime.SelectedDate?.ToString("yyyy-MM-dd");
        }

        public void OnCloseWindow()
        {
            // Without isCloseAsTrue the call does nothing.
            if (this.isCloseAsTrue)
            {
                this.Close();
            }
        }
    }

    public class CashierReportMessage
    {
        private readonly MaterialDesignThemes.Wpf.Snackbar snackbar;

        public CashierReportMessage(MaterialDesignThemes.Wpf.Snackbar snackbar)
        {
            this.snackbar = snackbar;
        }

        public void Show(string msg)
        {
            BN_Utils.SnackbarTools.ShowTip(msg, this.snackbar);
        }
    }

    /// <summary>
    /// 读取中的提示窗口
    /// </summary>
    public class SplashScreenWin : Window
    {
        public SplashScreenWin()
        {
            this.Content = new TextBlock { Text = "读取中...", Margin = new Thickness(24) };
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.WindowStyle = WindowStyle.None;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }

    public static class DatePickerExtensions
    {
        /// <summary>
        /// 日期选择的字号与窗口一致
        /// </summary>
        public static void SetFontSize(this DatePicker picker)
        {
            // When the picker has no window yet, the system message font size is used.
            picker.FontSize = Window.GetWindow(picker)?.FontSize ?? SystemFonts.MessageFontSize;
        }
    }
}

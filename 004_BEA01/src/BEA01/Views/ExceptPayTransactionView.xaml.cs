/*
 * Code-behind for the ExceptPayTransactionView window, whose logic lives in
 * ExceptPayTransactionViewModel. The window only closes on Escape, and unlike the payment windows
 * it reports a true dialog result and sets no mouse or cancel-button handlers.
 */
using System.Windows;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using BEA01.ViewModels.ExceptPayTransaction;

namespace BEA01.Views
{
    /// <summary>
    /// ExceptPayTransactionView.xaml 的交互逻辑
    /// </summary>
    public partial class ExceptPayTransactionView : Window
    {
        public ExceptPayTransactionView()
        {
            InitializeComponent();
            DataContext = new ExceptPayTransactionViewModel(this);
            Keyboard.AddKeyDownHandler(this, OnKeyDown);
        }
        #region 键盘、鼠标、退出窗口操作

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                OnCloseWindow();
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void OnCloseWindow()
        {
            this.DialogResult = true;
            this.Close();
        }


        #endregion
    }
}

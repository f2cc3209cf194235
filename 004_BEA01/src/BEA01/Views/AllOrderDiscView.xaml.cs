using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using System.Windows.Threading;
using BEA01.Iservices;
using BEA01.Models.BillOperatorModel;
using BEA01;
using BEA01.ViewModels.BillOperator;
using System.Windows.Input;

namespace BEA01.Views
{
    /// <summary>
    /// AllOrderDiscView.xaml 的交互逻辑
    /// </summary>
    public partial class AllOrderDiscView : Window
    {
        #region ---------------------------成员变量---------------------------
        /// <summary>
        /// Result handed back to the caller. OnSubmitted stores a List&lt;DiscViewModel&gt; here.
        /// </summary>
        public object payRes { get; set; }
        /// <summary>
        /// Set only right before closing, by OnSubmitted or OnCloseAsTrue. It decides whether the
        /// dialog ends with DialogResult true.
        /// </summary>
        private bool isCloseAsTrue = false;               //是否关闭行为为true
        #endregion ---------------------------成员变量---------------------------

        #region ---------------------------构造方法---------------------------
        public AllOrderDiscView(object parentViewModel)
        {
            // The view model exists before InitializeComponent, so bindings find it as soon as the
            // elements are created. It receives this window so it can call back into it.
            this.DataContext = new AllOrderDiscViewModel(this, parentViewModel);
            InitializeComponent();
            // Must follow InitializeComponent, which creates the radio buttons it subscribes to.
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
            // Esc goes through OnCloseWindow, so it returns true only if isCloseAsTrue was already
            // set.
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
            // DragMove works only while the left mouse button is down, so this must be wired to a
            // left-button press.
            this.DragMove();
        }
        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseWindow(object sender, RoutedEventArgs e)
        {
            this.OnCloseWindow();
        }
        /// <summary>
        /// 窗口关闭为取消
        /// </summary>
        public void OnCloseAsTrue()
        {
            // Ends the dialog with DialogResult true without touching payRes.
            this.isCloseAsTrue = true;
            this.OnCloseWindow();
        }
        /// <summary>
        /// 转入折扣金额获取焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zkje_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing the box checks its radio button, which through UcEvent sets Mode to 0.
            this.zkjeRadio.IsChecked = true;
        }
        /// <summary>
        /// 转入折扣率获取焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zkl_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing the box checks its radio button, which through UcEvent sets Mode to 1.
            this.zklRadio.IsChecked = true;
        }
        /// <summary>
        /// 转入实收金额获取焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ssje_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing the box checks its radio button, which through UcEvent sets Mode to 2.
            this.ssjeRadio.IsChecked = true;
        }
        /// <summary>
        /// 金额只能输入数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ssje_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // All three boxes share one filter: typed text containing anything but digits and '.'
            // is rejected.
            this.MoneyNumberValid(sender, e);
        }
        /// <summary>
        /// 金额只能输入数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zkjeText_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            this.MoneyNumberValid(sender, e);
        }
        /// <summary>
        /// 金额只能输入数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zklText_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            this.MoneyNumberValid(sender, e);
        }
        /// <summary>
        /// 实收金额文本框按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ssje_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in any of the three boxes submits, the same as clicking OK.
            this.TextBoxKeyEnterUpDown(sender, e);
        }
        /// <summary>
        /// 折扣金额文本框按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zkje_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.TextBoxKeyEnterUpDown(sender, e);
        }
        /// <summary>
        /// 折扣率文本框按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zkl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.TextBoxKeyEnterUpDown(sender, e);
        }
        /// <summary>
        /// 折扣率
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zkl_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only the discount-rate box is limited to one decimal place.
            this.MoneyNumberTextChanged(sender, e);
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nUMBtnSure_Click(object sender, RoutedEventArgs e)
        {
            //主动加载对应的控件
            this.zkjeText.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            // TextBox bindings update on focus loss by default, so each box is pushed explicitly.
            // Every Text must be bound, since GetBindingExpression returns null otherwise.
            this.zklText.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            this.ssjeText.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nUMBtnCanle_Click(object sender, RoutedEventArgs e)
        {

        }
        #endregion ---------------------------事件操作---------------------------
    }
}

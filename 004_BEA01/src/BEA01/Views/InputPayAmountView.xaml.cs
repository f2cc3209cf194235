using BEA01.ViewModels.InputPayAmount;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Text.RegularExpressions;
using MaterialDesignThemes.Wpf;

namespace BEA01.Views
{
    /// <summary>
    /// InputPayAmountView.xaml 的交互逻辑
    /// </summary>
    public partial class InputPayAmountView : Window
    {

        // 输入赠送金额
        private double _inputAmount;

        /// <summary>
        /// 界面展示界面对象
        /// </summary>
        public double inputAmount
        {
            // This is a plain backing field with no change notification, so bindings to
            // inputAmount do not refresh when it is set.
            get { return _inputAmount; }
            set { _inputAmount = value; }
        }
        /// <param name="paymethodModel">支付方式</param>
        public InputPayAmountView(object paymethodModel, double unpaidAmount)
        {
            InitializeComponent();

            // The view model gets this window along with the payment method and the amount still
            // unpaid.
            this.DataContext = new InputPayAmountViewModel(this, paymethodModel,unpaidAmount);
        }

        /// <summary>
        /// 离开柜台业务界面（拖动界面）
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void Grid_MouseLeftButtonDown(object d, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, which is true inside this handler. Marking
            // the event handled stops it from bubbling further.
            this.DragMove();
            e.Handled = true;
        }

        /// <summary>
        /// 关闭窗口,处理诱发事件（释放资源）
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void btn_close_Click(object d, RoutedEventArgs e)
        {

            OnCloseWindow();
        }

        /// <summary>
        /// 关闭支付方式窗口,reload 支付方式窗口
        /// </summary>
        public void OnCloseWindow()
        {
            /* 关闭支付方式窗口 */
            // 关闭支付方式窗口
            this.Close();
            // 调整高斯模糊系数
            ShowDialogBackEffect.Instance.hideGaussianBlur();
        }

        /// <summary>
        /// 判断输入是否是数字
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void textBox_PreviewTextInput(object d, TextCompositionEventArgs e)
        {
            // Setting Handled to true rejects the typed text. For example, "7" and "." pass, while
            // "a" or "-" is blocked, so a negative sign cannot be typed. Only typed text reaches
            // this check.
            e.Handled = new Regex("[^0-9.]+").IsMatch(e.Text); //数字+小数
        }

        /// <summary>
        /// 按钮程序的事件参数
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void btn_sure_Click(object d, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 输入的金额确定后
        /// </summary>
        public System.Action<string> cbInputMoney { get; set; }
    }
}

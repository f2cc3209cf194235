/*
 * Window code-behind for confirming an order: it hands itself, the caller's view model and an
 * optional type id to a ConfirmingOrderViewModel. Closing reports to that view model with a true
 * or false flag, and the close button reports false before closing the window.
 */
using System.Windows;
using System.Windows.Controls;
using BEA01.ViewModels.BillOperator;

namespace BEA01.Views
{
    /// <summary>
    /// ConfirmingOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class ConfirmingOrderView : Window
    {
        public string OrderNo { get; set; }
        public string OrderId { get; set; }

        public object operatorViewModel { get; set; }

        public ConfirmingOrderView(object viewModel,object typeId = null)
        {
            InitializeComponent();
            // The view model is created before operatorViewModel is assigned, so that property is
            // still null while the view model's constructor runs.
            DataContext = new ConfirmingOrderViewModel(this,viewModel,typeId);
            operatorViewModel = viewModel;
        }

        //关单-真---顾客支付成功保单自动完成
        public void OnCloseAsTrue()
        {
            ((ConfirmingOrderViewModel)DataContext).OnCloseWindow(this, true);
        }

        //关单-假
        public void OnCloseAsFalse()
        {
            ((ConfirmingOrderViewModel)DataContext).OnCloseWindow(this, false);
        }

        void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseAsFalse();
            Close();
        }
    }
}

/*
 * Adds a parameterless constructor and two lowercase aliases to the right-click menu view model:
 * viewModel and operateType read and write Item and FuncName directly. It also adds a small
 * service that shows and closes windows.
 */
using System.Windows;

namespace BEA01.ViewModels.VIPCardPay
{
    public partial class MouseRightMenuViewModel
    {
        /// <summary>
        /// 会员卡上的操作项
        /// </summary>
        public MouseRightMenuViewModel() : this(null)
        {
        }

        /// <summary>
        /// 操作的界面
        /// </summary>
        public object viewModel
        {
            get => this.Item;
            set => this.Item = value;
        }

        /// <summary>
        /// 操作的窗口标识
        /// </summary>
        public string operateType
        {
            get => this.FuncName;
            set => this.FuncName = value;
        }
    }
}

namespace BEA01.Services
{
    /// <summary>
    /// 窗口的显示
    /// </summary>
    public static class ServicesFactory
    {
        public static DockService DockService { get; } = new DockService();
    }

    public class DockService
    {
        public void Show(Window window)
        {
            // Owner is set before Show. With no current Application, Owner becomes null.
            window.Owner = Application.Current?.MainWindow;
            window.Show();
        }

        /// <summary>
        /// 关闭页签中的结账界面: 清空并隐藏
        /// </summary>
        public void Close(Views.BillOperatorView view)
        {
            // The view model is cleared first, and the view is then only collapsed, not closed.
            view.viewModel?.CleanUIData();
            view.Visibility = Visibility.Collapsed;
        }
    }
}

/*
 * A card-number entry window that creates its own KeyPassViewModel and, while it is shown, also
 * accepts staff cards through StaffCardHandler.
 */
using BN_Utils.Utils.StaffCard;
using PrideTro.ViewModel;
using System.Windows;

namespace PrideTro.Views
{
    /// <summary>
    /// 卡号输入键盘 (也可刷员工卡)
    /// </summary>
    public partial class KeyPassView : Window
    {
        public KeyPassView()
        {
            InitializeComponent();
            this.DataContext = new KeyPassViewModel(this);
            // 员工卡: 显示时开始读卡, 关闭时停止
            this.Loaded += delegate { StaffCardHandler.SetReadMode((KeyPassViewModel)this.DataContext); };
            this.Closed += delegate { StaffCardHandler.StopReadMode(); };
        }
    }
}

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
        }
    }
}

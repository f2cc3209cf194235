using System.Windows.Controls;

namespace FoodCtrl.Views
{
    /// <summary>
    /// 处理完成的提示 (在 RootDialog 中显示)
    /// </summary>
    public partial class RepeatCustomView : UserControl
    {
        public RepeatCustomView()
        {
            InitializeComponent();
        }
    }
}

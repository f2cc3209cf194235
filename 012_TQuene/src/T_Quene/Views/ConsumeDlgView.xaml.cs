using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace T_Quene.Views {
	/// <summary>
	/// ConsumeDlgView.xaml 的交互逻辑
	/// </summary>
	public partial class ConsumeDlgView : Window {
		// 构造函数
		public ConsumeDlgView(string cardNo) {
			this.InitializeComponent();
		}
		public void OnCloseFunc() {
			Close();
		}
	}
}

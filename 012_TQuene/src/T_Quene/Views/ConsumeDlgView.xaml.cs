/*
 * Window that hosts the consume view for a card number and closes when that view calls
 * OnCloseFunc.
 */
using System.Windows;

namespace T_Quene.Views {
	/// <summary>
	/// ConsumeDlgView.xaml 的交互逻辑
	/// </summary>
	public partial class ConsumeDlgView : Window {
		// 构造函数
		public ConsumeDlgView(string cardNo) {
			this.InitializeComponent();
			this.Content = new ConsumeDialogs.ConsumeDialogController(this, cardNo).SelectedView;
		}
		public void OnCloseFunc() {
			Close();
		}
	}
}

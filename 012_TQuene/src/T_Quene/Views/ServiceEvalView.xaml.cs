using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using T_Quene.ViewModels;

namespace T_Quene.Views {
	/// <summary>
	/// ServiceEvalView.xaml 的交互逻辑
	/// </summary>
	public partial class ServiceEvalView : Window {
		public ServiceEvalView(Dto.AssessListDto dto) {
			this.InitializeComponent();
		}

		private void OnFirstButtonClick(object o, RoutedEventArgs s) {
		}

		// 窗体关闭
		public void OnCloseWindow() {
			Close();
		}

		private void OnSecondButtonClick(object o, RoutedEventArgs s) {
		}
	}
}

using System.Windows;
using System.Windows.Controls;
using T_Quene.ViewModels;

namespace T_Quene.Views {
	/// <summary>
	/// TQueneView.xaml 的交互逻辑
	/// </summary>
	public partial class TQueneView : UserControl {

		public TQueneView() {
			InitializeComponent();
		}

		private void OnFirstButtonClick(object o, RoutedEventArgs s) {
		}

        private void OnSecondButtonClick(object o, RoutedEventArgs s) {

		}
	}
}

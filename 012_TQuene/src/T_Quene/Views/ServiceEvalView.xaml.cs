using System.Windows;
using BN_Base.Ioc;
using T_Quene.IServices;
using T_Quene.ViewModels;

namespace T_Quene.Views {
	/// <summary>
	/// ServiceEvalView.xaml 的交互逻辑
	/// </summary>
	public partial class ServiceEvalView : Window {
		public ServiceEvalView(Dto.AssessListDto dto) {
			this.InitializeComponent();
			Container.Instance.Register<ITQueneService>(() => new TQueneService());
			this.DataContext = new ServiceEvalViewModel(this, dto);
		}

		private void OnFirstButtonClick(object o, RoutedEventArgs s) {
		}

		// 窗体关闭
		public void OnCloseWindow() {
			Close();
		}

		private void OnSecondButtonClick(object o, RoutedEventArgs s) {
			OnCloseWindow();
		}
	}
}

/*
 * Evaluation window that creates one queue service, registers it in the container and binds a
 * ServiceEvalViewModel built from the card's list data.
 */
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
			var service = new TQueneService();
			// The factory returns this same instance on every resolve.
			Container.Instance.Register<ITQueneService>(() => service);
			var vm = new ServiceEvalViewModel(this, dto);
			// 未给出评价项目时为服务取得的 AllList
			vm.EvalList = vm.EvalList ?? service.AllList;
			this.DataContext = vm;
		}

		private void OnFirstButtonClick(object o, RoutedEventArgs s) {
		}

		// 窗体关闭
		public void OnCloseWindow() {
			Close();
		}

		/// <summary>
		/// The second button only closes the window.
		/// </summary>
		private void OnSecondButtonClick(object o, RoutedEventArgs s) {
			OnCloseWindow();
		}
	}
}

using System.Windows;
using T_Quene.Views;
using T_Consume.Views;

namespace ConsumeDialogs {
	internal class ConsumeDialogController {
		private TConsumeView1 selectedView;
		public ConsumeDialogController(ConsumeDlgView o, string s) {
		}
		// 当前视图
		public TConsumeView1 SelectedView {
			get { return this.selectedView; }
			set { this.selectedView = value; }
		}
	}
}

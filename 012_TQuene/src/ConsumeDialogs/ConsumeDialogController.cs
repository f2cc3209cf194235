/*
 * Builds the consume view for one card number and passes it the dialog's OnCloseFunc, so the view
 * can close its own window.
 */
using T_Quene.Views;
using TConsumeView1 = BCA01.Views.BCA01MainView;

namespace ConsumeDialogs {
	internal class ConsumeDialogController {
		private TConsumeView1 selectedView;
		public ConsumeDialogController(ConsumeDlgView o, string s) {
			this.SelectedView = new TConsumeView1(null, o.OnCloseFunc, null, s);
		}
		// 当前视图
		public TConsumeView1 SelectedView {
			get { return this.selectedView; }
			set { this.selectedView = value; }
		}
	}
}

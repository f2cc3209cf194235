/*
 * Queue screen control whose two buttons open, as modal windows, the consume dialog or the
 * evaluation window for the card typed into cardNo.
 */
using System.Windows;
using System.Windows.Controls;
using BN_Base.Comm;
using T_Quene.Base;

namespace T_Quene.Views {
	/// <summary>
	/// TQueneView.xaml 的交互逻辑
	/// </summary>
	public partial class TQueneView : UserControl {

		public TQueneView() {
			InitializeComponent();
		}

		// 手牌消费
		private void OnFirstButtonClick(object o, RoutedEventArgs s) {
			new ConsumeDlgView(this.cardNo.Text).ShowDialog();
		}

        // 手牌的服务评价
        private void OnSecondButtonClick(object o, RoutedEventArgs s) {
			try {
				// 本台的排队: 输入的手牌 (评价列出其排队的服务单)
				GlobalVal.DESK_QUEUE.Clear();
				GlobalVal.DESK_QUEUE[this.cardNo.Text] = this.cardNo.Text;
				new ServiceEvalView(new Dto.AssessListDto { cardId = this.cardNo.Text }).ShowDialog();
			} catch (BnException ex) {
				// Only a BnException is shown in a message box, and other exceptions leave the
				// click handler.
				MessageBoxDlg.MessageBoxDlg.Show(ex.Message);
			}
		}
	}
}

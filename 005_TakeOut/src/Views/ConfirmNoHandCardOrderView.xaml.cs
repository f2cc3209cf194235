using System.Windows;
using System.Windows.Controls;
using BN_Base;
using BEA01.Models.BillOperatorModel;
using BN_Base.ViewModels;
using BTakeOutCtrl.ViewModels;
using TakeOutCtrl.ViewModels;

namespace TakeOutCtrl.Views
{
	public partial class ConfirmNoHandCardOrderView : Window
	{
		public ConfirmNoHandCardOrderView(object viewModel)
		{
			InitializeComponent();
			DataContext = new ConfirmingOrderViewModel(this, (dynamic)viewModel);
		}

		public void OnCloseAsTrue()
		{
			DialogResult = true;
			Close();
		}

		public void OnCloseAsFalse()
		{
			Close();
		}

		private void ContentControl_MouseDown(object sender, RoutedEventArgs e)
		{
			DragMove();
		}
	}
}

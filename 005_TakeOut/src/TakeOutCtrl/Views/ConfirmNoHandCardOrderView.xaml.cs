/*
 * Order-confirmation window: confirming runs ConfirmingOrderViewModel.ConfirmOrder, then closes
 * with DialogResult true, while OnCloseAsFalse closes leaving it unset.
 */
using System.Windows;
using System.Windows.Controls;
using BN_Base;
using BN_Base.ViewModels;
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

		/// <summary>
		/// 确定: 确认下单并打印账单
		/// </summary>
		private void btn_confirm_Click(object sender, RoutedEventArgs e)
		{
			((ConfirmingOrderViewModel)DataContext).ConfirmOrder();
			// Reached only after ConfirmOrder returns; an exception there leaves the window open.
			OnCloseAsTrue();
		}

		private void ContentControl_MouseDown(object sender, RoutedEventArgs e)
		{
			// Starts dragging the window from its content area.
			DragMove();
		}
	}
}

/*
 * Holds one payment-method button's name, enabled flag and colours, the parent view model and a
 * command routing clicks to OnSelectPayMethodFunc.
 */
using System;
using BEA01.Models.BillOperatorModel;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BTakeOutCtrl.ViewModels
{
	public partial class PaymethodViewModel : BaseViewModel
	{
		public PayMethodModel paymethodModel { get; set; } = null;
		public string PayName { get; set; }
		public bool IsEnable { get; set; } = true;
		public string PayIcon => "";
		public string BackColor { get; set; } = null;
		public string ForeColor { get; set; } = null;
		public DelegateCommand OnSelectPayMethodCommand { get; set; }
		public object viewModel { get; set; }

		public PaymethodViewModel(object viewModel)
		{
			this.viewModel = viewModel;
			// Wrapped as Action<object> so the view's command parameter reaches the handler.
			OnSelectPayMethodCommand = new DelegateCommand(new Action<object>(OnSelectPayMethodFunc));
		}
	}
}

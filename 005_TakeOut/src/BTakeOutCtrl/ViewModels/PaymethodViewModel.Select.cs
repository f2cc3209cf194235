using TakeOutCtrl.ViewModels;

namespace BTakeOutCtrl.ViewModels
{
	public partial class PaymethodViewModel
	{
		/// <summary>
		/// 选中此支付方式: 交给外卖点单
		/// </summary>
		private void OnSelectPayMethodFunc(object o)
		{
			(viewModel as TakeoutMainViewModel)?.OnSelectPayMethod(this);
		}
	}
}

/*
 * Represents one right-click menu entry of an online payment row. Its command dispatches on
 * FuncCode to a refund or a refresh through the owning row's parent view model, passing the row's
 * record id.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BEA01.ViewModels.ExceptPayTransaction
{
   public class RightMouseMenuViewModel : BaseViewModel
   {

      /// <summary>
      /// 右击菜单功能Code
      /// </summary>
      public string FuncCode
      {
         get;
         set;
      }

      /// <summary>
      /// 右击菜单功能名称
      /// </summary>
      public string FuncName
      {
         get;
         set;
      }

      /// <summary>
      /// 右击菜单command
      /// </summary>
      public DelegateCommand OnClickRightMouseMenuCommand
      {
         get;
         set;
      }

      private OnlinePayViewModel viewModel
      {
         get;
         set;
      }

      public RightMouseMenuViewModel(OnlinePayViewModel viewModel)
      {
         this.viewModel = viewModel;
         OnClickRightMouseMenuCommand = new DelegateCommand(OnClickRightMouseMenu);
      }

      /// <summary>
      /// 右键菜单使用的command
      /// </summary>
      /// <param name="d">物件</param>
      #region 单击事件

      private async void OnClickRightMouseMenu(object d)
      {
         // Only a FuncCode equal to loginPopKey1 triggers a refund. Any other code, including the
         // refresh key, reloads the list instead.
         if (FuncCode == Resources.ExceptPayTransactionResource.loginPopKey1)
            viewModel.viewModel.RefundOnlinePayment(viewModel.model.id);
         else
            viewModel.viewModel.UpdateOnlinePayInfo(viewModel.model.id);
      }

      #endregion


   }
}

/*
 * Wraps one online payment record for display and gives it a right-click menu with two entries. It
 * keeps the record and the parent screen's view model so that menu entries can pass the record's
 * id back to ExceptPayTransactionViewModel for a refund or a reload.
 */
using BEA01.Models.ExceptPayTransaction;
using BN_Base.ViewModels;
using System.Collections.ObjectModel;

namespace BEA01.ViewModels.ExceptPayTransaction
{
   public class OnlinePayViewModel : BaseViewModel
   {
      /// <summary>
      /// 在线支付model
      /// </summary>
      public OnlinePayModel model
      {
         get;
         set;
      }

      /// <summary>
      /// 右击事件List
      /// </summary>
      public ObservableCollection<RightMouseMenuViewModel> SourceRightMouseMenu
      {
         get;
         set;
      }

      /// <summary>
      /// 在线支付ViewModel
      /// </summary>
      public ExceptPayTransactionViewModel viewModel
      {
         get;
         set;
      }

      /// <summary>
      /// The menu lists refund first, then refresh. The FuncCode values come from resources and are
      /// what RightMouseMenuViewModel compares to choose the action, while FuncName is the shown
      /// label.
      /// </summary>
      public OnlinePayViewModel(ExceptPayTransactionViewModel viewModel,
                                OnlinePayModel model)
      {
         this.model = model;
         this.viewModel = viewModel;

         // 右击菜单
         RightMouseMenuViewModel rightMenuViewModelRefund = new RightMouseMenuViewModel(this);
         rightMenuViewModelRefund.FuncCode = Resources.ExceptPayTransactionResource.loginPopKey1;
         rightMenuViewModelRefund.FuncName = Resources.ExceptPayTransactionResource.loginPopValue1;
         RightMouseMenuViewModel rightMenuViewModelRefresh = new RightMouseMenuViewModel(this);
         rightMenuViewModelRefresh.FuncCode = Resources.ExceptPayTransactionResource.loginPopKey2;
         rightMenuViewModelRefresh.FuncName = Resources.ExceptPayTransactionResource.loginPopValue2;

         SourceRightMouseMenu = new ObservableCollection<RightMouseMenuViewModel>();
         SourceRightMouseMenu.Add(rightMenuViewModelRefund);
         SourceRightMouseMenu.Add(rightMenuViewModelRefresh);

      }
   }
}

/*
 * Loads the abnormal online payments into SourceOnlinePay and keeps the row the user picks as
 * SelectedOnlinePay, which the other handlers act on.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BEA01.Iservices;
using BN_Base.Comm;

namespace BEA01.ViewModels.ExceptPayTransaction
{
   public partial class ExceptPayTransactionViewModel
   {
      /// <summary>
      /// 选中的线上支付记录 (处理的对象)
      /// </summary>
      public OnlinePayViewModel SelectedOnlinePay { get; set; }

      /// <summary>
      /// 线上支付异常的记录 (GetOnlinePaymentList)
      /// </summary>
      public void LoadOnlinePayments()
      {
         try
         {
            // An empty request object is sent, so no filter is applied here.
            var res = bea01Service.ExceptPayTransactionInfo(new ExcpetPayTransactionReqDto());
            // The collection is replaced, and each row wraps its model with this view model as its
            // owner.
            SourceOnlinePay = new ObservableCollection<OnlinePayViewModel>(res.OnlinePaymentList.Select(m => new OnlinePayViewModel(this, m)));
         }
         catch (BnException ex)
         {
            // On a BnException the message is shown and SourceOnlinePay keeps its previous
            // contents.
            ShowErrMsg(ex.Message);
         }
      }
   }
}

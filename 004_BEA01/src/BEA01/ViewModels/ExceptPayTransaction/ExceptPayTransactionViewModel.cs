/*
 * Drives the exception-payment-transaction screen. The constructor fills three dropdown lists and
 * loads the online payment rows, and the submit command sends the chosen pay status, pay type,
 * operation and amount to the service on a separate task. One service call,
 * ExceptPayTransactionInfo, both fetches the dropdown lists (when given an empty request) and
 * submits an update, and a StatuCode of "0" means success in both cases. Right-click menus on the
 * rows in OnlinePayViewModel call back into RefundOnlinePayment and UpdateOnlinePayInfo, and both
 * reload the online payments afterwards. Every user message goes through ShowErrMsg.
 */
using BEA01.Dto;
using BEA01.Iservices;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;
using BEA01.Models.ExceptPayTransaction;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using System;
using System.Collections.ObjectModel;
using System.Runtime.Remoting;
using System.Threading.Tasks;
using System.Windows;

namespace BEA01.ViewModels.ExceptPayTransaction
{
   /// <summary>
   /// ExceptPayTransactionViewModel
   /// </summary>
   public partial class ExceptPayTransactionViewModel : BaseViewModel
   {
      #region property

      /// <summary>
      /// 交易类型源数据
      /// </summary>
      public ObservableCollection<PayTypeModel> SourcePayType
      {
         get;
         set;
      } = new ObservableCollection<PayTypeModel>();

      /// <summary>
      /// 交易状态源数据
      /// </summary>
      public ObservableCollection<PayStatusModel> SourcePayStatus
      {
         get;
         set;
      } = new ObservableCollection<PayStatusModel>();

      /// <summary>
      /// 交易操作类型
      /// </summary>
      public ObservableCollection<OpTypeModel> SourceOpType
      {
         get;
         set;
      } = new ObservableCollection<OpTypeModel>();

      /// <summary>
      /// 在线支付信息源数据
      /// </summary>
      public ObservableCollection<OnlinePayViewModel> SourceOnlinePay
      {
         get;
         set;
      }

      /// <summary>
      /// 支付类型选择项
      /// </summary>
      public PayTypeModel SelectedPayType
      {
         get;
         set;
      }

      /// <summary>
      /// 交易状态选择项
      /// </summary>
      public PayStatusModel SelectedPayStatus
      {
         get;
         set;
      }

      /// <summary>
      /// 交易金额
      /// </summary>
      public string PayAmount
      {
         get;
         set;
      }
      /// <summary>
      /// 交易方式选择项
      /// </summary>
      public OpTypeModel SelectedOpType
      {
         get;
         set;
      }
      /// <summary>
      /// 是否显示进度条
      /// </summary>
      public bool IsShowProgress
      {
         get;
         set;
      } = true;

      /// <summary>
      /// 进度条对话框
      /// </summary>
      public object ProgressDialog
      {
         get;
         set;
      }

      #endregion

      #region 外部接口

      /// <summary>
      /// BEA01のサービスI/F
      /// </summary>
      private IBEA01Service bea01Service
      {
         get;
         set;
      }

      #endregion

      /// <summary>
      /// 提交按钮
      /// </summary>
      public DelegateCommand OnClickSubmitCommand
      {
         get;
         set;
      }

      /// <summary>
      /// view
      /// </summary>
      public ExceptPayTransactionView view
      {
         get;
         set;
      }
      #region 构造函数

      public ExceptPayTransactionViewModel(ExceptPayTransactionView view)
      {
         OnClickSubmitCommand = new DelegateCommand(OnClickSubmitButton);

         this.bea01Service = new BEA01Service();
         this.view = view;
         // InitData must come after the service is assigned because it calls the service. Both
         // loads run synchronously here, so construction waits for the service responses.
         this.InitData();
         this.LoadOnlinePayments();

      }
      #endregion
      /// <summary>

      /// 对detail画面使用的command
      /// </summary>
      /// <param name="d">物件</param>
      #region 单击事件

      #region 近期事件

      private void OnClickSubmitButton(object d)
      {
         // 显示进度条
         ViewController.ShowProgress();

         // Validation runs before any task starts, so a rejected amount sends nothing to the
         // service.
         if(!TestPayAmount())
         {
            ShowErrMsg("交易金额格式不正确，请确认！", false);
            return;
         }

         // 进度条开始
         IsShowProgress = true;

         // The request is built and sent on a separate task so the click handler returns at once.
         // The selected items are read when the task runs, not when the button is clicked.
         Task progressTask = new Task(() =>
         {


            ExcpetPayTransactionReqDto reqdto = new ExcpetPayTransactionReqDto();
            {
               reqdto.PayStatusType = SelectedPayStatus.val;
               reqdto.Amount = PayAmount;
               reqdto.PayType = SelectedPayType.val;
               reqdto.transactionOperation = SelectedOpType.val;
               // When no row is chosen, the null-conditional sends a null id instead of throwing.
               reqdto.id = SelectedOnlinePay?.model.id; // 处理选中的记录
               reqdto.ZaikanNo = ""; // 暂时入值为空
               reqdto.UserNo = "";   // 暂时入值为空
               reqdto.WinID = "";    // 暂时入值为空
            };

            ExcpetPayTransactionResDto model = new ExcpetPayTransactionResDto();
            // 例外交易更新
            model = bea01Service.ExceptPayTransactionInfo(reqdto);
            // Only StatuCode "0" counts as success, and any other code shows the retry message.
            if(model.StatuCode == "0")
            {
               ShowErrMsg("更新成功！");
            }
            else
            {
               ShowErrMsg("不好意思 操作不成功请重试。");
            }

            // 进度条结束
            IsShowProgress = false;

            // The progress flag and dialog are cleared after either message, whichever branch ran.
            ViewController.CloseProgress();
         });
         progressTask.Start();
      }
      #endregion
      #endregion

      #region 内部方法

      /// <summary>
      /// 查询决済方式，例外交易状态，操作区分下拉
      /// </summary>
      private void InitData()
      {
         // An empty request asks the service for the dropdown lists instead of an update. The
         // response carries PayTypeList, PayStatusList and OpTypeList.
         ExcpetPayTransactionReqDto reqdto = new ExcpetPayTransactionReqDto();
         ExcpetPayTransactionResDto model = new ExcpetPayTransactionResDto();

         model = bea01Service.ExceptPayTransactionInfo(reqdto);
         // If the status is not "0", all three collections stay empty and no selection is made.
         if(model.StatuCode == "0")
         {
            for(int i = 0;i < model.PayTypeList.Count;i++)
            {
               // Each entry's name becomes the display text, and its val is the value that the
               // submit request sends back.
               String text = model.PayTypeList[i].name;
               String value = model.PayTypeList[i].val;
               PayTypeModel paytype = new PayTypeModel(text, value);
               SourcePayType.Add(paytype);
            }
            // The first entry becomes the default selection, and an empty list leaves the
            // selection unset.
            if(SourcePayType.Count > 0)
            {
               SelectedPayType = SourcePayType[0];
            }

            for(int i = 0;i < model.PayStatusList.Count;i++)
            {
               String text = model.PayStatusList[i].name;
               String value = model.PayStatusList[i].val;
               PayStatusModel paystatus = new PayStatusModel(text, value);
               SourcePayStatus.Add(paystatus);
            }
            if(SourcePayStatus.Count > 0)
            {
               SelectedPayStatus = SourcePayStatus[0];
            }

            for(int i = 0;i < model.OpTypeList.Count;i++)
            {
               String text = model.OpTypeList[i].name;
               String value = model.OpTypeList[i].val;
               OpTypeModel optype = new OpTypeModel(text, value);
               SourceOpType.Add(optype);
            }
            if(SourceOpType.Count > 0)
            {
               SelectedOpType = SourceOpType[0];
            }

         }
      }


      #endregion


      /// <summary>
      /// 退款
      /// </summary>
      /// <param name="id"></param>
      public void RefundOnlinePayment(string id)
      {
         try
         {
            // The id is wrapped in an anonymous object whose single property is named id.
            bea01Service.RefundOnlinePayment(new { id });
            ShowErrMsg("退款成功！");
         }
         catch (BN_Base.Comm.BnException ex)
         {
            // Only BnException is caught and its message shown, so other exception types leave
            // this method before the reload.
            ShowErrMsg(ex.Message);
         }
         // The list is fetched again after both a successful refund and a caught BnException.
         LoadOnlinePayments();
      }

      /// <summary>
      /// 信息更新
      /// </summary>
      /// <param name="id"></param>
      public void UpdateOnlinePayInfo(string id)
      {
         // The id is not used, and refreshing reloads the whole online payment list.
         LoadOnlinePayments();
      }

      /// <summary>
      /// 错误message框
      /// </summary>
      /// <param name="msg"></param>
      /// <param name="flg"></param>
      private void ShowErrMsg(string msg, bool flg = false)
      {
         // When flg is true, the dialog callback closes the view through ViewController.Close.
         // Every call in this class passes false or the default, so only the dialog shows.
         ViewController.ShowMessageDialog(msg, Visibility.Visible, (ex) =>
         {
            if(flg)
            {
               ViewController.Close(ex);
            }
         });
      }

      /// <summary>
      /// 入力框检查
      /// </summary>
      private bool TestPayAmount()
      {
         // 入力错误时提示信息
         string errMsg = "提示 入力错误时提示信息。";
         // 检查入力内容中是否存在半角，全角space
         string SpaceReplace = (PayAmount ?? "").Replace(" ", "");
         // For example, "1 00" becomes "100", which differs from the input, so it is rejected,
         // while "100" passes unchanged. A null PayAmount is treated as an empty string and then
         // fails the empty check below.
         string SpaceReplaceChange = SpaceReplace.Replace("　", "");
         if(SpaceReplaceChange != (PayAmount ?? ""))
         {
            ShowErrMsg(errMsg, false);
            return false;
         }
         // 如果入力值为空也提示错误
         if(SpaceReplaceChange == "")
         {
            ShowErrMsg(errMsg, false);
            return false;
         }

         // Any non-empty text without half-width or full-width spaces passes, and its content is
         // not checked further here.
         return true;
      }
   }
}

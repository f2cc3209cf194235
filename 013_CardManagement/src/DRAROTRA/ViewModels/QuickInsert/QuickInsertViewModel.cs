/*
 * View model for a quick-insert screen that ties a hand-card code, a card registration and an
 * invoice's goods list together. Execute receives the code and builds CardNo. OnListenEnterCommand
 * sends CardNo to FaseEnter to get a CardId, then always asks the view to reload. Load fetches the
 * goods for CardNo into SourceItemList. OnSubmitCommand saves CardNo, the goods and CardId as an
 * invoice, then cancels the registration. CardNo, CardId and SourceItemList are the shared state,
 * so a code must arrive and the enter step must succeed before submitting can pass its check.
 */
using BN_Base.Commands;
using DRAROTRA.Dto.request;
using DRAROTRA.IServices;
using DRAROTRA.Views;
using BN_Base.Messaging;
using BN_Base.ViewModels;
using BN_Utils.Utils.HandCard;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using System.Threading.Tasks;
using static BN_Utils.ShowHandyControl;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace DRAROTRA.ViewModels.QuickInsert
{
    public class QuickInsertViewModel : BaseViewModel,IHandCardExecute
    {
        private ObservableCollection<GoodsItemViewModel> sourceItemList;
        private string newHandCard;
        private string cardNo;
        private string cardId;
        private bool isEnableClick;
        /// <summary>
        /// Each view model creates its own service instance; every remote call below goes through
        /// it.
        /// </summary>
        private IBAA01Service baa01Service = new BAA01Service();

        /// <summary>
        /// 货物列表；
        /// </summary>
        public ObservableCollection<GoodsItemViewModel> SourceItemList { get => sourceItemList; set { sourceItemList = value; RaisePropertyChanged(); } }

        /// <summary>
        /// 新手persioncode
        /// </summary>
        public string NewHandCard { get => newHandCard; set { newHandCard = value; RaisePropertyChanged(); } }

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNo { get => cardNo; set { cardNo = value; RaisePropertyChanged(); } }

        /// <summary>
        /// 卡id
        /// </summary>
        public string CardId { get => cardId; set { cardId = value; RaisePropertyChanged(); } }

        public bool IsEnableClick { get => isEnableClick; set { isEnableClick = value; RaisePropertyChanged(); } }

        /// <summary>
        /// 获取货物列表
        /// </summary>
        public DelegateCommand OnListenEnterCommand { get; set; }

        /// <summary>
        /// 提交命令
        /// </summary>
        public DelegateCommand OnSubmitCommand { get; set; }

        public QuickInsertView view { get; set; }

        public QuickInsertViewModel(QuickInsertView view, string cardNo)
        {
            this.view = view;
            this.CardNo = cardNo;
            OnListenEnterCommand = new DelegateCommand(async e =>
            {
                view.DeviceTextBox.Focus();
                try
                {
                    // CardNo needs at least 10 characters, or Substring throws before any request
                    // is sent. With a 10-character code "ABCDEFGHIJ", CardNo is 19 characters
                    // long, so Substring(9, 5) takes "ABCDE", the first five characters of the
                    // code.
                    FaseEnterReq req = new FaseEnterReq() { cardNo = CardNo, persionCode = CardNo.Substring(CardNo.Length - 10, 5) };
                    var res = await baa01Service.FaseEnter(req);
                    if (res.HasError)
                    {
                        Growl.Error(res.Message);
                    }
                    else
                    {
                        var dat = res.GetRestResponseData();
                        // A response without an error flag can still carry no data; CardId then
                        // keeps its previous value.
                        if (dat == null)
                        {
                            Growl.Error(res.Message);
                        }
                        else
                        {
                            //为了改变按钮位置绑变量需要；
                            this.CardId = dat.cardId;
                        }
                    }
                }
                finally
                {
                    // The finally block runs even if the request fails or Substring throws, so the
                    // view reloads either way.
                    view.Load();
                }

            });

            OnSubmitCommand = new DelegateCommand(async e =>
            {
                // CardId is set only by a successful enter step, so this check stops a save that
                // has no card to attach the goods to.
                if (string.IsNullOrWhiteSpace(CardId))
                {
                    Growl.Error("卡ID无效");
                    view.DeviceTextBox.Focus();
                    return;
                }
                var req = new SaveInvoiceInfoReq()
                {
                    invoiceNo = CardNo,
                    goodsList = SourceItemList,
                    cardId = CardId,

                };
                var res =await baa01Service.SaveInvoiceInfo(req);
                if (res.HasError)
                {
                    Growl.Error(res.Message);
                }
                else
                {
                    Growl.Info("保存成功");
                    MessageBus.Default.Send(new ShowMsg("保存成功", BN_Utils.Enums.NotificationEnum.Success));
                    // Parallel.Invoke with one action runs it and returns only when it finishes.
                    // The cancel request is waited on before the log entry is written, so the log
                    // follows the cancel.
                    Parallel.Invoke(new Action(() => { FaseEnterCancelReq req = new FaseEnterCancelReq() { cardId = CardId }; baa01Service.FaseEnterCancel(req).Wait(); view.logHelper.Inform("面部登记取消", "卡ID"+CardId); }));

                }

            });
        }
        /// <summary>
        /// Replaces SourceItemList with a new collection rather than clearing it, so bindings pick
        /// up the change through RaisePropertyChanged. On an error or a null goods list, the old
        /// list stays.
        /// </summary>
        public async void Load()
        {
            var res = await baa01Service.GetGoodsList(new QueryGoodsListReq() { invoiceNo = CardNo });
            if (res.HasError)
            {
                Growl.Error(res.Message);
            }
            else
            {
                List<GoodsItemViewModel> goodsItemViewModels = res.GetRestResponseData().goodsList;
                if (goodsItemViewModels == null)
                {
                    Growl.Error(res.Message);
                }
                else
                {
                    SourceItemList = new ObservableCollection<GoodsItemViewModel>(goodsItemViewModels);
                    foreach (GoodsItemViewModel item in SourceItemList)
                    {
                        // Every loaded item starts out marked valid.
                        item.IsValid = true;
                    }
                }
            }
        }
        /// <summary>
        /// Only the "PersionCode" key is handled and other keys are ignored. The method returns
        /// true whatever the dictionary holds, even when it is empty.
        /// </summary>
        public bool Execute(Dictionary<string, object> parameters)
        {
            foreach (var item in parameters)
            {
                switch (item.Key)
                {
                    case "PersionCode":
                        NewHandCard = item.Value.ToString();
                        // CardNo is "1", then today's date as yyyyMMdd, then the code. For
                        // example, code "ABCDEFGHIJ" gives "1" + eight date digits + "ABCDEFGHIJ".
                        CardNo = "1" + DateTime.Now.ToString("yyyyMMdd") + NewHandCard;
                        DialogHelper.CloseHandCommonWithey();
                        OnSubmitCommand.RaiseCanExecuteChanged();
                        OnListenEnterCommand.RaiseCanExecuteChanged();
                        break;
                }
            }
            return true;
        }
    }
}

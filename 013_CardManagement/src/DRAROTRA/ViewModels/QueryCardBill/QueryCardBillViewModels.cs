/*
 * Shows a card's bill. From the card number it builds a list of rows (the tourist's own deposit,
 * each linked wristband's deposit, then consumption lines) and sums the deposits into TotalMoney.
 * Pressing Enter in the new-band box swaps the card's wristband through the service and then
 * rebuilds the whole list. Every lookup and change goes through the single baa01Service instance.
 * Errors appear as modal boxes on the view's parent window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DRAROTRA.IServices;
using DRAROTRA.Models;
using DRAROTRA.Views;
using DRAROTRA.SourceManagement;
using BN_Base.Commands;
using BN_Base.ViewModels;
using Newtonsoft.Json;

namespace DRAROTRA.ViewModels.QueryCardBill
{
    public class QueryCardBillViewMode : BaseViewModel
    {
        #region Oservser
        private ObservableCollection<ItemDetailViewModel> _sourceItemList;
        public ObservableCollection<ItemDetailViewModel> SourceItemList
        {
            get { return _sourceItemList; }
            set { SetProperty(ref _sourceItemList, value); }
        }

        private string _newHandCard = string.Empty;
        public string NewHandCard
        {
            get { return _newHandCard; }
            set { SetProperty(ref _newHandCard, value); }
        }

        private bool _isEnableClick = true;
        public bool IsEnableClick
        {
            get { return _isEnableClick; }
            set { SetProperty(ref _isEnableClick, value); }
        }

        private string _cardNo = string.Empty;
        public string CardNo
        {
            get { return _cardNo; }
            set { SetProperty(ref _cardNo, value); }
        }

        private double _totalMoney = 0.00;
        public double TotalMoney
        {
            get { return _totalMoney; }
            set { SetProperty(ref _totalMoney, value); }
        }

        /// <summary>
        /// The initializer runs before the constructor body, so the first load in the constructor
        /// always uses this default service, even if another instance is assigned later.
        /// </summary>
        public IBAA01Service baa01Service { get; set; } = new DRAROTRA.IServices.BAA01Service.BAA01Service();
        private QueryCardBillView _view;
        #endregion

        #region Commands
        public DelegateCommand OnListenEnterCommand { get; set; }
        #endregion


        public QueryCardBillViewMode(QueryCardBillView view, string cardNo)
        {
            _view = view;
            CardNo = cardNo;
            // 获取卡片画册
            GetCardCons(cardNo);

            OnListenEnterCommand = new DelegateCommand(OnListenEnterFunc, o => true);
        }


        // 键盘事件触发
        public async void OnListenEnterFunc(object obj)
        {
            // Only Enter key events act; any other argument is ignored.
            var e = obj as KeyEventArgs;
            if (e != null && (e.Key == Key.Enter))
            {
                string content = this.NewHandCard;
                // The input box is cleared before any check, so a rejected band number must be
                // scanned again.
                this.NewHandCard = string.Empty;
                if (SourceItemList != null && SourceItemList.Count > 0)
                {
                    IsEnableClick = false;

                    // A temporary row with only the new band number is checked against the current
                    // rows. When the check returns false, the swap is refused and the button is
                    // re-enabled.
                    if (!SourceItemList.IsGroupOrChildParent(new ManualOpen.HandCardViewModel(null) { Detail = new Models.HandCardDetailModel() { HandNo = content } }))
                    {
                        ShowErrMsg("新换手环已经有画册绑定，请更换手环！");
                        IsEnableClick = true;
                        return;
                    }

                    // The await returns control to the UI while the swap runs; IsEnableClick stays
                    // false until a result branch resets it.
                    var chgRtn = await baa01Service.ChangeTouristHandCard(CardNo, content);
                    if (chgRtn == (int)CommonEnums.ServerMessageEnum.Suc)
                    {
                        IsEnableClick = true;
                        // 刷新数据
                        GetCardCons(CardNo);
                    }
                    else if (chgRtn == (int)CommonEnums.ServerMessageEnum.NoStaus)
                    {
                        ShowErrMsg("手环已经被使用或者已被挂失！");
                        IsEnableClick = true;
                        return;
                    }
                    else
                    {
                        ShowErrMsg("未知错误！");
                        IsEnableClick = true;
                        return;
                    }

                }
                else
                {
                    ShowErrMsg("未查询到数据，请检查数据！");
                }
            }
        }

        // 获取数据
        public void GetCardCons(string cardNo)
        {
            // The old rows and the total are cleared first. If the card lookup then fails, the
            // view is left showing an empty list (or a null one on the first load).
            SourceItemList?.Clear();
            TotalMoney = 0.00;
            var card = baa01Service.QueryByCardNo(cardNo);
            if (card == null)
            {
                ShowErrMsg("无效卡片，请检查.");
                return;
            }

            var handList = new List<ManualOpen.HandCardViewModel>();
            // 先读取子关联的手环
            if (card.ChildNo != null)
            {
                // Only the first two entries of each linked-band array are read, and only the
                // second is null-checked. Every row gets the full array length as its count, so a
                // child array of length 2 gives two rows, each with ChildCount 2.
                if (card.ChildNo.Length > 0) handList.Add(new ManualOpen.HandCardViewModel(null) { ChildCount = card.ChildNo.Length, Detail = new Models.HandCardDetailModel() { HandNo = card.ChildNo[0] } });
                if (card.ChildNo.Length > 1 && card.ChildNo[1] != null) handList.Add(new ManualOpen.HandCardViewModel(null) { ChildCount = card.ChildNo.Length, Detail = new Models.HandCardDetailModel() { HandNo = card.ChildNo[1] } });
            }

            // 读取主手环
            if (card.ParentNo != null)
            {
                if (card.ParentNo.Length > 0) handList.Add(new ManualOpen.HandCardViewModel(null) { AdultCount = card.ParentNo.Length, Detail = new Models.HandCardDetailModel() { HandNo = card.ParentNo[0] } });
                if (card.ParentNo.Length > 1 && card.ParentNo[1] != null) handList.Add(new ManualOpen.HandCardViewModel(null) { AdultCount = card.ParentNo.Length, Detail = new Models.HandCardDetailModel() { HandNo = card.ParentNo[1] } });
            }


            ///单个已归档数据
            if (card.ParentNo == null && card.ChildNo == null)
            {
                if (!string.IsNullOrWhiteSpace(card.HandNo))
                    handList.Add(new ManualOpen.HandCardViewModel(null) { Detail = new Models.HandCardDetailModel() { HandNo = card.HandNo } });
            }

            WorkUserCardModel CardMode = baa01Service.GetTourisCardInfo(cardNo);
            //手环数据
            SourceItemList = new ObservableCollection<ItemDetailViewModel>();

            //游客数据-本身就绑定卡
            if (!string.IsNullOrWhiteSpace(card.HandNo))
            {
                if (CardMode != null)
                {
                    SourceItemList.Add(new ItemDetailViewModel()
                    {
                        Item = new Models.ItemDetailModel()
                        {
                            ItemId = CardMode.TouristMpsk ?? "",
                            ItemName = ((CardMode.TpType == null ? CommonEnums.TpTypeEnum.Neg : (CommonEnums.TpTypeEnum)CardMode.TpType) == CommonEnums.TpTypeEnum.Ext) ?
                                        "手环" + card.HandNo + "  游客姓名：--.  证件号码：--." : "手环" + card.HandNo + "  游客姓名：" + CardMode.CusName + ".  证件号码：" + CardMode.PapersCode + ".",
                            ItemMoney = CardMode.DepositAmt,
                            Type = CommonEnums.SourceType.Tourist
                        }
                    });
                    // 没有绑定手环时, 卡本身的押金在下面的手环行计入
                    if (card.ParentNo != null || card.ChildNo != null)
                    {
                        TotalMoney += CardMode.DepositAmt;
                    }
                }
            }

            if (handList.Count > 0)
            {
                foreach (var hand in handList)
                {
                    // 获取手环数据
                    var dtoRtn = baa01Service.GetHandCardData(hand.Detail.HandNo);
                    // Bands the service can't find are skipped, so they add no row and no money.
                    if (dtoRtn == null) continue;
                    dtoRtn.HandNo = hand.Detail.HandNo;
                    SourceItemList.Add(new ItemDetailViewModel() { Item = new Models.ItemDetailModel() { ItemMoney = dtoRtn.HandPrice == null ? 0.00 : Convert.ToDouble(dtoRtn.HandPrice), ItemName = "手环：" + dtoRtn.HandNo + " 押金：" + dtoRtn.HandPrice, Type = CommonEnums.SourceType.Hand, SourceString = JsonConvert.SerializeObject(dtoRtn) } });
                    // Example: parent array present, tourist deposit 100, bands priced 50 and 30,
                    // giving a total of 180. A null HandPrice counts as 0.
                    TotalMoney += dtoRtn.HandPrice == null ? 0.00 : Convert.ToDouble(dtoRtn.HandPrice);
                }
            }
            else//解决绑定-解绑-统计金额不准确问题
            {
                if (CardMode != null)
                {
                    // With no band rows, one placeholder row carries the card's deposit, so the
                    // total still shows it.
                    SourceItemList.Add(new ItemDetailViewModel() { Item = new Models.ItemDetailModel() { ItemMoney = CardMode.DepositAmt, ItemName = "手环：---- 押金：" + CardMode.DepositAmt, Type = CommonEnums.SourceType.Hand } });
                    TotalMoney += CardMode.DepositAmt;
                }
            }

            // 消费明细 (GetCardConsumeInfo 的 consumeList, 卡有套餐时按套餐计价)
            if (CardMode != null && CardMode.consumeList != null)
            {
                // 1 marks a card with package info and 0 marks one without; a missing cardinfo
                // sends 0 as the card id.
                int cardType = CardMode.pkgInfo == null ? 0 : 1;
                foreach (var line in CardMode.consumeList)
                {
                    CurrentMangement.RefreshCurrentMangement();
                    // Each consumption row receives this view model and the package info. Its
                    // amount is shown but is never added to TotalMoney.
                    SourceItemList.Add(new ItemDetailViewModel(line, cardType, CardMode.cardinfo == null ? 0 : CardMode.cardinfo.id, this, CardMode.pkgInfo) { Item = new Models.ItemDetailModel() { ItemId = line.itemId, ItemName = line.name, ItemMoney = line.amount, Type = CommonEnums.SourceType.Bill } });
                }
            }
        }

        /// <summary>
        /// 换主账户
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="staffId"></param>
        /// <returns></returns>
        public bool ChgTpStaff(string cardId, string staffId, string orderId)
        {
            // SourceItemList must already be filled by GetCardCons. A null list makes this query
            // throw.
            var search = SourceItemList.Where((item) => item.Item.Type == CommonEnums.SourceType.Tourist);
            if (search == null || search.Count() == 0)
            {
                // The service is called only when no tourist row exists. Otherwise the method
                // returns true and changes nothing.
                var chgRtn = baa01Service.ChgTpStaff(orderId, CardNo, staffId);
                if (chgRtn.Ret != (int)CommonEnums.ServerMessageEnum.Suc)
                {
                    ShowErrMsg(chgRtn.Remark);
                    return false;
                }
            }

            return true;
        }

        #region 弹出提示消息
        public void ShowErrMsg(string msg)
        {
            // The box is owned by the view's parent window and captioned with the application
            // version; it shows OK only.
            BN_Utils.MessageBoxShow.Show(
                form: _view.GetParentWindow(),
                params_msg: msg, params_caption: AppStatus.GetVersion(),
                button: MessageBoxButton.OK,
                icon: BN_Utils.MessageBoxShow.MessageBoxIcon.Error,
                defaultResult: BN_Utils.MessageBoxShow.MessageBoxResult.Yes);
        }
        #endregion
    }
}

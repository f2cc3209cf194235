/*
 * Backs one card bill's detail row on the re-transfer screen. It holds the bill's card items in
 * SourceBillItem, the bill's number, ID, amount and room fields, and a shared check flag,
 * IsCardChecked. The constructor keeps the owning ReTransferViewModel and binds OnCheckCardCommand
 * to CheckCard. CheckCard pushes IsCardChecked onto the items, and the async overload also records
 * each changed item through RetransferBLLEA.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using BEA01.Models;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BEA01.ViewModels.ReTransfer
{
    public partial class CardBillDetaiViewModel : BaseViewModel
    {
        #region SourceBillItem计费卡项
        ObservableCollection<CardItemDetailViewModel> _SourceBillItem;

        public ObservableCollection<CardItemDetailViewModel> SourceBillItem
        {
            get { return _SourceBillItem; }
            set { _SourceBillItem = value; }
        }
        #endregion

        #region HandNo执行单号
        private string _HandNo;

        public string HandNo
        {
            get { return _HandNo; }
            set { _HandNo = value; }
        }
        #endregion

        #region HandId执行单ID
        private string _HandId;

        public string HandId
        {
            get { return _HandId; }
            set { _HandId = value; }
        }
        #endregion

        #region SellAmount金额
        private double _SellAmount;

        public double SellAmount
        {
            get { return _SellAmount; }
            set { _SellAmount = value; }
        }
        #endregion

        #region IsCardChecked计费卡项勾选标记
        /// <summary>
        /// Target state for the bulk toggle. Because it starts at true, the first run of the
        /// command checks every item.
        /// </summary>
        private bool _IsCardChecked = true;

        public bool IsCardChecked
        {
            get { return _IsCardChecked; }
            set { _IsCardChecked = value; }
        }

        #endregion

        #region IsCardMode全选切换模式
        private bool _IsCardMode = true;

        public bool IsCardMode
        {
            get { return _IsCardMode; }
            set { _IsCardMode = value; }
        }
        #endregion

        #region RoomId 执行班次
        private string _RoomId = "";

        public string RoomId
        {
            get { return _RoomId; }
            set { _RoomId = value; }
        }
        #endregion

        #region RoomUid 执行班次
        private string _RoomUid = "";

        public string RoomUid
        {
            get { return _RoomUid; }
            set { _RoomUid = value; }
        }
        #endregion

        #region OnCheckCardCommand//选中事件
        private DelegateCommand _OnCheckCardCommand;

        public DelegateCommand OnCheckCardCommand
        {
            get { return _OnCheckCardCommand; }
            set { _OnCheckCardCommand = value; }
        }
        #endregion

        #region viewModel

        ReTransferViewModel _viewModel;

        /// <summary>
        /// 重转管理ViewModel
        /// </summary>
        public ReTransferViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }
        #endregion
        /// <summary>
        /// Stores the owning re-transfer view model and wires the command to CheckCard.
        /// </summary>
        public CardBillDetaiViewModel(ReTransferViewModel viewModel)
        {
            this.viewModel = viewModel;
            _OnCheckCardCommand = new DelegateCommand(CheckCard);
        }

        /// <summary>
        /// 全选/取消所有卡项执行单
        /// </summary>
        /// <param name="d"></param>
        private async void CheckCard(object d)
        {
            // SourceBillItem must be assigned before the command runs, because a null collection
            // throws on enumeration.
            foreach (var item in SourceBillItem)
            {
                // Items already in the target state are skipped, so no add or delete request is
                // sent for them. For example, with IsCardChecked true and three items of which one
                // is already checked, only the two unchecked items are changed and sent.
                if (item.IsChecked == IsCardChecked)
                {
                    continue;
                }
                item.IsChecked = IsCardChecked;
                // The item's model is converted and passed to the add-or-delete call. Each await
                // finishes before the next item starts, so requests go out one at a time in
                // collection order.
                var mos = RetransferBLLEA.ChangeRegTemporaryOrderToModel(item.model);
                var rlst = await RetransferBLLEA.AddOrDelReTransferSettedList(mos);
            }
        }

        /// <summary>
        /// 全选/取消所有卡项执行单
        /// </summary>
        private void CheckCard()
        {
            // This overload only clears checks: when IsCardChecked is true nothing changes, and no
            // service call is made for the items it unchecks.
            foreach (var item in SourceBillItem)
            {
                if (!IsCardChecked && item.IsChecked)
                {
                    item.IsChecked = false;
                }
            }
        }
    }
}

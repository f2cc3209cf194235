/*
 * Holds the data for one item row for binding: name, quantity, price, amount, staff, order, desk
 * and status fields, plus a link back to the owning BCA01MainViewModel. The constructor creates
 * the select command and routes it to OnSelectItem. ItemCode, SalePrice and Qty are alternate
 * names over the same backing properties, so both naming schemes read and write one shared state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BCA01.Views;
using BN_Utils;
using System.Windows;
using BN_Base;
using Newtonsoft.Json;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;

namespace BCA01.ViewModels
{
    public class ItemViewModel : BaseViewModel
    {
        public string ItemName { get; set; }

        public double ItemNum { get; set; }

        public double ItemPrice { get; set; }

        /// <summary>
        /// ItemAmount is stored on its own; nothing here computes it from ItemPrice and ItemNum.
        /// </summary>
        public double ItemAmount { get; set; }

        public string StaffNo { get; set; }

        public string TextIcon { get; set; }

        public string OrderNo { get; set; }

        public string ItemId { get; set; }

        public int OrderType { get; set; }

        public string Type { get; set; }

        public string Status { get; set; }

        public int IsDeskNo { get; set; }

        public string OverFlg { get; set; }

        public string PushNo { get; set; }

        public string Remark { get; set; }

        public int SellFlg { get; set; }

        public string DeskNo { get; set; }

        public List<long> TagIds { get; set; }

        public ObservableCollection<MouseMenuViewModel> SourceMouseRightMenu { get; set; }

        public DelegateCommand OnDeleteItemCommand { get; set; }

        public DelegateCommand OnSelectItemCommand { get; set; }

        /// <summary>
        /// Back-reference to the owning main view model; it is null when the item is built with the
        /// parameterless constructor.
        /// </summary>
        public BCA01MainViewModel viewModel { get; set; }

        public ItemViewModel(BCA01MainViewModel viewModel)
        {
            this.viewModel = viewModel;
            // DelegateCommand hands its command parameter through to OnSelectItem as obj.
            OnSelectItemCommand = new DelegateCommand(OnSelectItem);

        }

        private void OnDeleteItem(object d)
        {
         
        }

        public void OnSelectItem(object obj)
        {

        }

        public void InitMouseMenu()
        {

        }

        private void LoadDish()
        {
        }

        #region 新单商品 (认退单)

        /// <summary>
        /// Chains to the main constructor with a null owner, so the select command is still
        /// created.
        /// </summary>
        public ItemViewModel() : this(null)
        {
        }

        /// <summary>
        /// 商品码
        /// </summary>
        public string ItemCode { get => this.ItemId; set => this.ItemId = value; }

        /// <summary>
        /// Alias with no separate storage: setting SalePrice to 12.5 makes ItemPrice read 12.5, and
        /// the reverse.
        /// </summary>
        public double SalePrice { get => this.ItemPrice; set => this.ItemPrice = value; }

        /// <summary>
        /// Alias of ItemNum; setting Qty to 3 sets ItemNum to 3.
        /// </summary>
        public double Qty { get => this.ItemNum; set => this.ItemNum = value; }

        #endregion
    }
}

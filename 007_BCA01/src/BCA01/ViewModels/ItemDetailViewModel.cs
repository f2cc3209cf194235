/*
 * Wraps one ItemModel so a product can be shown and picked, with getters that return "" or -1 when
 * no model is set. Selecting it hands this wrapper to the main view model's AddNewOrder. A second
 * constructor with no arguments builds an empty wrapper with no main view model. That wrapper
 * holds extra order fields (item number, quantity, area, combo flag, ordered items) that are kept
 * on this object, not on the model.
 */
using BCA01.Models;
using BN_Base.ViewModels;
using System;
using BN_Base.Commands;
using System.Collections.Generic;

namespace BCA01.ViewModels
{
    public class ItemDetailViewModel : BaseViewModel
    {
        ItemModel _itemModel;
        public ItemModel itemModel
        {
            get { return _itemModel; }
            set { _itemModel = value; }
        }
        public string ItemName
        {
            get { return itemModel == null ? "" : itemModel.ProductName; }
            // Unlike the getter, this assumes itemModel is already set.
            set { itemModel.ProductName = value; }
        }
        public string ItemUnit
        {
            get { return itemModel == null ? "" : itemModel.Unit; }
        }
        public string ItemImg
        {
            get { return itemModel == null ? "" : itemModel.ProductImg; }
        }
        public double ItemPrice
        {
            // Returns -1 rather than 0 when no model is set.
            get { return itemModel == null ? -1 : Convert.ToDouble(itemModel.ProductPrice); }
        }
        DelegateCommand _onSelectItemCommand;
        public DelegateCommand OnSelectItemCommand
        {
            get { return _onSelectItemCommand; }
            set { _onSelectItemCommand = value; }
        }
        BCA01MainViewModel _viewModel;
        public BCA01MainViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        public ItemDetailViewModel(BCA01MainViewModel viewModel, ItemModel model)
        {
            this.viewModel = viewModel;
            this.itemModel = model;
            // The can-execute check always returns true, so the command is never disabled.
            OnSelectItemCommand = new DelegateCommand(OnSelectItem, o => true);
        }

        private void OnSelectItem(object d)
        {
            OnSelectItemFunc();
        }

        private void OnSelectItemFunc()
        {
            // Passes the whole wrapper, not just its model, and needs viewModel to be set.
            viewModel.AddNewOrder(this);
        }

        #region 认退单用的商品

        /// <summary>
        /// The main view model is null here, but a fresh ItemModel is created so the pass-through
        /// properties below have something to write to.
        /// </summary>
        public ItemDetailViewModel() : this(null, new ItemModel())
        {
        }

        /// <summary>
        /// ItemId, TypeId and SalePrice read and write through to itemModel, while the
        /// auto-properties below are stored only on this object.
        /// </summary>
        public string ItemId { get => this.itemModel.id; set => this.itemModel.id = value; }

        public string TypeId { get => this.itemModel.typeId; set => this.itemModel.typeId = value; }

        public double SalePrice { get => this.itemModel.price; set => this.itemModel.price = value; }

        /// <summary>
        /// 商品
        /// </summary>
        public string ItemNo { get; set; }

        public string PluNo { get; set; }

        public string ItemTypeName { get; set; }

        public double Qty { get; set; }

        public string AreaId { get; set; }

        public int Seq { get; set; }

        /// <summary>
        /// 是否套餐 (多于一笔已订商品)
        /// </summary>
        public bool IsCombo { get; set; }

        /// <summary>
        /// 该商品的已订商品
        /// </summary>
        public List<OrderItemViewModel> OrderItems { get; set; } = new List<OrderItemViewModel>();

        #endregion
    }
}

using BCA01.Models;
using BN_Base.Action;
using BN_Base.ViewModels;
using BN_Utils.StaticData;
using Newtonsoft.Json;
using ProtoItem;
using System;
using Utility.Tool.Controls;
using BN_Base.Commands;
using Utility.Tool.Controls.Action;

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
            OnSelectItemCommand = new DelegateCommand(OnSelectItem, o => true);
        }

        private void OnSelectItem(object d)
        {
            OnSelectItemFunc();
        }

        private void OnSelectItemFunc()
        {
            viewModel.sellItemCVS.Add(itemModel);
        }
    }
}

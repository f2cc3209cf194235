using BCA01.Models;
using BN_Base.ViewModels;
using BCA01.Comm;
using BCA01.IService;
using Newtonsoft.Json;
using ProtoItem;
using System;
using System.Collections.Generic;
using BN_Base.Commands;

namespace BCA01.ViewModels
{
    public partial class ItemTypeViewModel : BaseViewModel
    {
        ItemTypeModel _itemTypeModel;
        public ItemTypeModel itemTypeModel
        {
            get { return _itemTypeModel; }
            set { _itemTypeModel = value; }
        }

        public string TypeName
        {
            get { return itemTypeModel == null ? "" : itemTypeModel.ClassName; }
        }
        string _backColor;
        public string BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }
        
        string _foreColor;
        public string ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }
        DelegateCommand _onSelectItemTypeCommand;
        public DelegateCommand OnSelectItemTypeCommand
        {
            get { return _onSelectItemTypeCommand; }
            set { _onSelectItemTypeCommand = value; }
        }
        object _viewModel;
        public object viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        public ItemTypeViewModel(object viewModel, ItemTypeModel itemTypeModel)
        {
            this.viewModel = viewModel;
            this.itemTypeModel = itemTypeModel;
            OnSelectItemTypeCommand = new DelegateCommand(OnSelectItemTypeFunc, o => true);
        }

        public void OnSelectItemTypeFunc(object obj)
        {
            if(viewModel is BCA01MainViewModel)
            {
                var bcaViewModel = ((BCA01MainViewModel)viewModel);
                var strRequestJSON = JsonConvert.SerializeObject(new { classID = itemTypeModel.classID, userName = bcaViewModel.LoginUserModel.UserName, eqpID = StaticDataPool.MyEQPID }, Formatting.Indented);
                var strJsonResultData = StaticDataPool.APIAgent.GetAttachAPI().GetJSON("ListItemInfoByType", StaticDataPool.EQPPassword, strRequestJSON);
                var strJsonProductInfo = ((ResponseObj)JsonConvert.DeserializeObject(strJsonResultData, typeof(ResponseObj))).content;
                var tmpListProducts = (List<ListProductInfo>)JsonConvert.DeserializeObject(strJsonProductInfo, typeof(List<ListProductInfo>));

                bcaViewModel.listItemDetailModel.Clear();
                foreach (var item in tmpListProducts)
                {
                    if (item.banner == "N")
                    {
                        bcaViewModel.listItemDetailModel.Add(new ItemModel() { ProductID = item.productID, ProductName = item.name, ProductPrice = Convert.ToInt32(item.price), ProductImg = item.photos, Classid = item.classID, Banner = item.banner, Unit = item.unit, Num = Convert.ToInt32(item.num), DescriptionHTML = item.descriptionHTML, Disable = item.disable, Sales = Convert.ToInt32(item.sales), ClassNames = item.classNames, ClassID = item.classID });
                    }
                }
            }
        }
    }
}

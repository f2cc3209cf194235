/*
 * Wraps one ItemTypeModel as a selectable product category with display colours. When the category
 * is selected and its owner is a BCA01MainViewModel, it asks the API agent for the items in the
 * owner's selected area and this category. It then replaces the contents of the owner's
 * listItemDetailModel with the returned items. An error message from the call is shown instead,
 * and the list is left as it was. Owners of any other type get no response.
 */
using BCA01.Models;
using BN_Base.ViewModels;
using BCA01.Comm;
using BCA01.IService;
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
        /// <summary>
        /// The constructor does not set either colour, so both stay null until assigned.
        /// </summary>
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
        /// <summary>
        /// Typed as object, so a category can have any owner, but only a BCA01MainViewModel
        /// responds to selection.
        /// </summary>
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
                // 选中营业区域的该分类商品 (GetItemList)
                var res = StaticDataPool.APIAgent.GetAttachAPI().Call(s => s.GetItemList(new { areaId = bcaViewModel.SelAreaId, typeId = itemTypeModel.classID }));
                // Any non-empty message stops here before the list is touched, even if data came
                // back.
                if (res.message != string.Empty)
                {
                    bcaViewModel.ShowErrMsg("發生錯誤: " + res.message);
                    return;
                }

                // Clearing and refilling keeps the same list instance that the main view model
                // holds, instead of replacing it.
                bcaViewModel.listItemDetailModel.Clear();
                // If data or itemList is null, the loop adds nothing and the list ends up empty.
                foreach (var item in res.data?.itemList ?? new List<ItemModel>())
                {
                    bcaViewModel.listItemDetailModel.Add(item);
                }
            }
        }
    }
}

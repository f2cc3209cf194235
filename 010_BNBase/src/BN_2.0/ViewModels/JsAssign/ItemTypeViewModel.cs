using System;
using System.Linq;




using BN_Base.Commands;



namespace BN_Base.ViewModels.JsAssign
{
    public class ItemTypeViewModel : BaseViewModel
    {
        object _model;

        public object model
        {
            get
            {
                return this._model;
            }
            set
            {
                this._model = value;
            }
        }

        public string ItemTypeName
        {
            get
            {
                if (model is Stu_Item_Type)
                {
                    return ((Stu_Item_Type)model).ItemTypeName;
                }
                else if (model is Stu_Item_Flag)
                {
                    return ((Stu_Item_Flag)model).FlagName;
                }
                return "";
            }
        }

        private string _backColor;

        public string BackColor
        {
            get
            {
                return this._backColor;
            }
            set
            {
                this._backColor = value; this.NotifyPropertyChanged(a => a.BackColor);
            }
        }
        private string _foreColor;

        public string ForeColor
        {
            get
            {
                return this._foreColor;
            }
            set
            {
                this._foreColor = value; this.NotifyPropertyChanged(a => a.ForeColor);
            }
        }

        public DelegateCommand OnClickItemTypeCommand { get; set; }

        object _viewModel;
        public object viewModel
        {
            get
            {
                return this._viewModel;
            }
            set
            {
                this._viewModel = value;
            }
        }
        public ItemTypeViewModel(object viewModel,object model)
        {
            this.viewModel = viewModel;
            this.model = model;
            this.OnClickItemTypeCommand = new DelegateCommand(OnSelectItemTypeFunc);
        }

        public void OnSelectItemTypeFunc(object obj)
        {
            if (!(viewModel is JsAssignSysViewModel))
                return;
            ((JsAssignSysViewModel)viewModel).constCount = 0;
            foreach (var item in ((JsAssignSysViewModel)viewModel).ItemTypeViewModels)
            {
                if (item == this)
                {
                    item.BackColor = BNConst.ColorListOneBackColor;
                    item.ForeColor = BNConst.ColorListItemForeColor;
                    if (item.ItemTypeName == "常规板块")
                    {
                        ((JsAssignSysViewModel)viewModel).constCount = ((JsAssignSysViewModel)viewModel).ItemFlagViewModels.Count();
                    }
                    else
                    {
                        ((JsAssignSysViewModel)viewModel).constCount = 0;
                    }

                    ((JsAssignSysViewModel)viewModel).Title = $"{item.ItemTypeName}";
                    ((JsAssignSysViewModel)viewModel).SelectItemTypeID = ((JsAssignSysViewModel)viewModel).ItemTypeViewModels.Where(a => a.ItemTypeName == item.ItemTypeName).First().ID;
                    if (((JsAssignSysViewModel)viewModel).SelectItemTypeID == 0 && item.ItemTypeName == "常规板块")
                        ((JsAssignSysViewModel)viewModel).SelectItemTypeID = 1;
                    if (((JsAssignSysViewModel)viewModel).SelectItemTypeID == 0 && item.ItemTypeName == "预亏")
                        ((JsAssignSysViewModel)viewModel).SelectItemTypeID = 4;
                    if (((JsAssignSysViewModel)viewModel).SelectItemTypeName == "整单类型")
                        ((JsAssignSysViewModel)viewModel).SelectItemTypeID = 0;
                    ((JsAssignSysViewModel)viewModel).SelectItemTypeName = item.ItemTypeName;
                    ((JsAssignSysViewModel)viewModel).SelectItemFlagID = 0;
                    if ((((JsAssignSysViewModel)viewModel).SelectItemTypeName == "定制" || ((JsAssignSysViewModel)viewModel).SelectItemTypeName == "常规板块") && ((JsAssignSysViewModel)viewModel).SelectItemClassID != 0)
                    {
                        ((JsAssignSysViewModel)viewModel).SelectItemFlagID = ((JsAssignSysViewModel)viewModel).ItemFlagViewModels.Where(a => a.Name == item.ItemTypeName).FirstOrDefault().ID;
                    }
                    if (((JsAssignSysViewModel)viewModel).SelectItemTypeName == "整单类型")
                    {
                        if (TabConStatus == TabConstrolType.AddTab)
                            ((JsAssignSysViewModel)viewModel).OnRefreshType(item); 
                        CommonDialog commDialog = new CommonDialog();
                        commDialog.DialogTitle = "警告";
                        commDialog.DialogMsg = "确定更改整单类型?";
                        commDialog.IsOkbandingName = "order";
                        commDialog.IsOkbandingVM = this;
                        commDialog.ShowDialog();
                    }
                    else
                    {
                        if (TabConStatus == TabConstrolType.AddTab)
                            ((JsAssignSysViewModel)viewModel).OnRefreshType(item);
                    }

                }
                else
                    item.BackColor = BNConst.GrayColor;
            }
            ((JsAssignSysViewModel)viewModel).searchViewModel.ResetItemTypeName(ItemTypeName);
            if (TabConStatus == TabConstrolType.AddTab)
                ((JsAssignSysViewModel)viewModel).IsLoadFlag = true;
            TabConStatus = TabConstrolType.TabSelect;
        }
    }
}

/*
 * Wraps one category for a clickable list, taking its display name from an ItemTypeModel when one
 * is given and from Name otherwise. The click command only acts when the owner passed to the
 * constructor is a JsAssignViewModel. It then walks that owner's SourceItemType collection and
 * recolours every entry, highlighting this one and greying the rest. It also records this entry as
 * the owner's selection and reloads the owner's item list for this entry's Id. BackColor and
 * ForeColor raise change notifications, while model and viewModel do not.
 */
using System;
using System.Linq;




using BN_Base.Commands;
using BN_Base.Model.JsAssign;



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
                // Computed on every read: an ItemTypeModel supplies its name, and any other model
                // (including null) falls back to Name, yielding an empty string when Name is null.
                if (model is ItemTypeModel)
                {
                    return ((ItemTypeModel)model).name;
                }
                return Name ?? "";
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
                // Raises change notification so the bound background repaints when a click
                // recolours this entry.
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
        /// <summary>
        /// 大类名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 大类ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Both arguments are optional; without a model, ItemTypeName depends on Name being set
        /// afterwards.
        /// </summary>
        public ItemTypeViewModel(object viewModel = null, object model = null)
        {
            this.viewModel = viewModel;
            this.model = model;
            this.OnClickItemTypeCommand = new DelegateCommand(OnSelectItemTypeFunc);
        }

        public void OnSelectItemTypeFunc(object obj)
        {
            // With no JsAssignViewModel owner there is no list to update, so the click does
            // nothing.
            if (!(viewModel is JsAssignViewModel))
                return;
            foreach (var item in ((JsAssignViewModel)viewModel).SourceItemType)
            {
                // Reference comparison: if three entries exist and the second is clicked, it gets
                // #3F51B5 on #FFFFFF and the other two get #E0E0E0 with ForeColor null.
                if (item == this)
                {
                    item.BackColor = ColorListOneBackColor;
                    item.ForeColor = ColorListItemForeColor;
                    ((JsAssignViewModel)viewModel).SelectItemType = item;
                    ((JsAssignViewModel)viewModel).SourceItem.Clear();
                    ((JsAssignViewModel)viewModel).GetJsServiceItemList(item.Id);
                }
                else
                {
                    item.BackColor = GrayColor;
                    item.ForeColor = null;
                }
            }
        }

        private const string ColorListOneBackColor = "#3F51B5";
        private const string ColorListItemForeColor = "#FFFFFF";
        private const string GrayColor = "#E0E0E0";
    }
}

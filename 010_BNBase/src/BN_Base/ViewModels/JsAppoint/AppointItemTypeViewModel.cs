/*
 * Represents one item-type button in the row owned by a JsAppointItemViewModel, wrapping an
 * ItemTypeModel whose name is copied once at construction. When the button is clicked, the
 * parent's SelectType is set to this button and the parent is asked to load service items for the
 * type's id. Every button in the parent's SourceItemType is then recoloured: the clicked one gets
 * a blue background with white text, and all others go back to the default colours. Colours are
 * kept as hex strings for binding.
 */
namespace BN_Base.ViewModels.JsAppoint
{
    using BN_Base.Commands;
    using BN_Base.Model.JsAssign;
    using System;

    /// <summary>
    /// 预约视图的某一种项目的view model
    /// </summary>
    public class AppointItemTypeViewModel : BaseViewModel
    {
        /// <summary>
        /// 每一种项目的 model
        /// </summary>
        private object _model;

        /// <summary>
        /// 项目名称
        /// </summary>
        private string _itemTypeName;

        /// <summary>
        /// 背景颜色
        /// </summary>
        private string _backColor;

        /// <summary>
        /// 字體顏色
        /// </summary>
        private string _foreColor;

        /// <summary>
        /// 点击按钮时的事件
        /// </summary>
        private DelegateCommand _onClickItemTypeCommand;

        /// <summary>
        /// 预约信息的整体
        /// </summary>
        private JsAppointItemViewModel _vm;

        /// <summary>
        /// 项目的model
        /// </summary>
        public object model
        {
            get { return _model; }
            set
            {
                _model = value;
                OnPropertyChanged("model");
            }
        }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string ItemTypeName
        {
            // Read-only and assigned only in the constructor, so replacing model later does not
            // change the displayed name.
            get { return _itemTypeName; }
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        public string BackColor
        {
            get { return _backColor; }
            set
            {
                _backColor = value;
                OnPropertyChanged("BackColor");
            }
        }

        /// <summary>
        /// 文字颜色
        /// </summary>
        public string ForeColor
        {
            get { return _foreColor; }
            set
            {
                _foreColor = value;
                OnPropertyChanged("ForeColor");
            }
        }

        /// <summary>
        /// 預約信息整體
        /// </summary>
        public JsAppointItemViewModel vm
        {
            get { return _vm; }
            set
            {
                _vm = value;
                OnPropertyChanged("vm");
            }
        }

        /// <summary>
        /// 项目按钮的点击事件
        /// </summary>
        public DelegateCommand OnClickItemTypeCommand
        {
            get { return _onClickItemTypeCommand; }
            set
            {
                _onClickItemTypeCommand = value;
                OnPropertyChanged("OnClickItemTypeCommand");
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public AppointItemTypeViewModel(JsAppointItemViewModel vm, ItemTypeModel model)
        {
            this.model = model;
            this.vm = vm;
            // The parameter is already an ItemTypeModel, so the as cast only yields null when
            // model is null, and in that case the name becomes null rather than throwing.
            this._itemTypeName = (this.model as ItemTypeModel)?.name;
            // Assigning the fields directly skips change notification. These defaults match the
            // unselected colours set in OnSelectItemTypeFunc.
            this._backColor = "#ffffff";
            this._foreColor = "#8199bc";
            // The can-execute delegate always returns true, so a click on the already selected
            // type still reloads its items.
            OnClickItemTypeCommand = new DelegateCommand(OnSelectItemTypeFunc,
                delegate (Object obj)
                {
                    return true;
                });


        }

        /// <summary>
        /// 当某个项目按钮被点击时，该view model将负责更新其他所有的项目按钮的颜色
        /// </summary>
        public void OnSelectItemTypeFunc(object obj)
        {
            vm.SelectType = this;
            // Passes a null id when the model is null.
            vm.GetJsServiceItemList((this.model as ItemTypeModel)?.id);
            foreach (AppointItemTypeViewModel item in vm.SourceItemType)
            {
                // The == operator on object compares references, so only a button holding this
                // exact model instance counts as selected. The clicked button matches itself, and
                // buttons built from separate but equal models stay unselected.
                if (item.model == model)
                {
                    item.BackColor = "#2979ff";
                    item.ForeColor = "#ffffff";
                } else
                {
                    item.BackColor = "#ffffff";
                    item.ForeColor = "#8199bc";
                }
            }
        }
    }
}

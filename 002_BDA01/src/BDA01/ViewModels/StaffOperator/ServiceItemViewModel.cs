/*
 * Wraps one service item for a staff operator list, exposing its name and two string enable flags
 * for binding, and wires one command that opens an item-selection dialog. A click builds a
 * SelectItemView from the parent StaffOperatorViewModel's server items, staff number and type id,
 * loads it with the current model and shows it in the parent's dialog host. When that view raises
 * EnterEvent, the dialog closes and the item and view go to the parent's ChangeItem.
 */
using BDA01.Models;
using BN_Base.Commands;

namespace BDA01.ViewModels.StaffOperator
{
    public class ServiceItemViewModel : BN_Base.ViewModels.BaseViewModel
    {
        private OnServiceItemModel _model;
        private string _isEnableChangeItem;
        private string _isEnableRefundItem;
        private DelegateCommand _OnClickFuncCommand;
        private StaffOperatorViewModel _viewModel;

        /// <summary>
        /// ModelData
        /// </summary>
        public OnServiceItemModel model
        {
            get { return _model; }
            set
            {
                _model = value;
            }
        }

        public string ItemName
        {
            // Yields null while model is unset.
            get { return model?.itemName; }
        }

        /// <summary>
        /// IsEnable_ChangeItem
        /// </summary>
        public string IsEnableChangeItem
        {
            get { return _isEnableChangeItem; }
            set
            {
                _isEnableChangeItem = value;
                NotifyPropertyChanged(nameof(IsEnableChangeItem));
            }
        }

        /// <summary>
        /// IsEnable_RefundItem
        /// </summary>
        public string IsEnableRefundItem
        {
            get { return _isEnableRefundItem; }
            set
            {
                _isEnableRefundItem = value;
                NotifyPropertyChanged(nameof(IsEnableRefundItem));
            }
        }

        /// <summary>
        /// 改品按鈕
        /// </summary>
        public DelegateCommand OnClickFuncCommand
        {
            get { return _OnClickFuncCommand; }
            set { _OnClickFuncCommand = value; }
        }

        public StaffOperatorViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; NotifyPropertyChanged(nameof(viewModel)); }
        }

        public ServiceItemViewModel(StaffOperatorViewModel viewModel)
        {
            this.viewModel = viewModel;
            // Only the execute handler is supplied; the enable flags play no part in whether the
            // command runs.
            OnClickFuncCommand = new DelegateCommand(OnClickChangeItem);
        }

        /// <summary>
        /// 執行人員異動作業
        /// </summary>
        private async void OnClickChangeItem(object o)
        {
            // model must be set before the command runs, since item_id is read without a null
            // check.
            BDA01.Views.SelectItemView v = new BDA01.Views.SelectItemView(viewModel.ServerItems, model.item_id, viewModel.StaffNo, viewModel.TypeId);
            // Captured so the later EnterEvent handler passes the item from click time, even if
            // model is replaced in the meantime.
            var staffModel = model;
            // Awaited first so the grid is loaded before the dialog opens.
            await v.LoadDataGrid(staffModel);
            viewModel.DefaultDialogHostContent = v;
            viewModel.IsOpenDefaultDialogHost = true;

            // Each click creates a new view, so each handler is tied to its own dialog.
            v.EnterEvent += (sss, eee) =>
            {
                viewModel.DefaultDialogHostContent = null;
                viewModel.IsOpenDefaultDialogHost = false;
                viewModel.ChangeItem(staffModel, v);
            };
        }
    }
}

/*
 * Wraps one work-area model as a selectable row with a command. Running the command logs the area
 * name, stores the model as both the parent's SelectItem and the view's selectedWorkArea, and then
 * closes the view. It relies on the parent view model and its view being set, as the constructor
 * arguments supply.
 */
using BN_Base.Commands;
using BN_Base.Model;
using BN_Base.ViewModels;
using BN_Utils.Utils;
using System;

namespace BCA01.ViewModels
{
    public class WorkAreaInfoViewModel : BaseViewModel
    {
        private WorkAreaModel _model = null;
        public WorkAreaModel model
        {
            get { return _model; }
            set { _model = value; }
        }

        private DelegateCommand _onSelAreaCommand = null;
        public DelegateCommand OnSelectAreaCommand
        {
            get
            {
                return _onSelAreaCommand;
            }
            set
            {
                _onSelAreaCommand = value;
            }
        }

        private SelectSelAreaViewModel _viewModel = null;
        public SelectSelAreaViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        public WorkAreaInfoViewModel(SelectSelAreaViewModel viewModel, WorkAreaModel model)
            : base()
        {
            _viewModel = viewModel;
            _model = model;
            _onSelAreaCommand = new DelegateCommand();
            _onSelAreaCommand.ExecuteAction = new Action<object>(OnSelAreaCommand);
            // CanExecute always returns true, so the command is never disabled.
            _onSelAreaCommand.CanExecuteFunc = new Func<object, bool>(a => { return true; });

        }

        /// <summary>
        /// The command parameter is ignored; this row's own model is the selection.
        /// </summary>
        private void OnSelAreaCommand(object d)
        {
            Logger.LogTxt(Logger.LogType.Debug, "SelectSelAreaViewModel", "OnSelAreaCommand", "选择工作区域: " + this.model.areaName, null);
            // Both selection targets are assigned before OnCloseWindow runs, so the chosen area is
            // already in place when the window closes.
            this.viewModel.SelectItem = this.model;
            this.viewModel.view.selectedWorkArea = this.model;
            this.viewModel.view.OnCloseWindow();
        }
    }
}

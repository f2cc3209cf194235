/*
 * Holds the state behind a service view for one WornInfo model and its parent
 * KfDetailInfoViewModel, exposing each value as a property that raises OnPropertyChanged so bound
 * controls refresh. Two commands are built lazily on first read. The delete command reads
 * SelectWorn, shows an error and stops when it is null, and otherwise asks the user to confirm
 * with the selected item's Code in the message.
 */
using BN_Base;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.Views;
using MessageBoxDlg;
using System.Windows;

namespace BBA01.ViewModels.KfMode
{
    public class KfServiceViewModel : BaseViewModel
    {
        private Models.WornInfo _worn;

        public Models.WornInfo model
        {
            get { return _worn; }
            set { _worn = value; OnPropertyChanged(nameof(model)); }
        }

        /// <summary>
        /// Set from the view's selection; OnClickDelFirst treats null as nothing chosen.
        /// </summary>
        private Models.KfWornModel _selectWorn;

        public Models.KfWornModel SelectWorn
        {
            get { return _selectWorn; }
            set { _selectWorn = value; OnPropertyChanged(nameof(SelectWorn)); }
        }

        private string _remark;

        public string Remark
        {
            get { return _remark; }
            set { _remark = value; OnPropertyChanged(nameof(Remark)); }
        }

        private string _icon;

        public string Icon
        {
            get { return _icon; }
            set { _icon = value; OnPropertyChanged(nameof(Icon)); }
        }

        private string _code;

        public string Code
        {
            get { return _code; }
            set { _code = value; OnPropertyChanged(nameof(Code)); }
        }

        private string _selectedDate;

        public string SelectedDate
        {
            get { return _selectedDate; }
            set { _selectedDate = value; OnPropertyChanged(nameof(SelectedDate)); }
        }


        private string _selectedTime;

        public string SelectedTime
        {
            get { return _selectedTime; }
            set { _selectedTime = value; OnPropertyChanged(nameof(SelectedTime)); }
        }

        /// <summary>
        /// Visibility flag stored as a string rather than a bool; it starts as the text False.
        /// </summary>
        private string _isvisFst = "False";

        public string IsVisFst
        {
            get { return _isvisFst; }
            set { _isvisFst = value; OnPropertyChanged(nameof(IsVisFst)); }
        }

        private KfDetailInfoViewModel _vm = null;

        public KfDetailInfoViewModel DetailViewModel
        {
            get { return _vm; }
            set { _vm = value; OnPropertyChanged(nameof(DetailViewModel)); }
        }

        private DelegateCommand _onClickFunc;

        public DelegateCommand OnClickFuncCommand
        {
            get
            {
                // Created on first read and cached in the field; CanExecuteFunc always returns
                // true, so the command is never disabled. The setter replaces the cached instance.
                return _onClickFunc ?? (_onClickFunc = new DelegateCommand(OnClickFunc)
                {
                    CanExecuteFunc = o => true
                });
            }
            set
            {
                _onClickFunc = value;
            }
        }


        private DelegateCommand _onClickDelFirst;

        public DelegateCommand OnClickDelFirstCommand
        {
            get
            {
                // Same lazy pattern as OnClickFuncCommand: built once, always executable.
                return _onClickDelFirst ?? (_onClickDelFirst = new DelegateCommand(OnClickDelFirst)
                {
                    CanExecuteFunc = o => true
                });
            }
            set
            {
                _onClickDelFirst = value;
            }
        }

        /// <summary>
        /// Assigns through the properties rather than the fields, so change notifications fire for
        /// both values.
        /// </summary>
        public KfServiceViewModel(KfDetailInfoViewModel vm, Models.WornInfo model)
        {
            this.DetailViewModel = vm;
            this.model = model;
        }

        public void OnClickFunc(object obj)
        {
        }

        #region Method

        private void OnClickDelFirst(object e)
        {
            // Without a selection there is no Code to put into the confirmation text, so the user
            // gets an error dialog and the method returns before any prompt.
            if (SelectWorn == null)
            {
                MessageBoxTool.ErrorShow("请选择一条数据！");
                return;
            }
            // Only MessageBoxResult.OK counts as confirmation; any other result falls through with
            // nothing done.
            var dr = MessageBoxTool.Show($"您确定要删除{SelectWorn.Code}料号的维修工单吗?", "提示", PackIcoKindType.None, "YES/OK", "NO/CANCEL");
            if (dr == MessageBoxResult.OK)
            {
            }
        }

        private void DeployStart()
        {
        }

        #endregion
    }
}

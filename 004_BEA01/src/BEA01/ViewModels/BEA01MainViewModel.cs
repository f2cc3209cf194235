/*
 * Builds the main screen's function buttons from the global standard menu and shows the first
 * one's view at start. The constructor creates one FuncButtonViewModel per menu entry whose
 * MenuType is 1. It passes itself to each button, so a clicked button can read SourceFuncs and
 * replace SelectedView. Each button's BillOperatorView gets the client config helper, the menu
 * code and the menu arguments, and is refreshed before the button is added.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils;
using BEA01.Views;
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using BEA01.ViewModels.VIPCardPay;

namespace BEA01.ViewModels
{
    /// <summary>
    /// 标准版主界面ViewModel
    /// </summary>
    public class BEA01MainViewModel : BaseViewModel
    {

        #region Fields

        /// <summary>
        /// 功能按钮ViewModel列表
        /// </summary>
        private ObservableCollection<FuncButtonViewModel> _SourceFuncs;

        /// <summary>
        /// 选中的界面
        /// </summary>
        private BillOperatorView _SelectedView;

        /// <summary>
        /// 新增按钮命令
        /// </summary>
        private DelegateCommand _OnClickAddCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Filled once in the constructor, in menu order. FuncButtonViewModel walks it to reset
        /// every button's colors when any button is clicked.
        /// </summary>
        public ObservableCollection<FuncButtonViewModel> SourceFuncs
        {
            get
            {
                return _SourceFuncs;
            }
            set
            {
                _SourceFuncs = value;
            }
        }


        /// <summary>
        /// The bill view now shown. A clicked button returns this view to its initial state before
        /// putting its own view here.
        /// </summary>
        public BillOperatorView SelectedView
        {
            get
            {
                return _SelectedView;
            }
            set
            {
                _SelectedView = value;
            }
        }

        /// <summary>
        /// 新增按钮命令
        /// </summary>
        public DelegateCommand OnClickAddCommand
        {
            get
            {
                return _OnClickAddCommand;
            }
            set
            {
                _OnClickAddCommand = value;
            }
        }

        #endregion

        #region M事件


        /// <summary>
        /// 构造函数
        /// </summary>
        public BEA01MainViewModel()
        {
            SourceFuncs = new ObservableCollection<FuncButtonViewModel>();
            OnClickAddCommand = new DelegateCommand();
            OnClickAddCommand.ExecuteAction = new Action<object>(OnClickAdd);
            // CanExecute always returns true, so the add command is never disabled.
            OnClickAddCommand.CanExecuteFunc = p => { return true; };

            //获取菜单并设置View界面
            FuncButtonViewModel vm = null;
            foreach (var menu in Utils.GlobalMenu.StandardGlobalMenu)
            {
                // Only menu entries with MenuType 1 become buttons; all other entries are skipped.
                if (menu.MenuType != 1)
                    continue;
                vm = new FuncButtonViewModel(this);
                vm.ForgroundColor = Utils.GlobalForm.ForgroundColor;
                // Unselected buttons start with this fixed background. After the first click,
                // OnClickButtonFunc resets them to Utils.GlobalForm.BackgroundColor instead.
                vm.BackgroundColor = "#dfedfd";
                vm.FuncName = menu.MenuName;
                (vm.ViewContent as BillOperatorView).ConfigHelper = Utils.ClientHelper.ConfigHelper;
                // Code and arguments are assigned before Refresh, so the refresh runs with this
                // menu's values.
                vm.ViewContent.MenuCode = menu.MenuCode;
                vm.ViewContent.MenuEventArgs = menu.MenuEventArgs;
                vm.ViewContent.Refresh();
                SourceFuncs.Add(vm);
            }

            // Needs at least one MenuType 1 entry; with none, indexing the empty collection throws
            // ArgumentOutOfRangeException. The first button becomes the selected view and gets the
            // same highlight pair that a click applies.
            vm = SourceFuncs[0];
            SelectedView = vm.ViewContent;
            vm.BackgroundColor = "#f2fef9";
            vm.ForgroundColor = "#000000";
        }

        #endregion

        #region 自定义事件

        /// <summary>
        /// 新增单据按钮点击事件
        /// </summary>
        /// <param name="d"></param>
        private void OnClickAdd(object d)
        {
        }

        #endregion

    }

}

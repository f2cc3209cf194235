/*
 * Models one function button on the main screen and owns the BillOperatorView that the button
 * shows. It keeps a reference to the BEA01MainViewModel that created it and switches views through
 * that owner's SelectedView and SourceFuncs. On a click it first returns the previously selected
 * view to its initial state. It then resets every button's colors, highlights itself, makes its
 * own view visible and installs that view as the selected one. The close command hands the view to
 * the dock service.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using BEA01.Views;
namespace BEA01.ViewModels
{
    /// <summary>
    /// 功能菜单对应实体
    /// </summary>
    public class FuncButtonViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// 名称
        /// </summary>
        private string _FuncName;

        /// <summary>
        /// 视图
        /// </summary>
        private BillOperatorView _ViewContent;

        /// <summary>
        /// 按钮背景色
        /// </summary>
        private string _BackgroundColor;

        /// <summary>
        /// 按钮前景色
        /// </summary>
        private string _ForgroundColor;

        /// <summary>
        /// 主视图模型
        /// </summary>
        private BEA01MainViewModel _MainViewModel;

        /// <summary>
        /// 按钮点击命令
        /// </summary>
        private DelegateCommand _OnBtnClickedCommand;

        /// <summary>
        /// 关闭按钮点击命令
        /// </summary>
        private DelegateCommand _OnClickCloseCommand;


        #endregion

        #region Properties

        /// <summary>
        /// 名称
        /// </summary>
        public String FuncName
        {
            get
            {
                return _FuncName;
            }
            set
            {
                _FuncName = value;
            }
        }

        /// <summary>
        /// 视图
        /// </summary>
        public BillOperatorView ViewContent
        {
            get
            {
                return _ViewContent;
            }
            set
            {
                _ViewContent = value;
            }
        }

        /// <summary>
        /// 按钮背景色
        /// </summary>
        public string BackgroundColor
        {
            get
            {
                return _BackgroundColor;
            }
            set
            {
                _BackgroundColor = value;
            }
        }

        /// <summary>
        /// 按钮前景色
        /// </summary>
        public string ForgroundColor
        {
            get
            {
                return _ForgroundColor;
            }
            set
            {
                _ForgroundColor = value;
            }
        }

        /// <summary>
        /// 所属主窗体的viewmodel
        /// </summary>
        private BEA01MainViewModel MainVm
        {
            get
            {
                return _MainViewModel;
            }
            set
            {
                _MainViewModel = value;
            }
        }

        /// <summary>
        /// 点击按钮命令
        /// </summary>
        public DelegateCommand OnBtnClickedCommand
        {
            get
            {
                return _OnBtnClickedCommand;
            }
            set
            {
                _OnBtnClickedCommand = value;
            }
        }

        /// <summary>
        /// 关闭按钮点击命令
        /// </summary>
        public DelegateCommand OnClickCloseCommand
        {
            get
            {
                return _OnClickCloseCommand;
            }
            set
            {
                _OnClickCloseCommand = value;
            }
        }

        #endregion

        #region M事件

        /// <summary>
        /// The view is created here, so the BEA01MainViewModel constructor can set its config
        /// helper, menu code and arguments right after constructing the button.
        /// </summary>
        public FuncButtonViewModel(BEA01MainViewModel mainViewModel)
        {
            MainVm = mainViewModel;
            OnBtnClickedCommand = new DelegateCommand();
            OnBtnClickedCommand.ExecuteAction = new Action<object>(OnClickButtonFunc);
            OnBtnClickedCommand.CanExecuteFunc = p => { return true; };
            OnClickCloseCommand = new DelegateCommand();
            OnClickCloseCommand.ExecuteAction = new Action<object>(OnClickCloseFunc);
            // Both commands always report executable.
            OnClickCloseCommand.CanExecuteFunc = p => { return true; };
            ViewContent = new BillOperatorView();
        }


        /// <summary>
        /// 点击按钮事件
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickButtonFunc(object obj)
        {
            // Skipped when nothing is selected yet. Otherwise the outgoing view is reset, even
            // when it is this button's own view.
            if (MainVm.SelectedView != null)
            {
                //判断是否单据正在修改
                if (MainVm.SelectedView.VoucherState == VoucherState.DataChanged)
                {
                    // For a bill in DataChanged state, OnVoucherSaveIsNull is invoked. Whatever it
                    // returns, execution continues to the return step below.
                    if (MainVm.SelectedView.OnVoucherSaveIsNull() == true)
                    {
                    }

                }
                // The return command is built on the outgoing view, flagged with IsExecute, then
                // executed and completed with null arguments. Afterward the view's VoucherState is
                // forced to Init, so leaving a view always leaves it in its initial state.
                ReturnCommand returnCommand = new ReturnCommand(MainVm.SelectedView);
                returnCommand.IsExecute = true;
                returnCommand.Execute(null);
                returnCommand.OnCompleted(null);
                MainVm.SelectedView.VoucherState = VoucherState.Init;
            }
            // Every button, this one included, is reset to the global form colors. This one is
            // then highlighted, so afterward only it carries the highlight pair.
            foreach (var ele in MainVm.SourceFuncs)
            {
                ele.BackgroundColor = Utils.GlobalForm.BackgroundColor;
                ele.ForgroundColor = Utils.GlobalForm.ForgroundColor;
            }
            BackgroundColor = "#f2fef9";
            ForgroundColor = "#000000";
            // The view is made visible before it becomes SelectedView. The outgoing view's
            // Visibility is not changed here.
            ViewContent.Visibility = System.Windows.Visibility.Visible;
            MainVm.SelectedView = ViewContent;
        }

        /// <summary>
        /// 关闭按钮点击事件
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickCloseFunc(object obj)
        {
            // Closes only this button's view through the dock service. Nothing here removes the
            // button from SourceFuncs or clears the owner's SelectedView.
            Services.ServicesFactory.DockService.Close(_ViewContent);
        }

        #endregion

    }
}

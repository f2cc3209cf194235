/*
 * Represents one button in a function list with a display name, an integer code and a command
 * bound to the button. Each instance holds its owning TFuncViewModel. A click calls the owner's
 * DealFunc with this button and then closes the owner's window, so the owner and its view must be
 * set before any click.
 */
using BCA01.Core.Bll;
using BCA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BCA01.ViewModels
{
    /// <summary>
    /// 功能列表按钮对象
    /// </summary>
    public class FuncViewModel
    {
        /// <summary>
        /// 功能名称
        /// </summary>
        private string _funcName;
        public string FuncName
        {
            get { return _funcName; }
            set { _funcName = value; }
        }

        /// <summary>
        /// 功能代码
        /// </summary>
        private int _funcCode;
        public int FuncCode
        {
            get { return _funcCode; }
            set { _funcCode = value; }
        }

        /// <summary>
        /// 点击菜单项的事件
        /// </summary>
        private DelegateCommand _onClickSubmitCommand;
        public DelegateCommand OnClickSubmitCommand
        {

            get
            {
                return _onClickSubmitCommand;
            }
            set { _onClickSubmitCommand = value; }
        }

        /// <summary>
        /// 所属的功能列表对象
        /// </summary>
        private TFuncViewModel _viewModel;
        public TFuncViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }


        /// <summary>
        /// 初始化方法
        /// </summary>
        public FuncViewModel(TFuncViewModel viewModel)
        {
            this.viewModel = viewModel;
            // The command is created once here around the click handler, and the public setter can
            // replace it later.
            _onClickSubmitCommand = new DelegateCommand(OnClickHander);
        }
        /// <summary>
        /// 列表按钮的执行方法
        /// </summary>
        private void OnClickHander(object d)
        {
            //执行原有的方法
            this.viewModel.DealFunc(d as FuncViewModel);
            //关闭当前窗体
            this.viewModel.view.Close();
        }
    }
}

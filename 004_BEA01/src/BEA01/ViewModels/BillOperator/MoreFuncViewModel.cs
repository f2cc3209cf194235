/*
 * Describes one entry of the bill's extra-function list: a function code, a display name and an
 * icon, each raising a change notification when set. The constructor keeps the owning
 * BillOperatorViewModel and creates OnClickFuncCommand, whose can-execute always returns true.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using System.Windows;
using MessageBoxDlg;
using Newtonsoft.Json;
using BN_Utils.Utils;
using BEA01.Models.BillOperatorModel;

namespace BEA01.ViewModels.BillOperator
{
    //主单进出类型功能类
    public class MoreFuncViewModel:BaseViewModel
    {
        /// <summary>
        /// 功能代码
        /// </summary>
        private string _FuncCode;
        public string FuncCode
        {
            get
            {
                return this._FuncCode;
            }
            // Like FuncName and FuncIcon, the setter raises a notification under the property's
            // own name so that bound views refresh.
            set { this._FuncCode = value; OnPropertyChanged("FuncCode"); }
        }

        /// <summary>
        /// 功能名称
        /// </summary>
        private string _FuncName;
        public string FuncName { get { return this._FuncName; } set { this._FuncName = value; OnPropertyChanged("FuncName"); } }

        /// <summary>
        /// 功能图标
        /// </summary>
        private string _FuncIcon;
        public string FuncIcon { get { return this._FuncIcon; } set { this._FuncIcon = value; OnPropertyChanged("FuncIcon"); } }

        public DelegateCommand OnClickFuncCommand { get; set; }

        /// <summary>
        /// 账单视图
        /// </summary>
        private BillOperatorViewModel _viewModel;
        public BillOperatorViewModel viewModel { get { return this._viewModel; }
            set {
                this._viewModel = value;

                OnPropertyChanged("viewModel");
            }
        }


        #region 构造函数
        public MoreFuncViewModel( BillOperatorViewModel viewModel)
        {
            // Assigned through the property, so a change notification is raised. FuncCode,
            // FuncName and FuncIcon stay null until a caller sets them after construction.
            this.viewModel = viewModel;


            //点击动态功能时候执行的事件
            OnClickFuncCommand = new DelegateCommand((object obj) => true, (object o) => {
                
            });
        }
        #endregion
    }
}

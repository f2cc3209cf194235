/*
 * Holds the display data for one selectable function entry of a member view (icon, colours, name,
 * code and a view content object) and reports to its parent MemberViewModel when it is picked. The
 * parent comes in through the constructor. Executing OnSelectCommand runs Operation, which makes
 * this instance the parent's SelectedViewMode and then asks the parent to refresh.
 */
using BN_Base.ViewModels;
using BN_Base.Commands;
using System;
using Newtonsoft.Json;
using System.Dynamic;
using MemberCtrl.Dto;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization.Json;

namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 功能ViewModel
    /// </summary>
    public class FunctionViewModel : BaseViewModel
    {
        #region 变量
        /// <summary>
        /// 图标
        /// </summary>
        private string _icon;

        /// <summary>
        /// 背景色
        /// </summary>
        private string _backColor;

        /// <summary>
        /// 前景色
        /// </summary>
        private string _foreColor;

        /// <summary>
        /// 功能名称
        /// </summary>
        private string _funcName;

        /// <summary>
        /// 功能代码
        /// </summary>
        private string _funcCode;

        /// <summary>
        /// 选中命令
        /// </summary>
        private DelegateCommand _onSelectCommand;

        /// <summary>
        /// 父VM
        /// </summary>
        private MemberViewModel _viewModel;

        /// <summary>
        /// Content object stored and returned exactly as given; this class does nothing else with
        /// it.
        /// </summary>
        private object _viewContent;
        #endregion

        #region 属性
        /// <summary>
        /// 图标
        /// </summary>
        public string Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;
            }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        public string BackColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                _backColor = value;
            }
        }

        /// <summary>
        /// 前景色
        /// </summary>
        public string ForeColor
        {
            get
            {
                return _foreColor;
            }
            set
            {
                _foreColor = value;
            }
        }

        /// <summary>
        /// 功能名称
        /// </summary>
        public string FuncName
        {
            get
            {
                return _funcName;
            }
            set
            {
                _funcName = value;
            }
        }

        /// <summary>
        /// 功能代码
        /// </summary>
        public string FuncCode
        {
            get
            {
                return _funcCode;
            }
            set
            {
                _funcCode = value;
            }
        }

        /// <summary>
        /// 选中命令
        /// </summary>
        public DelegateCommand OnSelectCommand
        {
            get
            {
                // The command is created lazily on the first read, so every later read and binding
                // shares one instance. The setter can replace it, and setting it to null makes the
                // next read build a fresh command bound to Operation.
                if (_onSelectCommand == null)
                {
                    _onSelectCommand = new DelegateCommand(new Action<object>(Operation));
                }

                return _onSelectCommand;
            }
            set
            {
                _onSelectCommand = value;
            }
        }

        /// <summary>
        /// 父VM
        /// </summary>
        public MemberViewModel viewModel
        {
            get
            {
                return _viewModel;
            }

            set
            {
                _viewModel = value;
            }
        }

        public object ViewContent
        {
            get { return _viewContent; }
            set
            {
                _viewContent = value;
            }
        }
        #endregion

        #region 构造
        /// <summary>
        /// Only the parent is stored here. Passing null still constructs, but selecting the entry
        /// then throws a NullReferenceException in Operation.
        /// </summary>
        public FunctionViewModel(MemberViewModel viewModel)
            : base()
        {
            _viewModel = viewModel;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 操作
        /// </summary>
        /// <param name="d"></param>
        private void Operation(object d)
        {
            // The order matters: the parent's selection must point at this entry before
            // RefreshFunc runs, so that the refresh sees the new choice. The command parameter d
            // is not used.
            _viewModel.SelectedViewMode = this;
            _viewModel.RefreshFunc();
        }
        #endregion
    }
}

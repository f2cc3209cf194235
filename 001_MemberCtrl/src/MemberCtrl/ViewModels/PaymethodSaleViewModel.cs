/*
 * Represents one pay method button on the member sale screen and reacts when it is chosen.
 * Operation asks DataService to check the pay-way data. On success it queues work on the current
 * dispatcher. That work resets the other buttons of the parent's four pay groups to their group
 * colours, highlights this one and records its pay name as the parent's PayWay. It then sends the
 * print message for CASH, closes the parent window for CASH_WX or CASH_ZFB, or starts payscan for
 * any other name. On failure a message dialog is shown.
 */
using BN_Base.ViewModels;
using BN_Base.Commands;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Dynamic;
using MemberCtrl.Dto;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization.Json;
using MemberCtrl.Models;
using Utility.Tool.Controls.Controls;
using System.Windows.Threading;
using MemberCtrl.Services;
using BN_Utils;

namespace MemberCtrl.ViewModels
{
    public partial class PaymethodSaleViewModel : BaseViewModel
    {
        #region 变量
        private PayMethodModel _paymethodModel;

        private bool _isEnable;

        private DelegateCommand _onSelectPayMethodCommand;

        private MemberSaleViewModel _viewModel;
        #endregion

        #region 属性
        /// <summary>
        /// 付款方式
        /// </summary>
        public PayMethodModel paymethodModel
        {
            get
            {
                return _paymethodModel;
            }
            set
            {
                _paymethodModel = value;
            }
        }

        /// <summary>
        /// 付款类型名称
        /// </summary>
        public string PayName
        {
            get
            {
                return _paymethodModel.PayName;
            }
            set
            {
                // Writes through to the model, so any other holder of the same PayMethodModel sees
                // the new name.
                _paymethodModel.PayName = value;
            }
        }

        /// <summary>
        /// 是否有效
        /// </summary>
        public bool IsEnable
        {
            get
            {
                // Reports whether the parent's window is enabled, so the button follows that
                // window. A value passed to the setter is only stored and announced.
                return _viewModel.oWindow.IsEnabled;
            }
            set
            {
                _isEnable = value;
                RaisePropertyChanged("IsEnable");
            }
        }

        /// <summary>
        /// 付款方式图标
        /// </summary>
        public string PayIcon
        {
            get
            {
                return _paymethodModel.IconCode;
            }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        public string BackColor { get; set; }

        /// <summary>
        /// 前景色
        /// </summary>
        public string ForeColor { get; set; }

        /// <summary>
        /// 选中命令
        /// </summary>
        public DelegateCommand OnSelectPayMethodCommand
        {
            get
            {
                if (_onSelectPayMethodCommand == null)
                {
                    _onSelectPayMethodCommand = new DelegateCommand(new Action<object>(Operation));
                }

                return _onSelectPayMethodCommand;
            }
            set
            {
                _onSelectPayMethodCommand = value;
            }
        }

        /// <summary>
        /// 父VM
        /// </summary>
        public MemberSaleViewModel viewModel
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
        #endregion

        #region 构造
        /// <summary>
        /// Only the parent is stored. paymethodModel must be assigned before PayName, PayIcon or
        /// Operation are used.
        /// </summary>
        public PaymethodSaleViewModel(MemberSaleViewModel viewModel)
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
            DataService.getInstance().IsGetPayWayDto(() =>
            {
                Dispatcher.CurrentDispatcher.BeginInvoke((Action)delegate
                {
                    // d is the command parameter, compared by reference. Every item in a group
                    // other than d gets that group's default colour, so when the view passes this
                    // instance, only the other buttons are reset.
                    foreach (PaymethodSaleViewModel item in _viewModel.CashPaySource)
                    {
                        if (d != item)
                            item.BackColor = "#1DCCA4";
                    }

                    foreach (PaymethodSaleViewModel item in _viewModel.CardPaySource)
                    {
                        if (d != item)
                            item.BackColor = "#FF5A84";
                    }

                    foreach (PaymethodSaleViewModel item in _viewModel.UnionPaySource)
                    {
                        if (d != item)
                            item.BackColor = "#00CA58";
                    }

                    foreach (PaymethodSaleViewModel item in _viewModel.SpecialPaySource)
                    {
                        if (d != item)
                            item.BackColor = "#C76EE7";
                    }
                    // This instance takes the highlight colour and raises the change so that its
                    // button repaints.
                    BackColor = "#2BB6EB";
                    RaisePropertyChanged("BackColor");
                    // PayWay is set before the branches so that the parent methods called below
                    // see the chosen pay name.
                    _viewModel.PayWay = _paymethodModel.PayName;
                    Dictionary<string, string> item1 = new Dictionary<string, string>();


                    // CASH is checked first. Only names that are none of CASH, CASH_WX or CASH_ZFB
                    // reach payscan.
                    if (_paymethodModel.PayName == _viewModel.CASH)
                    {
                        _viewModel.SendPrintMes();
                        return;
                    }
                    else if (_paymethodModel.PayName == _viewModel.CASH_WX || _paymethodModel.PayName == _viewModel.CASH_ZFB)
                    {
                        _viewModel.oWindow.Close();
                        return;
                    }
                    else
                    {
                        _viewModel.payscan();
                        return;
                    }
                });
            }, () =>
            {
                // Shown when the pay-way check fails. No colour or PayWay is changed in that case,
                // because all of that happens in the success callback.
                MyMessageBox.ShowDialog("支付模块有误");
            });
        }
        #endregion
    }
}

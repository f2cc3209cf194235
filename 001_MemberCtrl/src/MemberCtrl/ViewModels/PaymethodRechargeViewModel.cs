/*
 * Represents one pay method button on the member recharge screen and, when that button is chosen,
 * drives the payment step of the parent MemberRechargeViewModel. Operation reads the parent's
 * paymentType entries and then asks DataService to check the pay-way data. On success it queues
 * work on the current dispatcher. That work highlights this button, stores the model as the
 * parent's PayMethod and branches to an encrypted-pay call, a cash print step, a direct order
 * print, a settlement check with a scan window, or an auth-code window with a completion callback.
 * On failure it shows an error naming the pay entry.
 */
using BN_Base.ViewModels;
using BN_Base.Tools;
using BN_Base.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Dynamic;
using BN_Utils.WpfTools;
using System.ServiceProcess;
using System.Management;
using MemberCtrl.Dto;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization.Json;
using MemberCtrl.Tools;
using MemberCtrl.Models;
using Utility.Tool.Controls.Controls;
using MemberCtrl.Views;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using MemberCtrl.Services;
using BN_Utils;
using BN_Utils.Extensions;

namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 储值付款方式ViewModel
    /// </summary>
    public class PaymethodRechargeViewModel : BaseViewModel
    {
        #region 变量
        /// <summary>
        /// Source of PayName and PayIcon. Both getters dereference it, so it must be assigned
        /// before the view reads them.
        /// </summary>
        private PayMethodModel _paymethodModel;

        private bool _isEnable;

        private DelegateCommand _onSelectPayMethodCommand;

        private MemberRechargeViewModel _viewModel;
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
        }

        /// <summary>
        /// 是否有效
        /// </summary>
        public bool IsEnable
        {
            get
            {
                   return true;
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
        public MemberRechargeViewModel viewModel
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
        /// Only the parent is set here; the pay method model has to be assigned afterwards through
        /// paymethodModel.
        /// </summary>
        public PaymethodRechargeViewModel(MemberRechargeViewModel viewModel)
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
            // The entries tagged paymentType, ordered by LieNum, are taken once before the check
            // and captured by both callbacks below. The later lookups by factCode use First, which
            // throws InvalidOperationException when no entry's factCode equals PayName.
            var paymentType = _viewModel.PayMethodInfo.Where(o => o.tag == "paymentType").OrderBy(o => o.LieNum).ToList();

            // The first delegate runs when the pay-way check succeeds; the second one shows the
            // error dialog instead.
            DataService.getInstance().IsGetPayWayDto(() =>
            {
                // The body is queued on Dispatcher.CurrentDispatcher, the dispatcher of whichever
                // thread invokes this callback, rather than running inline.
                Dispatcher.CurrentDispatcher.BeginInvoke((Action)delegate
                {
                    // Highlights this button. RaisePropertyChanged is needed here because
                    // BackColor is an auto-property.
                    BackColor = "#2BB6EB";
                    RaisePropertyChanged("BackColor");

                    // PayMethod is set before any branch, so every path below, including the
                    // parent methods it calls, sees the chosen method.
                    _viewModel.PayMethod = _paymethodModel;
                    Dictionary<string, string> item1 = new Dictionary<string, string>();


                    // This check comes first. An entry whose IsCrypt is "1" skips every pay-name
                    // branch below, CASH included, and sends OnPayRS a request holding only the
                    // authCode and authInit keys.
                    if (paymentType.Where(o => o.factCode == _paymethodModel.PayName).First().IsCrypt == "1")
                    {
                        item1.Add("authCode", "");
                        item1.Add("authInit", "");
                        _viewModel.OnPayRS(item1);
                        return;
                    }

                    // Cash path: it resets PrinterMoney, turns on printing, operation, the paid
                    // flag and the keyboard, switches the status to "1" and focuses the input
                    // control ic before any order update.
                    if (_paymethodModel.factCode == "CASH")
                    {
                        _viewModel.PrinterMoney = 0;
                        _viewModel.ShowPrint = true;
                        _viewModel.CanOperate = true;
                        _viewModel.PayIsOk = true;
                        _viewModel.ShowKeyBorad = true;
                        _viewModel.changeStutas("1");
                        _viewModel.OrderWindow.ic.Focus();


                        // This reads ShowPrint on the order window's own view model, not the
                        // parent flag set just above. The order fields are sent through
                        // UpdateOrderMsg only when it is true.
                        if (_viewModel.OrderWindow.viewModel.ShowPrint)
                        {
                            item1.Add("shopCode", _viewModel.ShopCode);
                            item1.Add("machNo", _viewModel.MachNO);
                            item1.Add("inOperCode", _viewModel.userInfo.OperCode);
                            item1.Add("payedSum", _viewModel.SellPrice.ToString());
                            item1.Add("payWay", _viewModel.oItem.PayWay);
                            // payCode is the Code of the PayWayDto whose Name equals the item's
                            // PayWay, and First throws if there is none. payTime is DateTime.Now
                            // formatted in the current culture.
                            item1.Add("payCode", _viewModel.PayWayDto.Where(o => o.Name == _viewModel.oItem.PayWay).First().Code);
                            item1.Add("payCount", _viewModel.oItem.PayCount.ToString());
                            item1.Add("payTime", DateTime.Now.ToString());

                            _viewModel.UpdateOrderMsg(item1);
                        }
                        return;
                    }

                    // For the CASH_WX pay name, a SellPrice of at most 6000 goes straight to
                    // PrinterOrder. For example, 5000 prints here, while 6000.01 falls to the else
                    // branch below.
                    if (_paymethodModel.PayName == _viewModel.CASH_WX && _viewModel.SellPrice <= 6000)
                    {
                        item1.Add("authCode", "");
                        item1.Add("authInit", "");
                        _viewModel.PrinterOrder(item1);
                        return;
                    }
                    else
                    {
                        if (_paymethodModel.PayName == _viewModel.CASH_WX)
                        {
                            _viewModel.BackBT.Tag = null;
                            // Asks whether bill BillNo at ShopCode can be settled. A null result
                            // skips both inner branches, and the method ends at the final return
                            // with nothing shown.
                            MethodReturnDto numValid = DataService.getInstance().HasSettledNum(_viewModel.ShopCode, _viewModel.BillNo);

                            if (numValid != null)
                            {
                                // When true, it marks the order window for printing, sets PayState
                                // to READY and opens the scan window. The amount is passed in
                                // hundredths, so a SellPrice of 12.5 becomes 1250.
                                if ((bool)numValid.ReturnBoolValue)
                                {
                                    _viewModel.OrderWindow.viewModel.ShowPrint = true;
                                    _viewModel.oItem.PayState = Convert.ToInt16(PayState.READY);
                                    VmSubWayPay vm = new VmSubWayPay(_viewModel.ShopCode, _viewModel.PayWayDto.Where(o => o.Name == _viewModel.oItem.PayWay).First().Code, _viewModel.BillNo, Convert.ToInt32(_viewModel.SellPrice * 100));
                                    Window w = null;
                                    bool? os = ViewFrameDto.Open("Views\\Sys_SubWayScode.xaml", vm, ref w, ViewFrameDto.OpenWinType.SUBWAYWINDOW, false);
                                }
                                else
                                {
                                    // When false, the returned MsgCode selects the pay way whose
                                    // name is shown with the bill number in a message. First
                                    // throws if no PayWayDto has that code.
                                    MyMessageBox.ShowDialog("超市" + _viewModel.PayWayDto.Where(o => o.Code == numValid.MsgCode).First().Name + "订单【" + _viewModel.BillNo + "】已成功！");
                                }
                                return;
                            }
                        }
                        else if (_paymethodModel.PayName == _viewModel.CASH_ZFB)
                        {

                            // CASH_ZFB path: it fills a new Resource dictionary for the auth
                            // window with the pay name, bill, amount, member and the two attch
                            // values from attchDto. It then sets the callback and only afterwards
                            // shows the window, so the callback is in place before the window can
                            // complete.
                            _viewModel.AuthInitWin.SourceWin = _viewModel.OrderWindow;
                            _viewModel.AuthInitWin.Resource = new Dictionary<string, dynamic>();
                            _viewModel.AuthInitWin.Resource.Add("Pay", _paymethodModel.PayName);
                            _viewModel.AuthInitWin.Resource.Add("OrderCode", _viewModel.BillNo);
                            _viewModel.AuthInitWin.Resource.Add("Money", _viewModel.SellPrice);
                            _viewModel.AuthInitWin.Resource.Add("MemberCode", _viewModel.MemberCode);
                            _viewModel.AuthInitWin.Resource.Add("IsFlag", "0");
                            _viewModel.AuthInitWin.Resource.Add("attch", _viewModel.attchDto["attch"]);
                            _viewModel.AuthInitWin.Resource.Add("Attchshiled", _viewModel.attchDto["attchshiled"]);

                            // Assigning After replaces any callback set earlier. The callback acts
                            // only when the step has completed with no RS and no Exception; any
                            // other outcome does nothing here.
                            _viewModel.OrderWindow.onCheckAuthCode.After = step =>
                            {
                                if (step.slot.IsCompleted && step.slot.RS == null && step.slot.Exception == null)
                                {
                                    // Status "2" releases PayOperId from CTRL_IDS, calls genPayid
                                    // and shows the resulting payId. It optionally sends the order
                                    // update, then queries the order with step.width.
                                    if (_viewModel.OrderWindow.viewModel.InspectSta == "2")
                                    {
                                        GlobalValue.CTRL_IDS.Remove(_viewModel.PayOperId);

                                        _viewModel.genPayid();
                                        _viewModel.OrderWindow.AuthInitWin.textBlock12.Text = _viewModel.payId;
                                        if (_viewModel.OrderWindow.viewModel.ShowPrint)
                                        {
                                            item1.Add("shopCode", _viewModel.ShopCode);
                                            item1.Add("machNo", _viewModel.MachNO);
                                            item1.Add("inOperCode", _viewModel.userInfo.OperCode);
                                            item1.Add("payedSum", _viewModel.SellPrice.ToString());
                                            item1.Add("payWay", _viewModel.oItem.PayWay);
                                            item1.Add("payCode", _viewModel.PayWayDto.Where(o => o.Name == _viewModel.oItem.PayWay).First().Code);
                                            item1.Add("payCount", _viewModel.oItem.PayCount.ToString());
                                            item1.Add("payTime", DateTime.Now.ToString());
                                            _viewModel.UpdateOrderMsg(item1);
                                        }

                                        _viewModel.OrderQuery(step.width);
                                    }
                                    else
                                    {
                                        // Any other status keeps the order window open on Enter,
                                        // shows an expired-transaction tip and turns the check
                                        // button into an exit button. The handler added here
                                        // re-enables that button with its confirm caption when the
                                        // window becomes visible again.
                                        _viewModel.OrderWindow.viewModel.IsEnterClose = false;
                                        _viewModel.OrderWindow.IsVisibleChanged += new DependencyPropertyChangedEventHandler((ei, eo) =>
                                        {
                                            if (_viewModel.OrderWindow.IsVisible)
                                            {
                                                _viewModel.OrderWindow.btnCheck.IsEnabled = true;
                                                _viewModel.OrderWindow.btnCheck.Content = "确认";
                                            }
                                        });

                                        _viewModel.OrderWindow.ic.Focus();
                                        _viewModel.OrderWindow.AuthInitWin.tipText.Text = "[服务端应答异常]交易已失效,请重新点击确认";

                                        _viewModel.OrderWindow.btnCheck.Content = "退出";
                                    }

                                }
                            };
                            _viewModel.OrderWindow.showAuthInit(_viewModel.OrderWindow.AuthInitWin);
                        }
                        // Ends every remaining path. A pay name that matches none of the branches
                        // gets only the highlight and the PayMethod assignment above.
                        return;
                    }
                });

            }, () =>
            {
                // Failure path: the message names the matching entry's liName and factCode, taken
                // from the paymentType list captured before the check.
                MyMessageBox.ShowDialog("支付模块[", paymentType.Where(o => o.factCode == _paymethodModel.PayName).First().liName, "(", paymentType.Where(o => o.factCode == _paymethodModel.PayName).First().factCode, ")]错误", "","提示");
            });
        }
        #endregion

       
    }
}

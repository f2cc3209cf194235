/*
 * Shows the details of one parking bill order in a window, and lets the operator step through a
 * list of related bills, reprint a receipt or void the order. GetOrderDetail posts the order
 * number to the order-detail endpoint inside a progress dialog. On the UI dispatcher it then fills
 * OrderInfo, sorts the detail rows into cost, coupon and online-payment collections, sets the
 * string visibility flags and a remark, and calls SetPrevNextBtnStatus. The four navigation
 * handlers share SelectIndex and BillList: each one disables every navigation button, moves the
 * index, reloads the details and asks the view to sync its own list. CancelOrder posts a void
 * request and, when the matching bill still has a valid settlement barcode, terminates that
 * barcode as well.
 */
using BEA01.Dto;
using BN_Base.Commands;
using MessageBoxDlg;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BN_Utils;
using System.Windows;
using BN_Base.ViewModels;
using BEA01.Iservices;
using BillModels = BEA01.Models.QueryBillOrder;
using BEA01.Views;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace BEA01.ViewModels.QueryBillOrder
{
    public partial class QueryBillDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// 费用明细
        /// </summary>
        private ObservableCollection<ItemViewModel> _orderItem;

        /// <summary>
        /// 优惠券列表
        /// </summary>
        private ObservableCollection<BillModels.CouponModel> _coupon;

        /// <summary>
        /// 在线支付
        /// </summary>
        private ObservableCollection<OnLinePayViewModel> _onlinepay;

        private bool _isEnableRefund;
        /// <summary>
        /// These visibility flags are strings, and inside this class they are only ever set to ""
        /// or "1" (in GetOrderDetail).
        /// </summary>
        private string _isShowCancelOrder;
        private string _isShowOnlinePay;
        private string _isShowReprintParkingOrder;
        private BillModels.OrderInfoDetail _orderInfo;
        private bool _isShowProgressDlg;
        private object _progressDlg;
        /// <summary>
        /// Default foreground colour as an ARGB hex string; nothing in this class changes it.
        /// </summary>
        private string _foreColor = "#FF109BFF";
        /// <summary>
        /// Position in _billList of the bill being shown. Both the remark logic in GetOrderDetail
        /// and SetPrevNextBtnStatus read it, so it must be set before a detail load.
        /// </summary>
        private int _curIndex;

        private DelegateCommand _onClickReprintCommand;
        private DelegateCommand _onClickCancelBillCommand;
        private DelegateCommand _onClickReprintParkingCommand;
        private DelegateCommand _onClickFirstCommand;
        private DelegateCommand _onClickPrevCommand;
        private DelegateCommand _onClickNextCommand;
        private DelegateCommand _onClickEndCommand;
        private IBEA01Service _bea01Service;
        private QueryBillItemView _view;
        /// <summary>
        /// Bills the navigation commands step through: index 0 is the target of First and Count - 1
        /// the target of End.
        /// </summary>
        private List<BillItemViewMode> _billList;
        public ObservableCollection<ItemViewModel> SourceOrderItem
        {
            get { return _orderItem; }
            set { SetProperty(ref _orderItem, value); }
        }

        public ObservableCollection<BillModels.CouponModel> SourceCoupon
        {
            get { return _coupon; }
            set { SetProperty(ref _coupon, value); }
        }

        public ObservableCollection<OnLinePayViewModel> SourceOnlinePay
        {
            get { return _onlinepay; }
            set { SetProperty(ref _onlinepay, value); }
        }

        public bool IsEnableRefund
        {
            get { return _isEnableRefund; }
            set { SetProperty(ref _isEnableRefund, value); }
        }

        public String IsShowCancelOrder
        {
            get { return _isShowCancelOrder; }
            set { SetProperty(ref _isShowCancelOrder, value); }
        }

        public String IsShowReprintParkingOrder
        {
            get { return _isShowReprintParkingOrder; }
            set { SetProperty(ref _isShowReprintParkingOrder, value); }
        }

        public String IsShowOnlinePay
        {
            get { return _isShowOnlinePay; }
            set { SetProperty(ref _isShowOnlinePay, value); }
        }

        public BillModels.OrderInfoDetail OrderInfo
        {
            get { return _orderInfo; }
            set { SetProperty(ref _orderInfo, value); }
        }

        public bool IsShowProgressDlg
        {
            get { return _isShowProgressDlg; }
            set { SetProperty(ref _isShowProgressDlg, value); }
        }

        public object ProgressDialog
        {
            get { return _progressDlg; }
            set { SetProperty(ref _progressDlg, value); }
        }

        public String ForeColor
        {
            get { return _foreColor; }
            set { SetProperty(ref _foreColor, value); }
        }

        public int SelectIndex
        {
            get { return _curIndex;}
            set { SetProperty(ref _curIndex, value); }
        }

        public DelegateCommand OnClickReprintCommand
        {
            get { return _onClickReprintCommand; }
            set { SetProperty(ref _onClickReprintCommand, value); }
        }

        public DelegateCommand OnClickCancelBillCommand
        {
            get { return _onClickCancelBillCommand; }
            set { SetProperty(ref _onClickCancelBillCommand, value); }
        }

        public DelegateCommand OnClickReprintParkingCommand
        {
            get { return _onClickReprintParkingCommand; }
            set { SetProperty(ref _onClickReprintParkingCommand, value); }
        }

        public DelegateCommand OnClickFirstCommand
        {
            get { return _onClickFirstCommand; }
            set { SetProperty(ref _onClickFirstCommand, value); }
        }

        public DelegateCommand OnClickPrevCommand
        {
            get { return _onClickPrevCommand; }
            set { SetProperty(ref _onClickPrevCommand, value); }
        }

        public DelegateCommand OnClickNextCommand
        {
            get { return _onClickNextCommand; }
            set { SetProperty(ref _onClickNextCommand, value); }
        }

        public DelegateCommand OnClickEndCommand
        {
            get { return _onClickEndCommand; }
            set { SetProperty(ref _onClickEndCommand, value); }
        }

        /// <summary>
        /// Service used for every post to the back end; the constructor assigns a new BEA01Service
        /// here.
        /// </summary>
        public IBEA01Service bea01Service
        {
            get{ return _bea01Service; }
            set{ SetProperty(ref _bea01Service, value); }
        }
        /// <summary>
        /// Unlike the bound properties above, BillList and View raise no change notification.
        /// </summary>
        public List<BillItemViewMode> BillList
        {
            get
            {
                return _billList;
            }
            set
            {
                _billList = value;
            }
        }

        /// <summary>
        /// Used to refresh parking info, sync the view's bill list after navigation, and close
        /// QueryBillOrderDetailWin after a reprint.
        /// </summary>
        private QueryBillItemView View
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
            }
        }
        /// <summary>
        /// Builds commands, collections and styles only; it loads no order detail, which happens
        /// only through GetOrderDetail. index must be a valid position in billList, because later
        /// code indexes BillList with SelectIndex and SelectIndex + 1.
        /// </summary>
        public QueryBillDetailViewModel(QueryBillItemView view, List<BillItemViewMode> billList, int index)
        {
            // The collections are created up front so bindings have a non-null target and the
            // SourceCoupon.Clear() in GetOrderDetail works on the first load.
            SourceOrderItem = new ObservableCollection<ItemViewModel>();
            SourceCoupon = new ObservableCollection<BillModels.CouponModel>();
            SourceOnlinePay = new ObservableCollection<OnLinePayViewModel>();
            OrderInfo = new BillModels.OrderInfoDetail();

            View = view;

            this._mainViewModel = ApplicationInfoHelper.mainViewModel;
            BillList = billList;

            UpdateParkingInfoCommand = new DelegateCommand(UpdateParkingInfo);

            CloseWindowCommand = new DelegateCommand(CloseWindow);

            // Both reprint commands run the same handler, ReprintParkingReceipt.
            OnClickReprintCommand = new DelegateCommand(ReprintParkingReceipt);

            OnClickCancelBillCommand = new DelegateCommand(CancelOrder);

            OnClickReprintParkingCommand = new DelegateCommand(ReprintParkingReceipt);

            OnClickFirstCommand = new DelegateCommand(OnClickFirst);

            OnClickPrevCommand = new DelegateCommand(OnClickPrev);

            OnClickNextCommand = new DelegateCommand(OnClickNext);

            OnClickEndCommand = new DelegateCommand(OnClickEnd);

            this.bea01Service = new BEA01.Iservices.BEA01Service.BEA01Service();
            this.SelectIndex = index;

            // 样式
            this.BorderBrush = SettingsHelper.Get<string>(CommonConstants.BorderBrush);
            // Style values are read from settings as strings and passed to the base view model's
            // style properties.
            this.BorderThickness = SettingsHelper.Get<string>(CommonConstants.BorderThickness);
            this.SmallFontSize = SettingsHelper.Get<string>(CommonConstants.SmallFontSize);
            this.MediumFontSize = SettingsHelper.Get<string>(CommonConstants.MediumFontSize);
            this.TitleFontSize = SettingsHelper.Get<string>(CommonConstants.TitleFontSize);
            this.LargeFontSizeForPostiveNumber = SettingsHelper.Get<string>(CommonConstants.LargeFontSizeForPostiveNumber);
            this.LargeFontSizeForNegativeNumber = SettingsHelper.Get<string>(CommonConstants.LargeFontSizeForNegativeNumber);
        }

        private async void UpdateParkingInfo(object obj)
        {
            // Reloads the details only when the view reports a successful update. ShowErrMsg is
            // modal, so the reload starts after the success message is dismissed.
            if(await View.UpdateParkingInfo())
            {
                ShowErrMsg("更新成功");
                GetOrderDetail(View.currentParkingId);
            }
        }
        /// <summary>
        /// 获取账单明细
        /// </summary>
        /// <returns></returns>
        public bool GetOrderDetail(string orderId)
        {
            // This is the only path that returns false; every other call returns true.
            if (string.IsNullOrEmpty(orderId))
            {
                ShowErrMsg("传入的订单编号有误！");
                return false;
            }
            // The task is discarded, so the method returns true as soon as the request is started,
            // before any detail has arrived; true does not mean the load succeeded.
            _ = ShowProcessDlg("查询账单明细中...", async (dlg) =>
            {
                var request = new
                {
                    orderSn = orderId,
                };
                // Only the order number is sent; the response model is cast to OrderDetailListRes
                // below.
                var result = await bea01Service.PostWithResult(BEA01.Iservices.UrlHelper.BEA01UrlProvider.ORDERDETAIL, request);

                if (result.IsSuccess)
                {
                    var model = (OrderDetailListRes)result.Model;
                    // All bound properties are updated on the UI thread; this InvokeAsync is not
                    // awaited.
                    this.Dispatcher.InvokeAsync(delegate
                    {
                        // When OrderInfoData is null nothing is updated, and navigation buttons
                        // disabled by a handler stay disabled, because SetPrevNextBtnStatus is not
                        // reached.
                        if (model.OrderInfoData != null)
                        {
                            OrderInfo = ConvertHelper.Orderres2OrderInfoDetail(model.OrderInfoData);
                            // Cancel is shown ("") for an order waiting for payment, or for a
                            // paid, not refunded order with ParkinglotType below 40 when the
                            // MICHARGING_TYPE setting is 1. Example: paid, type 35, setting 1
                            // gives ""; the same order with type 40 gives "1".
                            if (OrderInfo.OrderStatus == (int)Enums.OrderStatus_MEMU_SERVICE_TRADE_PARKING_ORDER.WaitPaying ||
                                (OrderInfo.OrderStatus == (int)Enums.OrderStatus_MEMU_SERVICE_TRADE_PARKING_ORDER.Paid &&
                                OrderInfo.RefundStatus != (int)Enums.RefundStatus_MEMU_SERVICE_TRADE_PARKING_ORDER.Refunded &&
                                OrderInfo.ParkinglotType < 40 &&
                                SettingsHelper.Get<int>(SettingConstants.MICHARGING_TYPE) == 1)
                                )
                            {
                                IsShowCancelOrder = "";
                            }
                            else
                            {
                                IsShowCancelOrder = "1";
                            }
                            // Reprint parking shows "1" when ParkinglotType is 40 or more, when
                            // the order is a StopBill, or when the setting equals the BN pay type
                            // and ParkinglotType is above 30. Example: type 35 with the BN setting
                            // gives "1"; type 35 with any other setting and no StopBill gives "".
                            if (OrderInfo.ParkinglotType >= 40 || OrderInfo.OrderType == (int)Enums.OrderType_MEMU_SERVICE_TRADE_PARKING_ORDER.StopBill ||
                                (SettingsHelper.Get<int>(SettingConstants.MICHARGING_TYPE) == (int)Enums.MenuServiceTradeParkingPayType.BN && OrderInfo.ParkinglotType > 30))
                            {
                                IsShowReprintParkingOrder = "1";
                            }
                            else
                            {
                                IsShowReprintParkingOrder = "";
                            }
                            // Reset here and set again from the online-payment count at the end.
                            IsShowOnlinePay = "";

                            List<ItemViewModel> itemResult = new List<ItemViewModel>();
                            List<OnLinePayViewModel> onlineResult = new List<OnLinePayViewModel>();
                            // Coupons are cleared and refilled in place, while the cost and online
                            // lists are built separately and replace their collections afterwards.
                            SourceCoupon.Clear();
                            if (model.OrderDetailData != null && model.OrderDetailData.Count > 0)
                            {
                                // Total counts every detail row, whatever its service type,
                                // including coupons and online payments.
                                OrderInfo.Total = model.OrderDetailData.Count;

                                // Rows whose ServiceType is none of the three handled values are
                                // skipped.
                                foreach (var orderDtl in model.OrderDetailData)
                                {
                                    if (orderDtl.ServiceType == (int)Enums.ServiceType_MEMU_SERVICE_TRADE_PARKING_ORDER.CostDetail)
                                    {
                                        itemResult.Add(ConvertHelper.OrderDtlRes2ItemView(orderDtl));
                                    }
                                    else if (orderDtl.ServiceType == (int)Enums.ServiceType_MEMU_SERVICE_TRADE_PARKING_ORDER.Coupon)
                                    {
                                        SourceCoupon.Add(ConvertHelper.OrderDtlRes2CouponModel(orderDtl));
                                    }
                                    else if (orderDtl.ServiceType == (int)Enums.ServiceType_MEMU_SERVICE_TRADE_PARKING_ORDER.OnlinePay)
                                    {
                                        onlineResult.Add(ConvertHelper.OrderDtlRes2OnLinePayModel(orderDtl));
                                    }
                                }
                            }
                            string strCurNextTag = "";
                            // CreatedAt is treated as the entry time for the remark checks below.
                            var enterTime = Convert.ToDateTime(OrderInfo.CreatedAt);
                            var now = DateTime.Now;

                            // 当前时间不在入场时间范围内
                            if (now < enterTime)
                            {
                                // Entry time still in the future: the remark asks the operator to
                                // buy the next parking-period bill first.
                                strCurNextTag = "input forenotice";
                                OrderInfo.Remark = "未包含部分,请先购买下一段停车时段账单";
                            }
                            else
                            {
                                // 当前时间已超出最大入场时间（订单中的出场时间）
                                if (enterTime.AddMilliseconds(OrderInfo.ParkDuration) < now)
                                {
                                    // Reached when entry time plus ParkDuration, read here as
                                    // milliseconds, is already past. Example: created 10:00 with
                                    // ParkDuration 3,600,000 ends at 11:00, so at 11:30 this
                                    // branch applies.
                                    OrderInfo.Remark = "未包含部分,收费仅供参考，请至人工岗了解详细收费情况";
                                    strCurNextTag = "output forenotice";
                                }
                                else
                                {
                                    // 最后一条账单
                                    if (SelectIndex == BillList.Count - 1)
                                    {
                                        // The last bill in the list gets no remark.
                                        OrderInfo.Remark = "";
                                        strCurNextTag = "input forenotice";
                                    }
                                    else
                                    {
                                        // SelectIndex + 1 exists here because the last-bill case
                                        // was handled above. A following bill that is Empty and
                                        // not a CheckBill means the current bill does not cover
                                        // the next segment.
                                        if (BillList.Count > 0 && BillList[SelectIndex + 1].Status == Iservices.Enums.OrderStatus.Empty
                                            && BillList[SelectIndex + 1].OrderType != Enums.OrderType_BN_PAAS.CheckBill)
                                        {
                                            OrderInfo.Remark = "未包含以下部分,请购买下一段停车时段账单";
                                            strCurNextTag = "output forenotice";
                                        }
                                        else
                                        {
                                            OrderInfo.Remark = "";
                                            strCurNextTag = "input forenotice";
                                        }
                                    }
                                }
                            }

                            // Must run after Remark is set, because SetPrevNextBtnStatus compares
                            // the remark text.
                            SetPrevNextBtnStatus(strCurNextTag);
                            // ParkDuration is replaced only after the millisecond comparison
                            // above. It is reparsed from TotalDuration with the "M" format for
                            // display, so moving this line earlier would change the remark logic.
                            this.OrderInfo.ParkDuration = TimeSpanConvert.Parse(model.OrderInfoData.TotalDuration, "M");
                            this.SourceOrderItem = new ObservableCollection<ItemViewModel>(itemResult);
                            this.SourceOnlinePay = new ObservableCollection<OnLinePayViewModel>(onlineResult);
                            if (this.SourceOnlinePay.Count == 0)
                            {
                                // "1" is set when there are no online-payment rows, "" when there
                                // is at least one.
                                this.IsShowOnlinePay = "1";
                            }
                            else
                            {
                                this.IsShowOnlinePay = "";
                            }
                        }
                    });
                }
                else
                {
                    // Shown when the detail request fails; OrderInfo and the lists keep their
                    // previous values.
                    ShowMessageBox("获取订单详情失败");
                }
            });

            return true;
        }

        /// <summary>
        /// 特殊处理
        /// 下一账单、上一账单时设置
        /// </summary>
        /// <param name="strCurNextTag">input forenotice、output forenotice 警告时联动</param>
        private void SetPrevNextBtnStatus(string strCurNextTag)
        {
            // 第一个账单
            if (SelectIndex == 0)
            {
                // The first bill cannot go to First or Prev.
                OnClickFirstCommand.IsEnabled = false;
                OnClickPrevCommand.IsEnabled = false;
            }
            else
            {
                OnClickFirstCommand.IsEnabled = true;
                OnClickPrevCommand.IsEnabled = true;
            }

            // 设置后一账单按钮是否可用
            var nextCanUse = true;
            // Next and End start disabled on the last bill.
            if (SelectIndex == BillList.Count - 1)
            {
                nextCanUse = false;
            }

            // 如果警告了请购买下一账单，但看到出现了账单，是未支付的账单，即使存在还是要置为不可用
            if (SelectIndex < BillList.Count - 1 && BillList[SelectIndex + 1].Paid == false &&
                BillList[SelectIndex + 1].Status == Iservices.Enums.OrderStatus.Normal && !OrderInfo.Remark.Equals("未包含以下部分,请购买下一段停车时段账单",StringComparison.OrdinalIgnoreCase))
                nextCanUse = false;

            // Next and End are also disabled when the following bill is unpaid with Normal status
            // and the remark is not the buy-next-segment text. Example: index 2 of 5, bill 3
            // unpaid and Normal, remark "" leads to both disabled. Any "input" tag then disables
            // Next alone, and End keeps the value set here.
            OnClickNextCommand.IsEnabled = nextCanUse;
            OnClickEndCommand.IsEnabled = nextCanUse;

            // 入场时间为时间范围 预告
            if (strCurNextTag.Contains("input"))
            {
                // 禁用跳下一级
                OnClickNextCommand.IsEnabled = false;
            }
        }

        private async void ReprintParkingReceipt(object obj)
        {
            // Returns without doing anything when the configured printer fails its status check.
            if (!CheckPrintStatus(SettingConstants.MI_MPA_PRINTER))
            {
                return;
            }
           
            // The lambda only queues PostPrintRequest on the dispatcher, so the following message
            // means the job was handed off, not that it printed.
            await ShowProcessDlg("重打小票",  (dlg) =>
            {
                this.Dispatcher.InvokeAsync(delegate
                {
                    PostPrintRequest(OrderInfo, "parkingVoucher", ReceiptType.ParkingSlip,true);
                });
            });
            ShowErrMsg("打印任务已下发，请等待出票");
            // Closes the detail window through the view once the print has been queued.
            this.View.QueryBillOrderDetailWin.Close();
            
        }
        /// <summary>
        /// Returns the bills whose grouped data contains an entry with the given outParkingId;
        /// CancelOrder uses only the first match.
        /// </summary>
        private List<BillItemViewMode> Get(int orderType, string plateNo, string outParkingId,bool isPaied)
        {
            var billList = this.BillList.FindAll((BillItemViewMode obj) =>
            {
                var ret = false;
                // GetGroupedData is called once for every bill in BillList, keyed by that bill's
                // plate and OutParkingId.
                var innerlist = QueryDataHelper.GetGroupedData(obj.PlateNo, obj.OutParkingId,1);
                foreach (var m in innerlist)
                {
                    // Both ids are trimmed, so surrounding whitespace does not affect the match.
                    if (m.OutParkingId.Trim() == outParkingId.Trim())
                    {
                        ret = true;
                        break;
                    }
                }
                return ret;
            });
            return billList;
        }
        private async void CancelOrder(object obj)
        {
            try
            {
                // The numeric OrderId is sent as outParkingId, together with noFaPiao = 1.
                var strOrderId = OrderInfo.OrderId.ToString();
                // Loading dialog with its cancel button hidden and owned by CurrentFrame; the
                // success and barcode-failure paths close it.
                UiLoading cancelOrderDg = new UiLoading("loading");
                cancelOrderDg.ButtonCancel.Visibility = Visibility.Hidden;
                cancelOrderDg.Description.Text = "请稍等,正在作废订单中...";
                cancelOrderDg.IsPassive = true;  
                cancelOrderDg.Owner = CurrentFrame;

                var request = new
                {
                    outParkingId = strOrderId,
                    noFaPiao = 1
                };
                var result = await IsInvoiced(strOrderId);


                // The void request runs on a thread-pool thread; its result is then handled on the
                // UI thread.
                var result1 = await Task.Run(async () =>
                {
                    return await bea01Service.PostWithResult(BEA01.Iservices.UrlHelper.BEA01UrlProvider.CANCELORDER, request);
                });
                await this.Dispatcher.InvokeAsync(delegate
                {
                    if (result1.IsSuccess)
                    {
                        // A success message that contains "040007" skips the barcode step and goes
                        // to the message display below, with that code removed.
                        if (!result1.Message.Contains("040007"))
                        {
                            // At least one bill in BillList must match the current OutParkingId;
                            // otherwise an error is shown and nothing else happens.
                            var innerlist = Get((int)OrderInfo.OrderType, OrderInfo.PlateNo, OrderInfo.OutParkingId, true);
                            if (innerlist.Count == 0)
                            {
                                ShowErrMsg("查询明细错误");
                                return;
                            }
                            BillItemViewMode item = innerlist[0];

                            // 如果结算二维码尚未失效，停车费账单作废的同时要求作废结算二维码
                            if (item.IsValidBarCode())
                            {
                                // Terminates the barcode pay mode for the trimmed OutParkingId.
                                // The call is synchronous and runs on the UI thread.
                                var ret = bea01Service.TerminateBillOrderWithBarCodePayMode(OrderInfo.OutParkingId.Trim());
                                if (!ret)
                                {
                                    cancelOrderDg.Close();
                                    ShowErrMsg("订单已作废，但订单绑定的结算二维码作废失败");
                                    // The window is closed even when barcode termination fails,
                                    // after telling the operator that the order was voided but the
                                    // barcode was not.
                                    this.Win.Close();
                                    return;
                                }
                            }

                            if (result1.IsSuccess)
                            {
                                // Normal success path: close the loading dialog, report success
                                // and close the window.
                                cancelOrderDg.Close();
                                ShowErrMsg("订单作废成功！");
                            this.Win.Close();
                                return ;
                            }
                        }

                        // Reached only for a successful result whose message contains "040007";
                        // the code is stripped before display.
                        ShowErrMsg(result1.Message.Replace("040007", ""));
                    }
                    else if (!result1.IsSuccess)
                    {
                        // On failure the message is shown, with "040007" removed if present.
                        if (result1.Message.Contains("040007"))
                        {
                            ShowErrMsg(result1.Message.Replace("040007", ""));
                        }
                        else
                        ShowErrMsg(result1.Message);
                    }
                });
            }
            catch (Exception ex)
            {
                // Exceptions raised before or while awaiting the dispatcher block are logged and
                // their message is shown.
                LogHelper.Error($"作废神秘!", ex);
                ShowErrMsg(ex.Message);
            }
        }

        private async void OnClickFirst(object obj)
        {
            // All four buttons are disabled until SetPrevNextBtnStatus re-enables them after the
            // new details arrive.
            OnClickFirstCommand.IsEnabled = false;
            OnClickPrevCommand.IsEnabled = false;
            OnClickNextCommand.IsEnabled = false;
            OnClickEndCommand.IsEnabled = false;
            // First always moves to index 0; BillList must not be empty.
            SelectIndex = 0;
            var outParkingId = BillList[0].OutParkingId;
            // GetOrderDetail returns true immediately, so the view sync below runs while the
            // details are still loading.
            if (GetOrderDetail(outParkingId))
            {
                await Task.Run(() =>
                {
                    this.View.PrevNextBillOrderList(outParkingId);
                });
            }
        }

        private async void OnClickPrev(object obj)
        {
            OnClickFirstCommand.IsEnabled = false;
            OnClickPrevCommand.IsEnabled = false;
            OnClickNextCommand.IsEnabled = false;
            OnClickEndCommand.IsEnabled = false;
            // Moves back one position, staying at 0. Example: index 3 becomes 2, and index 0 stays
            // 0.
            SelectIndex = SelectIndex - 1 < 0 ? 0 : --SelectIndex;
            var outParkingId = BillList[SelectIndex].OutParkingId;
            if (GetOrderDetail(outParkingId))
            {
                await Task.Run(() =>
                {
                    this.View.PrevNextBillOrderList(outParkingId);
                });
            }
        }

        private async void OnClickNext(object obj)
        {
            OnClickFirstCommand.IsEnabled = false;
            OnClickPrevCommand.IsEnabled = false;
            OnClickNextCommand.IsEnabled = false;
            OnClickEndCommand.IsEnabled = false;
            var size = BillList.Count - 1;
            // Moves forward one position, capped at Count - 1. Example: with 5 bills, index 4
            // stays 4 and index 2 becomes 3.
            SelectIndex = SelectIndex + 1 > size ? size : ++SelectIndex;
            var outParkingId = BillList[SelectIndex].OutParkingId;
            if (GetOrderDetail(outParkingId))
            {
                await Task.Run(() =>
                {
                    this.View.PrevNextBillOrderList(outParkingId);
                });
            }
        }

        private async void OnClickEnd(object obj)
        {
            OnClickFirstCommand.IsEnabled = false;
            OnClickPrevCommand.IsEnabled = false;
            OnClickNextCommand.IsEnabled = false;
            OnClickEndCommand.IsEnabled = false;
            // End moves to the last index; with an empty BillList this gives -1, and the indexing
            // below would throw.
            SelectIndex = BillList.Count - 1;
            var outParkingId = BillList[SelectIndex].OutParkingId;
            if (GetOrderDetail(outParkingId))
            {
                await Task.Run(() =>
                {
                    this.View.PrevNextBillOrderList(outParkingId);
                });
            }
        }

        /// <summary>
        /// error dialog,暂时放到message box里面
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg)
        {
            // Used for success notices as well as errors, with a fixed title and help tip.
            var dlg = MessageBoxDlg.MessageBox.Show("收费P+", msg, true, Constants.HelpTips.QUERY);
            // The OK button is hidden through the dispatcher before the dialog is shown.
            Dispatcher.Invoke(() =>
            {
                dlg.ButtonOk.Visibility = Visibility.Hidden;
            });
            dlg.Owner = Application.Current.MainWindow;
            // ShowDialog is modal, so callers continue only after the operator closes the message.
            dlg.ShowDialog();
        }
    }
}

/*
 * Drives a bill-settlement screen. It loads a room's or hand card's bill through the service in
 * bea01Service, turns the result into the bound collections and totals, and handles payment,
 * discounts, pre-printing, room transfers and merging two bills. A lookup, whether typed or
 * arriving from a card reader through Execute, first passes CheckStaffAccess, then GetGroupCards,
 * then UpdateBillItemDetail, which reloads through GetBillOrderByRoomUid and UpdateUIData. Payment
 * builds a request dictionary from SourceHandBill, SourceDisc and SourcePay with FormatReqData,
 * sends it with DealPayInfo and, on success, resets the screen with CleanUIData. Most actions read
 * SourceHandBill[0] as the current bill, so a bill must be loaded first. Service calls run on
 * worker tasks, and view controls are reached through the dispatcher or through continuations on
 * the captured synchronization context.
 */
using BCA01.Views;
using BEA01.Dto;
using BEA01.Iservices;
using BEA01.Common;
using BEA01.Models.DepositPay;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;
using BEA01.Models;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.GroupCards;
using BEA01.Views;
using BEA01.Views.CreditReturn;
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Base.ViewModels;
using BN_Utils.Utils.HandCard;
using MemberCtrl.Views;
using MessageBoxDlg.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Drawing.Color;
using Enumerable = System.Linq.Enumerable;

namespace BEA01.ViewModels.BillOperator
{
    public partial class BillOperatorViewModel : BaseViewModel, IHandCardExecute
    {
        #region Fileds

        /// <summary>
        /// Bills on screen. Payment, printing, transfer and discount code all treat index 0 as the
        /// current bill. UpdateUIData replaces the whole collection instead of refilling it, and
        /// CleanUIData empties it.
        /// </summary>
        public ObservableCollection<HandCardBillDetaiViewModel> SourceHandBill { get; set; }
        /// <summary>
        /// Discounts on screen. FormatRequestData sends each one's ReqData under "discData".
        /// OnMegerOrderList refuses to merge while one of them belongs to the first bill's card.
        /// </summary>
        public ObservableCollection<DiscViewModel> SourceDisc { get; set; }
        /// <summary>
        /// Payment rows. FormatRequestData splits them into "incomeData" and "membercard" by
        /// whether CardId is set. OnClickPayFunc refuses to settle while the collection is empty.
        /// </summary>
        public ObservableCollection<PayViewModel> SourcePay { get; set; }
        /// <summary>
        /// Payment methods. CleanUIData empties the collection, and UpdateUIData then reloads it
        /// through LoadPayMethods.
        /// </summary>
        public ObservableCollection<PaymethodViewModel> SourcePayMethod { get; set; }
        public ObservableCollection<MoreFuncViewModel> SourceMoreFuncs { get; set; }
        /// <summary>
        /// Bill totals set by UpdateUIData and set to null by CleanUIData. OnClickPrePrint reads a
        /// null value as zero discount and zero cash.
        /// </summary>
        public TotalInfoModel TotalInfo { get; set; }
        /// <summary>
        /// Number being looked up. It is either typed in or copied from the reader's rfid in
        /// Execute. It is also sent as "cardNo" in the settlement request and as the card number
        /// when discounts are removed.
        /// </summary>
        public string NewHandCard { get; set; }
        /// <summary>
        /// Execute ignores reader input while this is false. Transfers and merges set it, and
        /// SetReadingMode turns it back on.
        /// </summary>
        public bool IsEnableReadCard { get; set; } = true;
        /// <summary>
        /// True when NewHandCard holds a hand card number and false when it holds a room number. It
        /// chooses the lookup branch in OnListenEnterFunc and blocks Execute when false.
        /// </summary>
        public bool IsCardOrRoom { get; set; } = true;
        public string SnackBarColor { get; set; }
        public int LeaveCount { get; set; }
        public int StayCount { get; set; }
        public int TotalPerson { get; set; }
        public int ManPerson { get; set; }
        public int WomanPerson { get; set; }
        public int ChildPerson { get; set; }
        public double TotalMoney { get; set; }
        public double TotalDiscount { get; set; }
        public double TotalBalance { get; set; }
        public double PaidMoney { get; set; }
        public double UnpaidMoney { get; set; }
        public double TotalDeposit { get; set; }
        /// <summary>
        /// Holds a visibility name as text ("Visible" or "Hidden"), not a bool. CleanUIData and
        /// GetDepositList show the deposit area and OnClickPrePrint hides it.
        /// </summary>
        public string IsShowDeposit { get; set; }
        public bool IsShowProgress { get; set; } = true;
        public bool IsShowPayInfo { get; set; } = true;
        public object ProgressDialog { get; set; }
        public bool IsShowDiscProgress { get; set; } = true;
        public bool IsRoomFliped { get; set; } = true;
        public string TextInfo { get; set; }
        public bool IsEnableDisc { get; set; } = true;
        public VIPCardPayView VipPayDlg { get; set; }
        public DelegateCommand OnClickPayCommand { get; set; }
        public DelegateCommand OnCleanUICommand { get; set; }
        public DelegateCommand OnShowPayCommand { get; set; }
        public DelegateCommand OnClickTransferCommand { get; set; }
        public DelegateCommand OnClickPrePrintCommand { get; set; }
        public DelegateCommand OnClickAllDiscCommand { get; set; }
        /// <summary>
        /// Created in the full constructor. Every data call in this class goes through it.
        /// </summary>
        public IBEA01Service bea01Service { get; set; }
        public BillOperatorView operatorView { get; set; }
        public DelegateCommand OnListenEnterCommand { get; set; }
        public DelegateCommand OnChangeCardAndRoomCommand { get; set; }
        /// <summary>
        /// Given only when the view runs in its own window. When set, the constructor loads the
        /// bill at once, and the window closes after a successful payment or when a load returns no
        /// bill.
        /// </summary>
        public System.Action CloseWindow { get; set; }
        public Dictionary<string, object> orderPkgInfos { get; set; }
        #endregion

        /// <summary>
        /// roomNo only decides whether card reading starts enabled. roomUid and mode are used only
        /// when closeWindow is given, to load that room's bill straight away.
        /// </summary>
        public BillOperatorViewModel(BillOperatorView operatorView, string roomNo = null, System.Action closeWindow = null, string roomUid = null, int mode = 0)
        {
            this.IsEnableReadCard = !string.IsNullOrEmpty(roomNo);
            this.operatorView = operatorView;
            this.OnListenEnterCommand = new DelegateCommand(OnListenEnterFunc);
            this.CloseWindow = closeWindow;
            // Must be created before the load below, which calls the service through
            // GetBillOrderByRoomUid.
            this.bea01Service = new BEA01Service();
            if (CloseWindow != null)
            {
                GetBillOrderByRoomUid(roomUid, mode);
            }

            this.OnClickPayCommand = new DelegateCommand(OnClickPayFunc);
            this.OnCleanUICommand = new DelegateCommand(OnCleanUIFunc);
            // Shows the payment control in the view's panel. The null check allows a missing view.
            this.OnShowPayCommand = new DelegateCommand((d) => { operatorView?.AddCtrlToPanel(operatorView.DealPayCtrl); });
            this.OnClickTransferCommand = new DelegateCommand(OnClickTransfer);
            this.OnClickPrePrintCommand = new DelegateCommand(OnClickPrePrint);
            this.OnClickAllDiscCommand = new DelegateCommand(OnClickAllDisc);
            //初始化，点击更换手牌按钮或者关闭组牌房号选择旁边时使用
            //手牌/房号按钮以参数 True/False 选定各自的方式
            this.OnChangeCardAndRoomCommand = new DelegateCommand(p => { this.IsCardOrRoom = p == null ? !this.IsCardOrRoom : bool.Parse(p.ToString()); });
        }

        /// <summary>
        /// Builds no service and no commands, so every member keeps its default value.
        /// </summary>
        public BillOperatorViewModel()
        { }

        /// <summary>
        /// Returns to hand-card lookup. It keeps both toggle buttons in step with IsCardOrRoom and
        /// lets the reader deliver cards again.
        /// </summary>
        public void SetReadingMode()
        {
            IsCardOrRoom = true;
            operatorView.btnClickForCard.IsChecked = true;
            operatorView.btnSetGroupRoom.IsChecked = false;
            this.IsEnableReadCard = true;
        }

        #region 查询手牌并监听回车

        /// <summary>
        /// 查询手牌并监听回车
        /// </summary>
        /// <param name="obj"></param>
        public async void OnListenEnterFunc(object obj)
        {
            // Runs on the UI thread when Enter is pressed and when Execute delivers a reader
            // value.
            operatorView.btnClickForCard.IsChecked = true;
            #region validate and get group
            // The lookups below use this captured value. The staff check reads NewHandCard again
            // when its task starts.
            string cardNo = NewHandCard;
            //输入检查
            if (string.IsNullOrEmpty(cardNo))
            {
                // 输入提示
                SnackMessageSetting.MessageSetting("请选择手牌号或房号", Color.Red);
                return;
            }

            #region 手牌

            // Card mode passes the value as a card number with flg 0. Room mode passes it as a
            // room number with flg 1.
            if (IsCardOrRoom)
            {
                // The access check runs on a worker. The continuation runs on the captured UI
                // context, so it can touch the toggle button. A false check ends the lookup
                // silently.
                Task.Run(() => CheckStaffAccess(new List<string>() { NewHandCard })).ContinueWith(b =>
                {
                    if (!b.Result) return;
                    operatorView.btnClickForCard.IsChecked = true;
                    // The group lookup goes back onto a worker inside CallProgressDlg with a
                    // loading caption, so the UI stays responsive.
                    Task.Run(() =>
                    {
                        CallProgressDlg(() =>
                        {
                            List<Models.GroupCards.RoomModel> roomList;
                            // The card number goes in the first argument, with room number and
                            // rfid blank.
                            var res = GetGroupCards(cardNo, "", "", out roomList);
                            if (!res)
                            {
                                SnackMessageSetting.MessageSetting("查询出错", Color.Red);
                                return;
                            }

                            // One room with one card loads that card's bill directly. One room
                            // with several cards matches neither branch, and nothing is loaded.
                            if (roomList != null && roomList.Count == 1 && roomList[0].CardList.Count == 1)
                            {
                                UpdateBillItemDetail(roomList[0].CardList[0].cardNoShow, roomList[0].CardList[0].cardId, roomList[0].roomUid);
                                return;
                            }

                            // With several rooms the first is loaded and the rest go to a
                            // room-picking view. For 3 rooms, GetRange(1, 2) passes rooms 2 and 3.
                            // The view is added through the dispatcher because this code runs on a
                            // worker.
                            if (roomList != null && roomList.Count > 1)
                            {
                                UpdateBillItemDetail(roomList[0].CardList[0].cardNoShow, roomList[0].CardList[0].cardId, roomList[0].roomUid);
                                List<Models.GroupCards.RoomModel> otherRoomList = roomList.GetRange(1, (roomList.Count - 1));
                                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                {
                                    this.operatorView.AddCtrlToPanel(new GroupKfRoomView(otherRoomList));
                                });

                                return;
                            }
                        }, "查询客房中...");
                    });
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }

            #endregion

            #region 房号

            else
            {
                // Room mode uses the same access check with flg 1, marking the value as a room
                // number.
                Task.Run(() => CheckStaffAccess(new List<string>() { NewHandCard }, flg: 1)).ContinueWith(b =>
                {
                    b.Wait();
                    if (!b.Result) return;
                    operatorView.btnSetGroupRoom.IsChecked = true;
                    Task.Run(() =>
                    {
                        CallProgressDlg(() =>
                        {
                            List<Models.GroupCards.RoomModel> roomList;
                            // The room number goes in the second argument, with card number and
                            // rfid blank.
                            var res = GetGroupCards("", cardNo, "", out roomList);
                            if (!res)
                            {
                                SnackMessageSetting.MessageSetting("查询出错", Color.Red);
                                return;
                            }

                            // Only a single room with a single card is loaded, and the room number
                            // is passed as the shown number. Any other result leaves the screen
                            // unchanged.
                            if (roomList != null && roomList.Count == 1 && roomList[0].CardList.Count == 1)
                            {
                                UpdateBillItemDetail(roomList[0].roomNo, roomList[0].CardList[0].cardId, roomList[0].roomUid);
                                return;
                            }
                        }, "查询客房中...");
                    });
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }

            #endregion
            #endregion
        }
        /// <summary>
        /// 获取同组手牌信息
        /// </summary>
        /// <param name="cardNo"></param>
        /// <param name="roomNo"></param>
        /// <param name="rfid"></param>
        /// <param name="roomList"></param>
        /// <returns></returns>
        public bool GetGroupCards(string cardNo, string roomNo, string rfid, out List<Models.GroupCards.RoomModel> roomList)
        {
            // Passes straight through to the service. roomList is whatever the service returns in
            // its out parameter.
            var res = bea01Service.GetSameGroupCardListByReadCard(cardNo, roomNo, rfid, out roomList);

            return res;
        }

        public OrderInfo GetOrderList(string cardId, string cardNo, string rfid)
        {
            var model = bea01Service.GetOrderList(cardId, cardNo, rfid);
            return model;
        }

        public OrderInfo GetOrderRoomList(string roomUid)
        {
            var model = bea01Service.GetOrderRoomList(roomUid);
            return model;
        }

        /// <summary>
        /// 方法-false:离开房间和服务员信息不全请联系服务中心
        /// </summary>
        /// <param name="cardList"></param>
        /// <param name="cardUidList"></param>
        /// <param name="leaveRoomList"></param>
        /// <param name="staffList"></param>
        /// <param name="roomList"></param>
        /// <returns></returns>
        public bool getOnServerList(List<string> cardList, List<string> cardUidList, List<string> leaveRoomList,
            out  List<Models.DealStaffAndRoom.DealJSStaffModel> staffList, out  List<Models.DealStaffAndRoom.DealRoomModel> roomList)
        {
            // Shows the service's failure as a snack message, then returns the same flag. The out
            // lists come straight from the service.
            var res = bea01Service.getOnServerList(cardList, cardUidList, leaveRoomList, out staffList, out roomList);
            if (!res)
            {
                SnackMessageSetting.MessageSetting("离开房间和服务员信息不全请联系服务中心", Color.Red);
            }
            return res;
        }

        /// <summary>
        /// Used with an empty dictionary as a pre-check by transfer and merge, where false stops
        /// the action. It is also used to push discount removal and post-payment updates.
        /// </summary>
        public bool UpdateBillList(string cardNo, Dictionary<string, object> param, string roomNo)
        {
            return bea01Service.UpdateBillList(cardNo, param, roomNo);
        }

        #endregion
        #region 预打

        /// <summary>
        /// Prints a preview of only the first bill. Pay, progress, discount and deposit areas are
        /// hidden first and stay hidden after a print failure.
        /// </summary>
        public void OnClickPrePrint(object obj)
        {
            IsShowProgress = false;
            IsShowDiscProgress = false;
            IsShowPayInfo = false;
            IsShowDeposit = "Hidden";
            // Copies the bill's discount into TotalDiscount so the printed total matches the
            // loaded totals.
            TotalDiscount = TotalInfo == null ? 0 : TotalInfo.discAmount;//账单的优惠
            #region 正常打印
            List<System.Collections.Generic.Dictionary<string, string>> orderList = new List<System.Collections.Generic.Dictionary<string, string>>();
            // Only rows whose ECombon is 0 are printed. Each row gives order time (short date plus
            // long time), item name and quantity as strings.
            SourceHandBill[0].OrderList.ForEach(model =>
            {
                if (model.ECombon == 0)
                {
                    System.Collections.Generic.Dictionary<string, string> dir =
                        new Dictionary<string, string>();
                    dir["orderTm"] =
                        $"{model.OrderTime.ToShortDateString()} {model.OrderTime.ToLongTimeString()}";
                    dir["itemNo"] = $"{model.OrderItem.Name}";
                    dir["qty"] = $"{model.ItemCount}";
                    orderList.Add(dir);
                }

            });
            // Rate is fixed at 1 and VIP at 0, with no discount, deposit or payment lists. Cash
            // comes from TotalInfo.RealMoney or 0.
            var printDataModel = new BillOperatorPrintModel
            {
                CardNo = SourceHandBill[0].CardNoShow,
                station = SourceHandBill[0].StaffName,
                cRate = 1,
                LeaveCount = this.LeaveCount,
                StayCount = this.StayCount,
                TotalPerson = TotalPerson,
                ManPerson = ManPerson,
                WomanPerson = WomanPerson,
                ChildPerson = ChildPerson,
                discList = null,
                orderList = orderList,
                DepositList = null,
                cashMoney = TotalInfo == null ? 0 : (double)TotalInfo.RealMoney,
                isVip = 0,
                TotalDiscount = TotalDiscount,
                PaymentList = null
            };

            // The service returns false on print failure, which shows an error box. Nothing else
            // is undone.
            var res = bea01Service.PrintBillInfo(printDataModel);
            if (!res)
            {
                System.Windows.MessageBox.Show("打印出错，请检查打印机是否正常", "出错提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            #endregion
        }

        #endregion

        #region 转房/转提/提房

        /// <summary>
        /// 转房
        /// </summary>
        /// <param name="obj"></param>
        public async void OnClickTransfer(object obj)
        {
            // The pre-check with an empty dictionary must succeed first. A false result is shown
            // as unfinished items on the order, and the transfer stops.
            operatorView.btnClickForOther.IsChecked = true;
            Task.Run(() => this.UpdateBillList(SourceHandBill[0].CardNoShow, new Dictionary<string, object>(), this.SourceHandBill[0].RoomNoShow)).ContinueWith(flag =>
           {
               flag.Wait();
               if (!flag.Result)
               {
                   System.Windows.MessageBox.Show("订单存在未成交项目，请重新下单", "转房错误提示", MessageBoxButton.OK,
                       MessageBoxImage.Error);
                   return;
               }

               // The source bill is kept here because CleanUIData empties SourceHandBill, and the
               // parameters below still need its order id, card number and card id.
               var bill = SourceHandBill[0];//清空前记下转出的账单
               CleanUIData();
               List<Models.DealStaffAndRoom.DealRoomModel> dealRoomList;
               // Blocks until the staff-and-room view returns. Only the first chosen room
               // (dealRoomList[0]) is used as the target.
               var res = operatorView.AddCtrlToPanelWaitResult(new DealStaffAndRoomView(), 1, out dealRoomList);

               if (!res)
               {
                   SnackMessageSetting.MessageSetting("请选择需要转出客房的账单", Color.Red);
                   return;
               }
               try
               {
                   // Moves the order to a new room while keeping the same card. Source order id,
                   // card number and card id come from the saved bill; room uid, number and floor
                   // come from the chosen room.
                   var formParam = new Dictionary<string, object>
                   {
                       { "sourceOrderId", bill.OrderId },
                       { "toCardNo", bill.CardNoShow },
                       { "toCardId",bill.CardId },
                       { "toRomUid",dealRoomList[0].RoomUid },
                       { "toRomNo",dealRoomList[0].RoomNo },
                       { "toFloorNo",dealRoomList[0].FloorNo }
                   };
                   OnBillUpdateFlagDto toRoomInfo;
                   // On success the screen reloads with the card and room the service reports in
                   // toRoomInfo. On failure a snack message is shown and the screen stays cleared.
                   var result = bea01Service.UpdateBillList("", out toRoomInfo, formParam);
                   if (!result)
                   {
                       SnackMessageSetting.MessageSetting("转房出错,请与服务中心联系", Color.Red);
                       return;
                   }
                   UpdateBillItemDetail(toRoomInfo.cardNo, toRoomInfo.cardId, toRoomInfo.roomUid);

                   return;

               }
               catch (Exception e)
               {
                   MessageBox.Show(e.Message, "错误提示", MessageBoxButton.OKCancel, MessageBoxImage.Error);
               }

           }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        #endregion
        /// <summary>
        /// Returns the screen to its empty state. Collections are cleared in place (the null checks
        /// allow a screen that never loaded), totals and counts go to 0, and the progress,
        /// discount, pay and deposit areas are shown again.
        /// </summary>
        public void CleanUIData()
        {
            IsShowProgress = true;
            IsShowDiscProgress = true;
            IsShowPayInfo = true;
            IsShowDeposit = "Visible";
            SourceHandBill?.Clear();
            SourceDisc?.Clear();
            SourcePay?.Clear();
            SourcePayMethod?.Clear();
            SourceMoreFuncs?.Clear();
            TotalInfo = null;
            NewHandCard = null;
            LeaveCount = 0;
            StayCount = 0;
            TotalPerson = 0;
            ManPerson = 0;
            WomanPerson = 0;
            ChildPerson = 0;
            TotalMoney = 0;
            TotalDiscount = 0;
            TotalBalance = 0;
            UnpaidMoney = 0;
            TotalDeposit = 0;
            IsEnableDisc = true;
        }
        #region 格式化请求数据

        /// <summary>
        /// 格式化结算请求数据
        /// </summary>
        /// <param name="req"></param>
        public void FormatRequestData(ref Dictionary<string, object> req)
        {
            // Fills req in place with the keys the settlement call expects: cardNo, roomOrder,
            // orderData, discData, incomeData, an optional membercard, emergencyFlg and
            // userAuthority. Bill-based keys are skipped when SourceHandBill is null.
            req["cardNo"] = NewHandCard;
            List<string> itemSourceCardId = new List<string>();
            List<string> lockOrderIdItemList = new List<string>();
            var handCardList = SourceHandBill;
            if (handCardList != null)
            {
                #region 房间
                // One entry per bill, holding only its shown card number.
                List<System.Collections.Generic.Dictionary<string, string>> roomOrder = new List<Dictionary<string, string>>() { };
                handCardList.ForEach(handCard =>
                {
                    System.Collections.Generic.Dictionary<string, string> dir = new Dictionary<string, string>();
                    dir["cardNo"] = handCard.CardNoShow;
                    roomOrder.Add(dir);

                    // For a bill that has a discount which may not be removed, every order id of
                    // that bill is added to the list sent as "userAuthority".
                    if ((handCard.DiscAmt != 0) && (!handCard.IsAllowDelDisc))//刷新页面时可能没有检查
                        lockOrderIdItemList.AddRange(handCard.OrderList.Select(model => model.OrderItem.OrderId));
                    if (!itemSourceCardId.Contains(handCard.CardId))
                        itemSourceCardId.Add(handCard.CardId);
                });
                req["roomOrder"] = roomOrder;
                #endregion
                #region 订单
                // Flattens each bill's OrderForSettleList into string dictionaries. Flags become
                // "true" or "false", and the discount rate is written under both "discRate" and
                // "dRate".
                List<System.Collections.Generic.Dictionary<string, string>> orderData = new List<Dictionary<string, string>>() { };
                handCardList.ForEach(handCard =>
                {
                    handCard.OrderForSettleList.ForEach(orderModel =>
                    {
                        System.Collections.Generic.Dictionary<string, string> dir = new Dictionary<string, string>();
                        dir["uid"] = orderModel.OrderUid;
                        dir["price"] = orderModel.Price;
                        dir["discRate"] = orderModel.DiscRate;
                        dir["money"] = orderModel.Money;
                        dir["discAmt"] = orderModel.DiscAmt;
                        dir["count"] = orderModel.OrderQty;
                        dir["menuItemId"] = orderModel.MenuItemId;
                        dir["orderNo"] = orderModel.OrderNo;
                        dir["cardNo"] = orderModel.CardNoShow;
                        dir["isCoupon"] = orderModel.IsCoupon ? "true" : "false";
                        dir["isInc"] = orderModel.IsIncluded ? "true" : "false";
                        dir["dramOrderLogType"] = orderModel.DramOrderLogType;
                        dir["dRate"] = orderModel.DiscRate;
                        dir["menuItemTypeCode"] = orderModel.MenuItemTypeCode;
                        orderData.Add(dir);
                    });

                });
                req["orderData"] = orderData;
                #endregion
            }

            #region 优惠
            // One ReqData object per discount row, in screen order.
            req["discData"] = SourceDisc.Select(selected => selected.ReqData).ToList();
            #endregion
            #region 支付
            req["incomeData"] = SourcePay.Select(p => p.ReqData).ToList();
            #endregion
            #region 储值消费
            // Rows with a CardId are member-card payments. If any exist, incomeData is rebuilt
            // without them, and they go under "membercard" as card number and amount. Cash 100
            // plus a card row of 50 gives incomeData with the cash row and one membercard entry of
            // 50.
            var vipList = SourcePay.Where(pay2 => pay2.CardId != null).ToList();
            if (vipList.Count > 0)
            {
                req["incomeData"] = SourcePay.Where(pay2 => pay2.CardId == null).Select(p => p.ReqData).ToList();
                req["membercard"] = vipList.Select(p => new MemberPay { cardno = p.CardId, amount = p.Total }).ToList();
            }
            #endregion

            // True when any order item of any bill has IsMenuPrintE set. UpdateUIData sets that
            // flag from the item's first category code.
            req["emergencyFlg"] = (handCardList.Any(c => c.OrderList.Any(o => (o.OrderItem.IsMenuPrintE != null) && (bool)o.OrderItem.IsMenuPrintE)));
            {
                req["userAuthority"] = lockOrderIdItemList;
            }
        }

        /// <summary>
        /// Removes one leading "n" or "N", because the comparison uses lower case, so "N012"
        /// becomes "012". Null, empty or other values come back unchanged.
        /// </summary>
        private string printCardNmShow(string d)
        {
            if (!String.IsNullOrEmpty(d))
            {
                if (d.Substring(0, 1).ToLower() == "n")
                    return d.Substring(1);
            }
            return d;

        }
        #endregion
        #region 支付

        /// <summary>
        /// 支付检查，格式化数据
        /// </summary>
        /// <param name="obj"></param>
        public async void OnClickPayFunc(object obj)
        {
            // The whole check-and-settle flow runs on a worker. UI objects are therefore reached
            // through Dispatcher.Invoke.
            operatorView.btnClickForOther.IsChecked = true;
            await System.Threading.Tasks.Task.Run(() =>
           {
               // Sets the first bill's flags on the UI thread before any check, so they stay set
               // even when validation fails.
               Dispatcher.Invoke(() =>
               {
                   SourceHandBill[0].IsHandCard2Flg = true;
                   SourceHandBill[0].IsNeedSetFirstExecute = true;
               });
               // At least one payment row is required.
               if (!SourcePay.Any())
               {
                   ShowErrMsg("请输入钱箱和支付方式!");
                   return;
               }

               var models = SourcePay;
               // Balance is the entered amounts minus the applied totals, rounded to 2 places. It
               // passes when it is 0 or when its size equals TotalMoney. Balance 200 against Total
               // 180 gives 20, which passes only if TotalMoney is 20.
               double balance = Math.Round(models.Sum(p => p.Balance) - models.Sum(p => p.Total), 2);
               if ((balance != 0) && (Math.Abs(balance) != TotalMoney))
               {
                   ShowErrMsg("钱箱输入有误!");
                   return;
               }
               else
               {
                   Dictionary<string, object> reqData;
                   // Builds a fresh request dictionary from the current bills, discounts and
                   // payments.
                   FormatReqData(out reqData);
                   #region 挂账
                   // Any income row carrying "debitCardNo" opens the debit-payment dialog on the
                   // UI thread before settlement goes on.
                   if (reqData.ContainsKey("incomeData"))
                   {
                       if ((reqData["incomeData"] as List<Dictionary<string, string>>).Any(p => p.ContainsKey("debitCardNo")))
                       {
                           this.CallProgressDlg(() =>
                           {
                               Dispatcher.Invoke(delegate
                               {
                                   operatorView.DealWithDebitPayDialog();
                               });
                           });
                       }
                   }
                   #endregion
                   #region 存客
                   // If some income rows carry "h11" and none of those rows also carry "cardNo",
                   // the payment stops here without a message.
                   var h11 = (reqData["incomeData"] as List<Dictionary<string, string>>).Where(p => p.ContainsKey("h11")).ToList();
                   if (h11.Count > 0)
                   {
                       List<Dictionary<string, string>> nullCardNo = h11.Where(p => p.ContainsKey("cardNo")).ToList();
                       if (nullCardNo.Count == 0)
                           return;
                   }
                   #endregion

                   // Settlement runs inside a progress dialog. res holds the parsed reply, and on
                   // failure its "Item2" text is shown.
                   this.CallProgressDlg(() =>
                   {
                       Dictionary<string, object> res = null;
                       var result = bea01Service.DealPayInfo(reqData, out res);

                       if (result)
                       {
                           SettleAccountRes model;
                           // The bill result may sit under "data" as a JObject. Otherwise the
                           // whole reply is converted. A "data" value that is not a JObject leaves
                           // model null.
                           if (res.ContainsKey("data"))
                               model = (res["data"] as Newtonsoft.Json.Linq.JObject)?.ToObject<SettleAccountRes>();//应答不是对象时没有账单
                           else
                               model = res.ToJson().ToObject(typeof(SettleAccountRes)) as SettleAccountRes;
                           var bill = SourceHandBill[0];

                           // Uses the first card number the reply lists, or else the current
                           // bill's shown card number.
                           var cardNo = model?.orderInfos?.Select(item => item.cardNo).FirstOrDefault() ?? bill.CardNoShow;
                           // Paid items are taken now, before CleanUIData empties the bill list in
                           // the continuation below.
                           var paidList = bill.OrderList.Select(item => item.OrderItem).ToList();

                           // Tells the service which card was settled. When that finishes, the
                           // screen is cleared on the UI thread so the same bill cannot be paid
                           // twice, and the window closes when there is one.
                           Task.Run(() => this.UpdateBillList(bill.CardNoShow, new Dictionary<string, object> { { "handCard", new string[] { cardNo } } }, bill.RoomNoShow)).
                               ContinueWith(ntook =>
                               {
                                   ntook.Wait();
                                   Dispatcher.Invoke(() =>
                                   {
                                       // 已结: 清空界面, 不能再结一次
                                       CleanUIData();
                                       if (this.CloseWindow != null)
                                           this.CloseWindow();
                                   });
                               });
                           // A VIP-card payment dialog is closed through its owner. Otherwise the
                           // panel at index 1 is removed.
                           if (VipPayDlg != null)
                           {
                               Dispatcher.Invoke(() =>
                               {
                                   if (VipPayDlg.Owner != null)
                                       Dispatcher.Invoke(() =>
                                        {
                                            VipPayDlg.Owner.Close();
                                        });
                               });
                           }
                           else
                           {
                               Dispatcher.Invoke(delegate
                               {
                                   operatorView.DeleteCtrlFroPanel(1);
                               });
                           }
                           // The paid-items event is raised only when the bill had items.
                           if (paidList.Count > 0)
                           {
                               bea01Service.EventOrderPaid(paidList);
                           }
                           SnackMessageSetting.MessageSetting("结算成功!");
                           try
                           {
                               // Runs after the success message. Any exception it throws is
                               // rethrown from inside the progress action.
                               this.PaidCommand.Invoke();
                           }
                           catch (Exception e)
                           {
                               throw e;
                           }
                       }
                       else
                       {
                           // The failure text comes from the reply's "Item2" entry and is shown on
                           // the UI thread.
                           Dispatcher.Invoke(() =>
                           {
                               ShowErrMsg(res.TryGetString("Item2"));
                           });
                       }

                   });
               }
           });
        }
        /// <summary>
        /// 删除支付
        /// </summary>
        /// <param name="payList"></param>
        public void DeletePayFunc(List<PayViewModel> payList)
        {

            // Undoes each removed payment row. TotalMoney drops by that row's change, rounded to 2
            // places. Rows whose pmCode starts with "07" add their Total back to the first bill's
            // UnpaidMoney, so 300 unpaid plus a removed row of 120 becomes 420. A
            // PaymentChangedEventModel with IsAdd false is published for each row.
            payList.ForEach(delegate (PayViewModel payModel)
            {

                // 使用我们自己派发的消息

                TotalMoney = Math.Round(TotalMoney - BillMoney.Change(payModel), 2);//找零
                if (payModel.PmName.TryGetString("pmCode").StartsWith("07"))
                {
                    SourceHandBill[0].UnpaidMoney = SourceHandBill[0].UnpaidMoney + payModel.Total;//挂账；未付金额
                }
                var eventModel = new PaymentChangedEventModel() { IsAdd = false, PayModel = payModel };
                this.operatorView.EventAggregator.GetEvent<PaymentChangedChangedEventHandler>().Publish(eventModel);
            });
        }
        #endregion
        #region 清空

        /// <summary>
        /// 清空-刷新整个界面
        /// </summary>
        /// <param name="obj"></param>
        public void OnCleanUIFunc(object obj)
        {
            //清空界面
            CleanUIData();
        }
        #endregion

        #region MVVM之前

        /// <summary>
        /// Starts a new dictionary each time, so no keys from an earlier request carry over.
        /// </summary>
        public void FormatReqData(out Dictionary<string, object> req)
        {
            req = new Dictionary<string, object>();
            FormatRequestData(ref req);
        }

        #endregion

        #region 操作数据处理方法
        /// <summary>
        /// 错误信息提示
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg)
        {
            // Error-icon variant of the shared tip dialog with a single OK button.
            CallTipMsgDlg(msg, MsgBoxButtonType.Ok, MsgBoxImageType.Error);
        }

        public void ShowSuccessMesssage(string msg)
        {
            // Information-icon variant of the same dialog.
            CallTipMsgDlg(msg, MsgBoxButtonType.Ok, MsgBoxImageType.Information);
        }
        #endregion

        #region 接口函数
        /// <summary>
        /// 手牌接口的执行方法
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public bool Execute(Dictionary<string, object> parameters)
        {
            // 读到手牌: 按读到的卡查询账单
            object rfid;
            // Returns false, ignoring the read, when reading is disabled, the screen is in room
            // mode, or no non-null "rfid" is present.
            if (!IsEnableReadCard || !IsCardOrRoom || !parameters.TryGetValue("rfid", out rfid) || rfid == null)
                return false;
            // Puts the read value in NewHandCard and starts the normal lookup on the UI thread.
            // Execute returns true before the lookup finishes.
            Dispatcher.Invoke(() =>
            {
                NewHandCard = rfid.ToString();
                OnListenEnterFunc(null);
            });
            return true;
        }

        #endregion

        public void OnClickAllDisc(object obj)
        {
            // Runs inside a progress dialog. When the operator password box is empty, it first
            // opens the access view on the UI thread and blocks on its result, and false ends the
            // action.
            this.CallProgressDlg((Action)(() =>
            {
                var isbuild = false;
                Task<bool> pwdValid = null;
                if ((this.operatorView.tbOpingPwd.Text).IsEmpty())
                {
                    pwdValid = Dispatcher.Invoke(() =>
                    {
                        var taskValid = this.operatorView.AddCtrlPwdToPanelAsync(new UserAccessView(), 1);
                        return taskValid;
                    });
                    isbuild = true;
                }
                if (isbuild && !pwdValid.Result)
                    return;

                List<DiscViewModel> discList = null;
                // Waits on the UI thread for the all-order discount view. A non-empty result
                // reloads the bill so the new discounts show.
                this.operatorView.Dispatcher.Invoke(
                    (Action)(() => { discList = this.operatorView.AddCtrlToPanelWaitResult(new AllOrderDiscView(this)); }));
                if (discList != null && discList.Count > 0)
                {
                    this.SelectDiscFunc();
                }
            }), "加载中...");
        }
        /// <summary>
        /// 选择优惠
        /// </summary>
        public void SelectDiscFunc()
        {
            // Reloads the bill by the first bill's room uid. UpdateBillItemDetail ignores the card
            // number and card id passed here.
            this.UpdateBillItemDetail(this.NewHandCard, this.SourceHandBill[0].CardId, this.SourceHandBill[0].RoomUidShow);
        }
        /// <summary>
        /// 删除优惠
        /// </summary>
        /// <param name="discList"></param>
        public void DeleteDiscFunc(List<DiscViewModel> discList)
        {
            // Sends the first bill's updated item list to the service. It then clears the password
            // box, so OnClickAllDisc asks for the password again next time.
            var param = new Dictionary<string, object>
            {
                { "cardNo", this.NewHandCard },
                { "orderList", SourceHandBill[0].HandCard.UpdateItemModelList }
            };
            this.UpdateBillList(this.NewHandCard, param, this.SourceHandBill[0].RoomNoShow);
            operatorView.tbOpingPwd.Text = null;
        }

        /// <summary>
        /// 刷新界面数据
        /// </summary>
        /// <param name="model"></param>
        /// <param name="billOrderList"></param>
        public void UpdateUIData(object model, List<HandCardBillDetaiViewModel> billOrderList = null)
        {
            // Takes either a TotalInfoModel with a separate bill list, or an object exposing
            // TotalInfo and HandCardList that is read through dynamic binding.
            List<HandCardBillDetaiViewModel> tempBillOrderList;
            if (model is TotalInfoModel)
            {
                this.TotalInfo = model as TotalInfoModel;
                tempBillOrderList = billOrderList;
            }
            else
            {
                dynamic dynamicData = model;
                this.TotalInfo = dynamicData.TotalInfo as TotalInfoModel;
                tempBillOrderList = dynamicData.HandCardList as List<HandCardBillDetaiViewModel>;
            }

            if (tempBillOrderList != null)
            {
                tempBillOrderList.ForEach(delegate (HandCardBillDetaiViewModel handCardInfo)
                {
                    // Builds the display texts. Hours and minutes in TimeStart and TimeEnd are not
                    // zero-padded, so 09:05 becomes "9:5". For 09:05 to 11:47 on the same day,
                    // StayTimeLong becomes "0天2小时42分".
                    handCardInfo.BeginTimeShow = string.Format("{0}/ {1}", handCardInfo.BeginTime.ToString("yyyy/MM/dd"),
                        handCardInfo.BeginTime.ToString("HH:mm:ss"));
                    handCardInfo.LeaveTimeShow = string.Format("{0}/ {1}", handCardInfo.LeaveTime.ToString("yyyy/MM/dd"),
                        handCardInfo.LeaveTime.ToString("HH:mm:ss"));
                    handCardInfo.TimeStart = string.Format("{0}:{1}", handCardInfo.BeginTime.Hour.ToString(),
                        handCardInfo.BeginTime.Minute.ToString());
                    handCardInfo.TimeEnd = string.Format("{0}:{1}", handCardInfo.LeaveTime.Hour.ToString(),
                        handCardInfo.LeaveTime.Minute.ToString());
                    handCardInfo.StayTimeLong = string.Format("{0}天{1}小时{2}分",
                        handCardInfo.LeaveTime.Subtract(handCardInfo.BeginTime).Days,
                        handCardInfo.LeaveTime.Subtract(handCardInfo.BeginTime).Hours,
                        handCardInfo.LeaveTime.Subtract(handCardInfo.BeginTime).Minutes);
                    // The stay type "QBF" picks one label and every other type picks the other.
                    handCardInfo.RealRoomType = handCardInfo.StayType == "QBF" ? "钟点" : "标准";
                    handCardInfo.Pax = "(" + handCardInfo.AdultCount.ToString() + "大," + handCardInfo.ChildCount.ToString() + "小)";
                    // When both adult and child counts are 0 the guest text is left empty, so the
                    // "XS" fallback below can fill it.
                    if (handCardInfo.AdultCount == 0 && handCardInfo.ChildCount == 0)
                        handCardInfo.Pax = "";
                    // Sum is used only to visit every deposit and set its cash-only flags and
                    // payment type "01". The returned total is discarded.
                    handCardInfo.DepositList.Sum(delegate (DepositModel depositInfo)
                    {
                        depositInfo.DepositCashFlag = true;
                        depositInfo.DepositCardFlag = false;// will never turn on
                        depositInfo.DepositCashHeaderFlag = true;
                        depositInfo.DepositCardHeaderFlag = false;
                        depositInfo.DepositFlag = true;
                        depositInfo.PaymentTypeCode = "01";
                        return depositInfo.DepositAmt;
                    });

                    // Starts as deletable. It turns false when a meal item has a discount, or when
                    // lock checking is on, the bill is locked and the item's CheckboxId is a
                    // locked discount code. FormatRequestData reads this to build "userAuthority".
                    handCardInfo.IsAllowDelDisc = true;
                    handCardInfo.DiscInfoList = new List<DiscViewModel>();

                    handCardInfo.OrderList.ForEach(delegate (ItemDetailViewModel orderModel)
                    {
                        if (orderModel.DiscAmt != 0 && orderModel.IsMeal)
                        {
                            handCardInfo.IsAllowDelDisc = false;
                        }
                        if (this.IsCheckLockDisc && handCardInfo.IsLockDiscFlag &&
                            OperationConstant.LockedDiscFlagCode.Contains(orderModel.CheckboxId))
                        {
                            handCardInfo.IsAllowDelDisc = false;
                        }
                        handCardInfo.DiscInfoList.Add(new DiscViewModel(orderModel));
                    });

                    handCardInfo.OrderList.ForEach(delegate (ItemDetailViewModel orderModel)
                    {
                        if (orderModel.MenuitemFirstCataCode != null)
                        {
                            // Items whose first category code starts with "04" are flagged, and a
                            // null code counts as false. These flags decide "emergencyFlg" in the
                            // settlement request.
                            orderModel.OrderItem.IsMenuPrintE = new bool?(orderModel.MenuitemFirstCataCode.StartsWith("04") == true);
                        }
                        else
                        {
                            orderModel.OrderItem.IsMenuPrintE = new bool?(false);
                        }
                        // If any order of the bill has CheckboxId "Item022", every order of that
                        // bill gets IsShowProjDiscWithPricePlan set.
                        if (handCardInfo.OrderList.Any(r => r.CheckboxId == "Item022"/* 和价格方案打折类型为一致*/))
                        {
                            orderModel.OrderItem.IsShowProjDiscWithPricePlan = true;
                        }

                    });


                    // Combo display depends on the updated item list and meal display on the order
                    // list, each checked for the bill as a whole.
                    handCardInfo.IsComboShow = handCardInfo.UpdateItemModelList.Any(u => u.Combo > 0);
                    handCardInfo.IsMeal = handCardInfo.OrderList.Any(item => item.IsMeal);
                    handCardInfo.StayType = handCardInfo.StayType;
                    // Only for stay type "XS" with an empty guest text and a non-zero LeaveCount.
                    // With 2 men, 1 woman and 0 children it becomes "2-1-0".
                    if (string.IsNullOrEmpty(handCardInfo.Pax) && this.LeaveCount != 0 && handCardInfo.StayType == "XS")
                    {
                        handCardInfo.Pax = this.ManPerson.ToString() + "-" + this.WomanPerson.ToString() + "-" + this.ChildPerson.ToString();
                    }

                });
                // A new collection replaces SourceHandBill, so bindings see a new instance.
                var newList = new ObservableCollection<HandCardBillDetaiViewModel>();
                tempBillOrderList.ForEach(temp => { newList.Add(temp); });
                this.SourceHandBill = newList;
                // After CleanUIData the method collection is empty but not null, so payment
                // methods are loaded again.
                if (this.SourcePayMethod != null && this.SourcePayMethod.Count == 0)
                    this.LoadPayMethods();//清空后重新读取支付方式

                // Gives each order of the first bill its own one-item group. An empty bill list
                // would fail on index 0 here.
                SourceHandBill[0].SourceOrderList =
                    new List<List<ItemDetailViewModel>>(
                        SourceHandBill[0].OrderList.Select(model => new List<ItemDetailViewModel>() { model }));
            }
        }

        /// <summary>
        /// Checks items with ECombon 0 or less. break leaves only the inner loop, so each bill
        /// shows at most one message and the next bill is still checked.
        /// </summary>
        public void CheckOrderItem(List<HandCardBillDetaiViewModel> billList)
        {
            foreach (var bill in billList)
            {
                foreach (var item in bill.OrderList)
                {
                    var menuItem = item.OrderItem;
                    if (menuItem.ECombon <= 0)
                    {
                        if (menuItem.IsReturn && !bill.IsHandCard2Flg)
                        {
                            ShowErrMsg("点击[查询退货]退回此种类型单品/特牌/分账!");
                            break;
                        }

                        // Remaining quantity is ItemCount minus RetQty. 3 ordered with 3 returned
                        // gives 0, which counts as fully returned.
                        if (menuItem.ItemCount - menuItem.RetQty <= 0)
                        {
                            ShowErrMsg("退货已完成!");
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only roomUid is used, and the reload runs with the default mode 0.
        /// </summary>
        public void UpdateBillItemDetail(string cardNo, string cardId, string roomUid)
        {
            this.GetBillOrderByRoomUid(roomUid);
        }

        /// <summary>
        /// 获取界面展示的数据
        /// </summary>
        /// <param name="roomUid"></param>
        /// <param name="mode"></param>
        public void GetBillOrderByRoomUid(string roomUid, int mode = 0)
        {
            // This view model is passed to the service together with the room uid. A successful
            // call with no bill closes the window (if any). A bill is applied through
            // UpdateUIData.
            dynamic model;
            var res = bea01Service.UpdateBillList(roomUid, out model, this, true, mode);
            if (res)
            {
                if (model == null)
                    CloseWindow?.Invoke();
                else
                    UpdateUIData(model);
            }
            else
            {
                SnackMessageSetting.MessageSetting("获取账单出错，请重试或联系服务中心", Color.Red);
            }

        }

        /// <summary>
        /// Same handling as GetBillOrderByRoomUid, but through the service's refresh call with an
        /// explicit mode.
        /// </summary>
        public void RefreshBillOrderByRoomUid(string roomUid, int mode)
        {
            dynamic model;
            var res = bea01Service.RefreshBillList(roomUid, out model, mode, this);
            if (res)
            {
                if (model == null)
                    CloseWindow?.Invoke();
                else
                    UpdateUIData(model);
            }
            else
            {
                SnackMessageSetting.MessageSetting("刷新账单出错，请重试或联系服务中心", Color.Red);
            }
        }
        /// <summary>
        /// 是否是空字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool IsEmpty(string str)
        {
            // Exposes the string extension IsEmpty as an instance method.
            return str.IsEmpty();
        }

        #region 转账房
        /// <summary>
        /// 转房/转提/转单广播
        /// </summary>
        public void OnMegerOrderList()
        {

            // With exactly two bills, the second bill's items are moved to the first. This is
            // refused while the first card has discounts or any payment row exists.
            if ((SourceHandBill != null) && (SourceHandBill.Count == 2))
            {
                IsEnableReadCard = true;
                if (SourceDisc.Any(o => o.CardId == SourceHandBill[0].CardId) || (SourcePay.Count > 0))
                {
                    return;
                }

                var bill = SourceHandBill[0];
                try
                {
                    //第二张手牌的项目并入第一张 (TransferAct)
                    bea01Service.TransferItems(bill.CardId, SourceHandBill[1].OrderList.Select(item => item.OrderItem).ToList());
                }
                catch (BN_Base.Comm.BnException ex)
                {
                    // Only BnException is caught here. Its message is shown, and nothing local
                    // changes.
                    ShowErrMsg(ex.Message);
                    return;
                }
                // These local edits are followed by CleanUIData and a reload from the service,
                // which rebuilds the list.
                SourceHandBill[0].OrderForSettleList.Clear();

                SourceHandBill[0].OrderList.AddRange(SourceHandBill[1].OrderList);
                CleanUIData();
                UpdateBillItemDetail(bill.CardNoShow, bill.CardId, bill.RoomUidShow);
                SnackMessageSetting.MessageSetting("转账房成功!");
                return;
            }
            // Otherwise the pre-check must pass, after which card reading is disabled and a room
            // transfer starts inside a progress dialog.
            Task.Run(() => this.UpdateBillList(SourceHandBill[0].CardNoShow, new Dictionary<string, object>(), this.SourceHandBill[0].RoomNoShow)).ContinueWith(flag =>
           {
               flag.Wait();
               if (!flag.Result)
                   return;
               IsEnableReadCard = false;
               Task.Run(() =>
               {
                   CallProgressDlg(() =>
                   {
                       // This runs before the dialogs open, so the user must look up a bill first.
                       if ((SourceHandBill == null) || (SourceHandBill.Count == 0))
                       {
                           SnackMessageSetting.MessageSetting("请先查询手牌!", Color.Red);
                           return;
                       }
                       Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                       {
                           // The first staff-and-room view reports its choice through a callback.
                           // Its "mode" property is read by reflection, and only 0 continues to
                           // the room transfer.
                           operatorView.AddCtrlToPanelShowLoadAsync(new DealStaffAndRoomView(), 1, (result) =>
                          {
                              if ((int)result.GetType().GetProperty("mode").GetValue(result) == 0)
                              {
                                  List<Models.DealStaffAndRoom.DealRoomModel> dealRoomList;

                                  // A second staff-and-room view then blocks until a target room
                                  // is chosen. Only the first room is used.
                                  var b = operatorView.AddCtrlToPanelWaitResult(new DealStaffAndRoomView(), 1,
                                  out dealRoomList);
                                  if (!b)
                                  {
                                      SnackMessageSetting.MessageSetting("请选择需要转出客房的账单", Color.Red);
                                      return;
                                  }

                                  OnBillUpdateFlagDto toRoomInfo;
                                  #region 转房
                                  // Sends one move record built from the first bill and the chosen
                                  // room. SourceRoomNo is blank and SourceRoomCode holds the
                                  // target room uid.
                                  var flipped = bea01Service.RoomFilp(new List<Models.DealStaffAndRoom.DealRoomModel>()
                                {
                                    new Models.DealStaffAndRoom.DealRoomModel()
                                    {
                                        SourceOrderId = SourceHandBill[0].OrderId,
                                        SourceCardNo = SourceHandBill[0].CardNo,
                                        SourceCardId = SourceHandBill[0].CardId,
                                        SourceCardNoShow = SourceHandBill[0].CardNoShow,
                                        SourceRoomNo = "",
                                        SourceRoomUid = SourceHandBill[0].RoomUidShow,
                                        CheckboxId = "Item062",
                                        RoomNo = dealRoomList[0].RoomNo,
                                        FloorNo = dealRoomList[0].FloorNo,
                                        SourceRoomCode = dealRoomList[0].RoomUid
                                    }
                                }, out toRoomInfo);
                                  #endregion
                                  if (!flipped)
                                  {
                                      SnackMessageSetting.MessageSetting("转房出错,请与服务中心联系", Color.Red);
                                      return;
                                  }

                                  #region 更新转出客房的房间信息
                                  // The CreateOrder result overwrites toRoomInfo, so the reload
                                  // below uses CreateOrder's card and room, not the ones from the
                                  // move call.
                                  bea01Service.CreateOrder(new List<string>() { SourceHandBill[0].CardId }, out toRoomInfo);

                                  // Emptied before the reload, so old rows are gone even if the
                                  // reload fails.
                                  SourceHandBill.Clear();
                                  UpdateBillItemDetail(toRoomInfo.cardNo, toRoomInfo.cardId,
                                      toRoomInfo.roomUid);

                                  #endregion

                                  SnackMessageSetting.MessageSetting("转账房成功!");
                              }
                          });
                       }));

                   }, "处理账单中...");
               });
           });
        }
        /// <summary>
        /// 员工权限验证
        /// </summary>
        /// <param name="cardIds"></param>
        /// <param name="flg">0-手牌；1-房间</param>
        /// <param name="assessId">人工交接id</param>
        /// <returns></returns>
        public bool CheckStaffAccess(List<string> cardIds, int flg = 0, string assessId = null)
        {
            // flg 0 checks hand cards and flg 1 checks rooms. The result is returned as given.
            var res = bea01Service.CheckStaffAccess(cardIds, flg, assessId);
            return res;

        }
        /// <summary>
        /// 更改手牌服务员
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="staffId"></param>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public bool ChgTpStaff(string cardId, string staffId, string orderId)
        {
            // Passes straight to the service and returns its flag.
            return bea01Service.ChgTpStaff(cardId, staffId, orderId);
        }

        /// <summary>
        /// Shows the deposit area and sets TotalDeposit to the amount the service returns.
        /// </summary>
        public void GetDepositList()
        {
            IsShowDeposit = "Visible";
            var res = this.bea01Service.GetDepositList();
            TotalDeposit = res;
        }
        #endregion


    }
}

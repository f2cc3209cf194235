/*
 * Runs the order and refund screen, where a hand card or work card is identified and goods are
 * added to a new order or refunded from an old one. A card arrives through Execute (card reader or
 * scanner), StaffExecute (staff card), a room lookup or the constructor, and TakeInputCard records
 * it in CardNo and handCardModel.HtmlContent. Most actions go ahead only while HtmlContent is
 * non-empty and InputCardNo equals that recorded number. The string flags IsShowNewOrderItem and
 * IsShowOldOrderItem move between "0", "1" and "2" as lists are loaded and edited, and Reset puts
 * them back. Service calls run inside Task.Run, so the four bound collections are synchronized and
 * error messages are sent to the UI thread.
 */
using BCA01.Comm;
using BCA01.Dto;
using BCA01.IService;
using BCA01.Model;
using BN_Base.Comm;
using BCA01.Models;
using BCA01.Views;
using BN_Base.Commands;
using BN_Base.Model;
using BN_Base.ViewModels;
using BN_Base.Views;
using BN_Utils.Fixed;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.StaffCard;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using static BN_Base.Services.ApiResponseOutput;
using BCA01Service = BCA01.IService.BCA01Service.BCA01Service;
using CommonService = BCA01.IService.BCA01Service.BCA01Service;
using OrderViewModel = BCA01.ViewModels.BCA01MainViewModel;
using KeyboardViewModel = BN_Base.ViewModels.KeyBoardViewModel;

namespace BCA01.ViewModels
{
    /// <summary>
    /// Implements the two card-callback interfaces: StartReading registers this instance with
    /// ActDllHandler and StaffCardHandler, which then call Execute for hand or work cards and
    /// StaffExecute for staff cards, and StopReading ends that registration.
    /// </summary>
    public class BCA01MainViewModel : BaseViewModel, IHandCardExecute, IStaffCardExecute
    {
        /// <summary>
        /// 已刷的卡號 - 手牌卡號
        /// </summary>
        private string cardNo;

        /// <summary>
        /// 手牌卡打開的卡片model
        /// </summary>
        public HandCardModel handCardModel { get; set; }

        /// <summary>
        /// 前方拉房號進來的房間model
        /// </summary>
        public RoomInfoModel roomModel { get; set; }

        /// <summary>
        /// 新單商品碼
        /// </summary>
        public ObservableCollection<ItemViewModel> SourceNewItems { get; set; }

        /// <summary>
        /// 舊單商品碼
        /// </summary>
        public ObservableCollection<OrderItemViewModel> SourceOldItems { get; set; }

        /// <summary>
        /// 商品主類別選擇
        /// </summary>
        public ObservableCollection<ItemTypeViewModel> SourceItemType { get; set; }

        /// <summary>
        /// 商品index列表
        /// </summary>
        public ObservableCollection<ItemDetailViewModel> SourceItemDetail { get; set; }

        /// <summary>
        /// 選擇中的新單商品
        /// </summary>
        public ItemViewModel SelectNewItem { get; set; }

        /// <summary>
        /// 選擇中的舊單商品
        /// </summary>
        public OrderItemViewModel SelectOldItem { get; set; }

        /// <summary>
        /// 選擇的營業據點
        /// </summary>
        public string SelAreaId { get; set; }

        /// <summary>
        /// 選擇的營業據點 - 要顯示在上方的
        /// </summary>
        public string SelAreaName { get; set; }

        /// <summary>
        /// 是否要顯示新單商品列表
        /// 0 - 尚未確認是否要拉商品列表
        /// 1 - 要顯示列表
        /// 2 - 不要顯示列表
        /// </summary>
        public string IsShowNewOrderItem { get; set; } = "0";

        /// <summary>
        /// 是否要顯示舊單商品列表
        /// </summary>
        public string IsShowOldOrderItem { get; set; } = "2";

        /// <summary>
        /// 是否顯示儲存按鈕
        /// </summary>
        public string IsShowSaveButton { get; set; } = "0";

        /// <summary>
        /// 新單金額
        /// </summary>
        public double NewTotalAmount { get; set; }

        /// <summary>
        /// 舊單金額
        /// </summary>
        public double OldTotalAmount { get; set; }

        /// <summary>
        /// 交易金額
        /// </summary>
        public double TotalAmount { get; set; }

        /// <summary>
        /// 已刷的卡號 - 手牌卡號
        /// </summary>
        public string CardNo
        {
            // Backing value for the recorded hand card. TakeInputCard and StaffExecute set it, and
            // OnSubmitInputFunc, AddNewOrder and OnSubmitFunc compare it with InputCardNo to
            // decide whether a card has been taken.
            get { return this.cardNo; }

            set { this.cardNo = value; }
        }

        /// <summary>
        /// 刷卡/鍵盤輸入的卡號 - 工作卡號
        /// </summary>
        public string InputCardNo { get; set; } = string.Empty;

        /// <summary>
        /// 刷卡/鍵盤輸入的房號
        /// </summary>
        public string InputRoomNo { get; set; }

        /// <summary>
        /// 商品碼輸入
        /// </summary>
        public string InputPLU { get; set; } = string.Empty;

        /// <summary>
        /// 是否顯示主區塊
        /// </summary>
        public string IsShowData { get; set; }

        /// <summary>
        /// 是否顯示進度區塊
        /// </summary>
        public bool IsShowProgress { get; set; } = true;

        /// <summary>
        /// 是否有營業點可選
        /// </summary>
        public bool IsShowArea { get; set; } = true;

        /// <summary>
        /// 按鈕是否啟用，進度區塊顯示的時候，禁用按鈕
        /// </summary>
        public bool IsBtnEnabled { get; set; } = true;

        /// <summary>
        /// 營業據點視窗
        /// </summary>
        public object AreaDialog { get; set; }

        /// <summary>
        /// 進度視窗
        /// </summary>
        public object ProgressDialog { get; set; }

        /// <summary>
        /// 目前選中的商品種類
        /// </summary>
        public string SelectedItemType { get; set; }

        /// <summary>
        /// 營業模式：true- 認刷卡; false- 手動輸入
        /// </summary>
        public bool IsCardMode { get; set; } = true;

        /// <summary>
        /// 目前指派的服務模式icon
        /// </summary>
        public string ModeIcon { get; set; }

        /// <summary>
        /// 目前指派的服務模式text
        /// </summary>
        public string ModeText { get; set; }

        /// <summary>
        /// 是否顯示房費
        /// </summary>
        public string IsVisRoomCons => this.IsCardMode ? "Hidden" : "Visible";

        /// <summary>
        /// 是否顯示客房
        /// </summary>
        public string IsVisKfRoom => this.IsCardMode ? "Hidden" : "Visible";

        /// <summary>
        /// 備註欄，（紀錄房號）
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 商品碼分批次，每px.10顯示10筆
        /// </summary>
        private int ItemBatchCount { get; set; }

        /// <summary>
        /// 螢幕原始的高度/x.1.6
        /// </summary>
        private int ScreenHeight { get; set; }

        /// <summary>
        /// 是否要再拉20筆商品碼
        /// </summary>
        private int LoadMoreFlag { get; set; }

        /// <summary>
        /// Shared working list that is filled in two ways: OnSubmitInputFunc fills it with old
        /// order rows grouped by ItemNo, and UpdateItemList fills it with lookup results.
        /// RefundOrder and OnSelectItem read whichever of these filled it last.
        /// </summary>
        List<ItemDetailViewModel> Data { get; set; } = new List<ItemDetailViewModel>();

        /// <summary>
        /// 業務流程service
        /// </summary>
        public IBCA01Service bca01Service { get; set; }

        // 關閉視窗
        public Action closeWindow { get; set; }

        // 確認認退模式切換command
        public DelegateCommand OnSubmitInputCommand { get; set; }

        // 確認回房號command
        public DelegateCommand OnSubmitInputRoomCommand { get; set; }

        // 房號submit
        public DelegateCommand OnSubmitRoomCommand { get; set; }

        // 取消command
        public DelegateCommand OnCancelCommand { get; set; }

        // 確認command
        public DelegateCommand OnSubmitCommand { get; set; }

        // 商品碼改變時去觸發event - combobox output
        public DelegateCommand OnPluChangedCommand { get; set; }

        // 商品碼改變 text input
        public DelegateCommand OnShowKeyboardCommand { get; set; }

        // 商品碼改變 按鈕觸發
        public DelegateCommand OnSelectItemCommand { get; set; }

        // 模式切換
        public DelegateCommand OnChgModeCommand { get; set; }

        /// <summary>
        /// 滾輪滾動確認是否要加載，之後直接無限滾動
        /// </summary>
        public DelegateCommand TurnPageCommand { get; set; }

        /// <summary>
        /// 跳出錯誤訊息
        /// </summary>
        public Snackbar snackbar { get; set; }

        /// <summary>
        /// 來源畫面
        /// </summary>
        public object view { get; set; } = null;

        /// <summary>
        /// Read only by SetReadingMode: 1 switches to card mode, 3 to manual input, and any other
        /// value leaves the mode unchanged.
        /// </summary>
        public int mode { get; set; } = 0;


        /// <summary>
        /// The collections must exist before SyncCollections, which enables cross-thread binding on
        /// them and attaches the CollectionChanged handlers. kfRoomNo switches to manual mode, and
        /// cardNo takes a card right away, so both must be handled after the default mode is set.
        /// </summary>
        public BCA01MainViewModel(Snackbar snackbar, string roomNo = null, Action closeWindow = null, object view = null, string kfRoomNo = null, string cardNo = null)
        {
            // 初始化model
            this.handCardModel = new HandCardModel();
            this.roomModel = new RoomInfoModel();

            // 來源視窗設定
            this.view = view;

            // 初始化
            this.SourceNewItems = new ObservableCollection<ItemViewModel>();
            this.SourceOldItems = new ObservableCollection<OrderItemViewModel>();
            this.SourceItemType = new ObservableCollection<ItemTypeViewModel>();
            this.SourceItemDetail = new ObservableCollection<ItemDetailViewModel>();
            // Must run before any background task adds to these lists, because it registers each
            // one for cross-thread access by the bindings.
            this.SyncCollections();

            this.snackbar = snackbar;
            this.InputRoomNo = roomNo;
            // roomModel.RoomNo keeps the incoming room so that StaffExecute can copy it back into
            // InputRoomNo after a staff card is read.
            this.roomModel.RoomNo = roomNo;
            // The instance shared by most calls in this class; several methods create their own
            // BCA01Service for single lookups instead.
            this.bca01Service = new BCA01Service();
            this.closeWindow = closeWindow;

            this.OnSubmitInputCommand = new DelegateCommand(this.OnSubmitInputFunc);
            this.OnSubmitInputRoomCommand = new DelegateCommand(this.OnSubmitInputRoomFunc);
            this.OnSubmitRoomCommand = new DelegateCommand(this.OnSubmitRoomFunc);
            this.OnSubmitCommand = new DelegateCommand(this.OnSubmitFunc);

            this.OnCancelCommand = new DelegateCommand(this.OnCancelFunc);
            this.OnPluChangedCommand = new DelegateCommand(this.OnPluChangedFunc);
            this.OnShowKeyboardCommand = new DelegateCommand(this.OnShowKeyboard);
            this.OnSelectItemCommand = new DelegateCommand(this.OnSelectItem);

            this.OnChgModeCommand = new DelegateCommand(this.OnChgMode);
            this.TurnPageCommand = new DelegateCommand(this.OnTurnPage);

            // 初始化模式
            this.IsCardMode = true;
            this.ModeIcon = "CardSearchOutline";
            this.ModeText = "認刷手牌卡";

            // A non-null kfRoomNo puts the screen in manual mode and stores the room in Remark.
            // OnSubmitRoomFunc reads Remark rather than InputRoomNo whenever IsVisKfRoom is
            // "Visible", which is exactly when IsCardMode is false.
            if (kfRoomNo != null)
            {
                this.IsCardMode = false;
                this.ModeIcon = "KeyboardSettings";
                this.ModeText = "手動輸入";
                this.Remark = kfRoomNo;
            }

            // 带进来的手牌
            if (cardNo != null)
            {
                this.InputCardNo = cardNo;
                // TakeInputCard sets CardNo and handCardModel.HtmlContent to this number, so the
                // card checks in the submit methods pass without a card read.
                this.TakeInputCard();
            }
        }

        /// <summary>
        /// 最外層的畫面來源，轉換成手動輸入或認刷卡號
        /// </summary>
        public void SetReadingMode()
        {
            // 清除文字訊息
            this.InputCardNo = "";

            // Copies the mode property; SetReadingMode clears InputCardNo whatever the value is,
            // and only 1 or 3 also change the mode and call OnChgMode.
            var mode = this.mode;
            if (mode == 1)
            {
                // 如果是 1，就切換成認刷模式
                this.IsCardMode = true;
                this.ModeIcon = "CardSearchOutline";
                this.ModeText = "認刷手牌卡";
                // 模式轉換事件執行
                this.OnChgMode(new ButtonArgs(mode));
            }
            else if (mode == 3)
            {
                // 如果是 3，就切換成手動輸入模式
                this.IsCardMode = false;
                this.ModeIcon = "KeyboardSettings";
                this.ModeText = "手動輸入";
                // 模式轉換事件執行
                this.OnChgMode(new ButtonArgs(mode));

            }
        }

        /// <summary>
        /// Reverses StartReading, so the card and staff handlers no longer deliver reads to this
        /// instance.
        /// </summary>
        public void StopReading()
        {
            ActDllHandler.StopReadMode();
            StaffCardHandler.StopReadMode();
        }

        #region 商品碼操作區

        /// <summary>
        /// 確認認退模式切換
        /// </summary>
        /// <param name="obj"></param>
        public async void OnSubmitInputFunc(object obj)
        {
            // Null inputs count as empty. In manual mode (IsVisRoomCons "Visible"), a room entry
            // starting with "6" is treated as a card: the room comes from GetRoomByCard with
            // InputCardNo, not with the typed text. For example, "6012" triggers a card lookup,
            // "1203" is used as the room, and a blank entry stops with an error. In card mode the
            // entry is used as typed.
            var input = (InputRoomNo ?? "").Trim();
            var cardNo = (InputCardNo ?? "").Trim();
            var roomNo = "";
            if (IsVisRoomCons == "Visible")
            {
                if (input.StartsWith("6"))
                {
                    // 認卡
                    roomNo = await this.GetRoomByCard(this.bca01Service, cardNo);
                }
                else if (IsEmpty(input) == false)
                {
                    // 手動輸入房號                
                    roomNo = input;
                }
                else
                {
                    ShowErrMsg("請輸入房號");
                    return;
                }
            }
            else
            {
                roomNo = input;
            }

            // Reached with an empty string when GetRoomByCard found nothing or when the card-mode
            // entry was blank; both stop here.
            if (roomNo == string.Empty)
            {
                ShowErrMsg("查詢不到對應房號");
                return;
            }

            // Loading goes ahead only after a card was taken, which means HtmlContent is non-empty
            // and InputCardNo still equals the recorded cardNo. Otherwise the entry is cleared and
            // the user is asked for a card.
            if (this.handCardModel.HtmlContent != "" && this.InputCardNo == this.cardNo)
            {
                // Service calls run on a pool thread. Adding to SourceItemType, SourceOldItems and
                // SourceItemDetail is allowed there because SyncCollections registered them, and
                // ShowErrMsg sends messages to the UI thread. The bool result lets UpdateOrderInfo
                // run only after a full load.
                var loaded = await Task.Run(() =>
                {
                    /// 認退單檢查
                    var GetRefundStatus = this.bca01Service.GetRefundStatus(roomNo, "BCA01");
                    // A non-empty message means the service failed, so data is not read in that
                    // case.
                    if (GetRefundStatus.message != string.Empty)
                    {
                        this.ShowErrMsg("發生錯誤: " + GetRefundStatus.message);
                        return false;
                    }

                    // An empty refund list ends the load before anything is added to the category
                    // list.
                    if (GetRefundStatus.data.Count() <= 0)
                    {
                        this.ShowErrMsg("房間沒有記錄");
                        return false;
                    }

                    //先塞一筆空白的商品分類到第一筆
                    this.SourceItemType.Add(new ItemTypeViewModel()
                    {
                        ItemId = "",
                        ItemName = "請選擇"
                    });

                    //再去取一次商品分類
                    var res = this.bca01Service.GetItemType(this.SelAreaId);
                    // The "請選擇" placeholder was added before this call, so it stays in
                    // SourceItemType even when the category lookup fails.
                    if (res.message != string.Empty)
                    {
                        this.ShowErrMsg("發生錯誤: " + res.message);
                        return false;
                    };

                    // 塞入下拉式選單
                    var logModel = res.data
                        .Select(i => new LogModel { Message = "加入至商品分類" + i.ItemName })
                        .ToList();
                    // Categories are sorted by Seq before being appended, which keeps the
                    // placeholder first because it was added earlier.
                    var categories = res.data
                        .Select(i => new ItemTypeViewModel()
                        {
                            ItemId = i.ItemId,
                            ItemName = i.ItemName,
                            Seq = i.Seq,
                        })
                        .ToList();
                    // One log call records every category message at once, instead of one call per
                    // category.
                    Serilogclass.WriteLog(logModel, "BCA01_加入商品分類");

                    var newcategories = categories.OrderBy(a => a.Seq);
                    newcategories.ToList().ForEach(a => this.SourceItemType.Add(a));

                    // Replacing Data means that RefundOrder later searches only the grouped old
                    // order rows built below.
                    this.Data = new List<ItemDetailViewModel>();

                    // 塞入舊單查詢到的商品
                    var logMsg = "";
                    foreach (var itemGroup in GetRefundStatus.data)
                    {
                        // Rows with the same ItemNo share one ItemDetailViewModel, and the first
                        // such row supplies its price (RealCost), quantity, type and Seq.
                        var itemByNo = this.Data.FirstOrDefault(i => i.ItemNo == itemGroup.ItemNo);

                        if (itemByNo == null)
                        {
                            itemByNo = new ItemDetailViewModel()
                            {
                                ItemId = itemGroup.ItemPriceid,
                                ItemNo = itemGroup.ItemNo,
                                ItemName = itemGroup.ItemName,
                                ItemTypeName = itemGroup.ItemTypeName,
                                PluNo = itemGroup.PluNo,
                                Qty = itemGroup.Qty,
                                SalePrice = itemGroup.RealCost,
                                AreaId = this.SelAreaId,
                                Seq = itemGroup.Seq,
                                TypeId = itemGroup.ItemType
                            };

                            this.Data.Add(itemByNo);
                            logMsg = "加入至已訂商品品項1 - " + itemByNo.ItemNo;
                            Serilogclass.WriteLog(logMsg, "BCA01_已訂商品品項1加入");
                        }

                        // 每一筆應答都列入該商品的已訂商品品項
                        {
                            // Within one item, order lines are keyed by ItemPriceid. A new line
                            // starts with CanRefundQty set to the row's RefundQty and RefundQty 0,
                            // and a repeated ItemPriceid adds its RefundQty to RefundQty. For
                            // example, rows (A, P1, 1) then (A, P1, 2) give one line with
                            // CanRefundQty 1 and RefundQty 2.
                            var orderItem = itemByNo.OrderItems.FirstOrDefault(oi => oi.ItemId == itemGroup.ItemPriceid);
                            if (orderItem == null)
                            {
                                itemByNo.OrderItems.Add(new OrderItemViewModel()
                                {
                                    ItemId = itemGroup.ItemPriceid,
                                    ItemName = itemGroup.ItemName,
                                    OrderId = itemGroup.OrderId1,
                                    AreaId = this.SelAreaId,
                                    CanRefundQty = itemGroup.RefundQty,
                                    IsJoin = itemGroup.IsJoin,
                                    IsCombo = itemGroup.IsCombo,
                                    MainItemPriceId = itemGroup.MainItemPriceId,
                                    Memo = itemGroup.Memo,
                                    Price = itemGroup.SalePrice,
                                    PluNo = itemGroup.PluNo,
                                    Qty = itemGroup.Qty,
                                    RefundQty = 0,
                                    SettleType = itemGroup.SettleType,
                                    TrnDate = itemGroup.TrnDate,
                                    Seq = itemGroup.Seq,
                                });

                                logMsg = "商品 - " + itemByNo.ItemNo + ", 已訂商品品項 - " + itemGroup.ItemPriceid;
                                Serilogclass.WriteLog(logMsg, "BCA01_已訂商品品項加入");
                            }
                            else
                            {
                                orderItem.RefundQty += itemGroup.RefundQty;

                                logMsg = "修改商品 - " + itemByNo.ItemNo + ", 已訂商品 - " + itemGroup.ItemPriceid + ", RefundQty總數為 - " + orderItem.RefundQty;
                                Serilogclass.WriteLog(logMsg, "BCA01_已訂商品RefundQty修改");
                            }
                        }

                        // The combo flag is recomputed after every row, so its final value
                        // reflects all rows. An item with only price id P1 ends as a single item,
                        // while one with both P1 and P2 ends as a combo.
                        var item = this.Data.Where(a => a.ItemNo == itemGroup.ItemNo).FirstOrDefault();
                        if (item.OrderItems.Count == 1)
                        {
                            item.IsCombo = false;
                            logMsg = "商品 - " + item.ItemNo + ", 改為單品";
                            Serilogclass.WriteLog(logMsg, "BCA01_商品單品");
                        }
                        else
                        {
                            item.IsCombo = true;
                            logMsg = "商品 - " + item.ItemNo + ", 改為Combo品";
                            Serilogclass.WriteLog(logMsg, "BCA01_商品Combo品");
                        }
                    }

                    // 每一筆帶上應答中該商品的訂單號、可認退數量 (該商品各筆應答的 RefundQty 之和)、卡號與房號
                    this.Data.ForEach((ai) => { this.SourceOldItems.Add(new OrderItemViewModel() { orderModel = GetRefundStatus.data.First(r => r.ItemNo == ai.ItemNo), CanRefundQty = GetRefundStatus.data.Where(r => r.ItemNo == ai.ItemNo && r.ItemPriceid == ai.ItemId).Sum(r => r.RefundQty), PluNo = ai.PluNo, ItemId = ai.ItemId, ItemName = ai.ItemName, Price = ai.SalePrice, RefundQty = 0, SelListVal = 0, TypeId = ai.TypeId }); });
                    // The line above sums RefundQty only over rows that match both the ItemNo and
                    // the group's first ItemPriceid. For example, rows (A, P1, 1), (A, P1, 2) and
                    // (A, P2, 4) give CanRefundQty 3. This line adds a display copy of each item
                    // to the item list. Both lists are appended to, not cleared.
                    this.Data.ForEach((ai) => { this.SourceItemDetail.Add(new ItemDetailViewModel() { PluNo = ai.PluNo, ItemId = ai.ItemId, ItemName = ai.ItemName, SalePrice = ai.SalePrice, TypeId = ai.TypeId }); });

                    logMsg = "是否顯示新單商品列表 - " + this.IsShowNewOrderItem;
                    Serilogclass.WriteLog(logMsg, "BCA01_是否顯示新單商品列表");
                    logMsg = "是否顯示舊單商品列表 - " + this.IsShowOldOrderItem;
                    Serilogclass.WriteLog(logMsg, "BCA01_是否顯示舊單商品列表");

                    // "2" is reset to "0" so that AddNewOrder and RefundOrder can later move it to
                    // "1". The old list changes from "2" to "1" so that it shows.
                    if (this.IsShowNewOrderItem == "2")
                    {
                        // 先鎖起來，不可以再送新單
                        this.IsShowNewOrderItem = "0";
                    }

                    //是否顯示舊單列表
                    if (this.IsShowOldOrderItem == "2")
                    {
                        this.IsShowOldOrderItem = "1";
                    }
                    logMsg = "是否顯示舊單商品列表 - " + this.IsShowOldOrderItem;
                    Serilogclass.WriteLog(logMsg, "BCA01_是否顯示舊單商品列表");

                    //是否顯示新單按鈕
                    this.IsShowSaveButton = "0";
                    // The save button stays hidden until AddNewOrder or RefundOrder sets it to
                    // "1".
                    logMsg = "是否顯示新單按鈕 - " + this.IsShowSaveButton;
                    Serilogclass.WriteLog(logMsg, "BCA01_是否顯示新單按鈕");

                    return true;
                });

                // 在界面線程上把卡號記到舊單
                if (loaded)
                {
                    // After the await this runs back on the calling thread. Passing roomNo makes
                    // UpdateOrderInfo skip its own room lookup and record the card on the old
                    // order with cardUid "0".
                    this.UpdateOrderInfo(this.InputCardNo, "0", roomNo);
                }
            }
            else
            {
                this.InputCardNo = "";
                this.ShowErrMsg("請輸入卡號");
            }
        }

        /// <summary>
        /// 輸入房號時，輸入卡號狀態轉變
        /// </summary>
        private async void OnSubmitInputRoomFunc(object obj)
        {
            // Looks up the typed room and takes the first card listed for it as the current card.
            // A status other than I, BD or DD only shows a message; the method stops only when no
            // card is listed.
            await Task.Run(() =>
            {
                var commonService = new BCA01Service();
                var req = new GetRoomStatusReq();

                // 查詢房號
                req.roomno = this.InputRoomNo;
                var roomStatus = commonService.GetRoomStatus(req);

                if (roomStatus.message != "")
                {
                    this.ShowErrMsg("發生錯誤: " + roomStatus.message);
                    return;
                }

                // 判斷房間狀態
                //  - I : 已入住
                //  - BD : 在客預抵
                //  - DD : 已有限定時間的預抵
                if (roomStatus.data.roomStatus != "I" && roomStatus.data.roomStatus != "BD" && roomStatus.data.roomStatus != "DD")
                {
                    this.ShowErrMsg("查詢不到入住資料，請先確認房間狀況");
                }

                if (roomStatus.data.cardInfo.Count <= 0)
                {
                    this.ShowErrMsg("查詢不到工作卡資料，請先確認房間狀況");
                    return;
                }

                // 顯示卡號
                this.InputCardNo = roomStatus.data.cardInfo[0].CardNo;
                // Records the card as taken, so the next submit or load sees HtmlContent and
                // CardNo set.
                this.TakeInputCard();
            });
        }

        /// <summary>
        /// 房號submit
        /// </summary>
        /// <param name="obj"></param>
        private async void OnSubmitRoomFunc(object obj)
        {
            // Works like OnSubmitInputRoomFunc, except that the room is taken from Remark in
            // manual mode and from InputRoomNo in card mode.
            await Task.Run(() =>
            {
                var commonService = new BCA01Service();
                var req = new GetRoomStatusReq();

                // IsVisKfRoom is "Visible" exactly when IsCardMode is false, which is the manual
                // mode set up by the constructor's kfRoomNo.
                if (IsVisKfRoom == "Visible")
                {
                    req.roomno = this.Remark;
                }
                else
                {
                    req.roomno = this.InputRoomNo;
                }

                var roomStatus = commonService.GetRoomStatus(req);
                if (roomStatus.message != "")
                {
                    this.ShowErrMsg("發生錯誤: " + roomStatus.message);
                    return;
                }

                // 判斷房間狀態
                //  - I : 已入住
                //  - BD : 在客預抵
                //  - DD : 已有限定時間的預抵
                if (roomStatus.data.roomStatus != "I" && roomStatus.data.roomStatus != "BD" && roomStatus.data.roomStatus != "DD")
                {
                    this.ShowErrMsg("查詢不到入住資料，請先確認房間狀況");
                }

                if (roomStatus.data.cardInfo.Count <= 0)
                {
                    this.ShowErrMsg("查詢不到工作卡資料，請先確認房間狀況");
                    return;
                }

                // When a room has several cards, only the first one listed is used.
                var cardNo = roomStatus.data.cardInfo[0].CardNo;

                this.InputCardNo = cardNo;
                this.TakeInputCard();
            });
        }

        /// <summary>
        /// 輸入完商品碼
        /// </summary>
        /// <param name="obj"></param>
        public void OnPluChangedFunc(object obj)
        {
            // OrderViewModel is an alias for this class, so the bound argument must be a view
            // model of this type, or the cast throws. When InputArea is "PLU" the PLU box is read;
            // any other area reads the search box.
            var orderObj = (OrderViewModel)obj;
            string barCode = (orderObj.InputArea == "PLU") ? orderObj.InputPLU : orderObj.InputSearch;

            // 商品碼與貨號都由服務器查詢商品, 查到的商品加入新單
            this.SearchByBarCode(barCode);

            // These fields are reset right away. UpdateItemList is not awaited, so its results can
            // arrive after the boxes are already cleared and the input area is back on PLU.
            this.InputArea = "PLU";
            this.InputSearch = string.Empty;
            this.InputPLU = string.Empty;
        }

        /// <summary>
        /// 由BarCode搜尋商品列表
        /// </summary>
        /// <param name="barCode"></param>
        public void SearchByBarCode(string barCode)
        {
            // IsEmpty treats null, empty and whitespace-only codes the same way.
            if (this.IsEmpty(barCode))
            {
                this.ShowErrMsg("條碼輸入錯誤，請確認是否輸入正確的條碼");
                return;
            }

            //如果searchNo不為空值的話，就會去捉取發送內容
            var itemSearchLog = "商品貨號 - " + barCode;
            var proMode = 2;
            // CommonEvtSearchItem passes the code straight to OnReceiveSearchItemByScanCode, which
            // calls UpdateItemList with it. There the first match is added to the new order.
            this.CommonEvtSearchItem(barCode, proMode, "", this.OnReceiveSearchItemByScanCode);
            Serilogclass.WriteLog(itemSearchLog, "BCA01_商品查詢");
        }

        /// <summary>
        /// 更新該營業廳的商品分類列表
        /// </summary>
        /// <param name="selAreaId"></param>
        public async void UpdateItemTypeList(string selAreaId)
        {
            // This local list, not the Data field, collects the placeholder and the categories on
            // the pool thread. They are appended to SourceItemType after the await, sorted by Seq.
            var Data = new List<ItemTypeViewModel>();

            // 連線至服務器
            await Task.Run(() =>
            {
                //先塞一筆空白的商品分類到第一筆
                Data.Add(new ItemTypeViewModel()
                {
                    ItemId = "",
                    ItemName = "請選擇"
                });

                //再去取一次商品分類
                this.ShowLoading(-1);
                // Each service call is wrapped in ShowLoading/HideLoading, so the loading
                // indicator is already closed before the error check.
                var res = this.bca01Service.GetItemType(selAreaId);
                this.HideLoading();

                // On failure only the lambda returns, so the placeholder is still appended to
                // SourceItemType after the await.
                if (res.message != string.Empty)
                {
                    this.ShowErrMsg("發生錯誤: " + res.message);
                    return;
                }

                // 塞入下拉式選單
                var logMsg = "";
                res.data.ForEach((i) =>
                {
                    Data.Add(new ItemTypeViewModel()
                    {
                        ItemId = i.ItemId,
                        ItemName = i.ItemName,
                        Seq = i.Seq,
                    });

                    logMsg = "加入至商品分類 - " + i.ItemName;
                    Serilogclass.WriteLog(logMsg, "BCA01_加入商品分類");
                });
            });

            // SourceItemType is appended to and never cleared here, so calling this again adds
            // another placeholder and another set of categories.
            var filterData = Data.OrderBy(a => a.Seq);
            filterData.ToList().ForEach(a => this.SourceItemType.Add(a));
        }

        /// <summary>
        /// 商品index列表
        /// </summary>
        /// <param name="selAreaId"></param>
        /// <param name="typeId"></param>
        /// <param name="firstCode"></param>
        /// <param name="barCode"></param>
        public async void UpdateItemList(string selAreaId, string typeId, string firstCode, string barCode = null)
        {
            // 連Server取得商品列表
            var srResult = new ServiceResult<List<ItemDetailViewModel>>();

            // srResult starts as an empty result and is replaced inside the task. Errors are shown
            // there, and the checks after the await stop processing.
            await Task.Run(() =>
            {
                srResult = this.bca01Service.GetItemList(selAreaId, typeId, firstCode, barCode);
                if (srResult.message != "")
                {
                    this.ShowErrMsg("發生錯誤: " + srResult.message);
                    return;
                }
            });

            // A null data list is treated like an error, so no items are added.
            if (srResult.message != "" || srResult.data == null)
            {
                return;
            }

            // 塞入列表
            this.Data = new List<ItemDetailViewModel>();

            var logMsg = "";
            // For a barcode search every result is kept. For a list fill (barCode null), a product
            // is skipped when a new order line already has its PluNo as ItemCode.
            foreach (var item in srResult.data)
            {
                if (barCode != null)
                {
                    // ItemNo is set to the ItemId here, unlike the old order path, where ItemNo
                    // comes from the order row.
                    this.Data.Add(new ItemDetailViewModel()
                    {
                        ItemId = item.ItemId,
                        ItemNo = item.ItemId,
                        PluNo = item.PluNo,
                        ItemName = item.ItemName,
                        SalePrice = item.SalePrice,
                        TypeId = item.TypeId,
                        Seq = item.Seq
                    });

                    logMsg = "加入商品 - " + item.PluNo;
                    Serilogclass.WriteLog(logMsg, "BCA01_加入商品");
                }
                else
                {
                    if (this.SourceNewItems.Where(a => a.ItemCode == item.PluNo).Count() == 0)
                    {
                        this.Data.Add(new ItemDetailViewModel()
                        {
                            ItemId = item.ItemId,
                            ItemNo = item.ItemId,
                            PluNo = item.PluNo,
                            ItemName = item.ItemName,
                            SalePrice = item.SalePrice,
                            TypeId = item.TypeId,
                            Seq = item.Seq
                        });

                        logMsg = "加入商品 - " + item.PluNo;
                        Serilogclass.WriteLog(logMsg, "BCA01_加入商品");
                    }
                }
            }

            // With a barcode, no result gives an error. Otherwise all results are added to the
            // item list and the first one is ordered with quantity 1. For example, two matches are
            // both listed, but only the first is added to the new order.
            if (barCode != null)
            {
                if (this.Data.Count == 0)
                {
                    this.ShowErrMsg("查無此商品，請確認此商品是否為該業務場所資料");
                }
                else
                {
                    var logItemMsg = "";
                    this.Data.ForEach((data) =>
                    {
                        this.SourceItemDetail.Add(data);
                        logItemMsg = "加入商品明細 - " + data.PluNo;
                        Serilogclass.WriteLog(logItemMsg, "BCA01_加入商品明細");
                    });

                    // 查到的商品以一份加入新單
                    this.Data[0].Qty = 1;
                    // AddNewOrder looks the item up in SourceItemDetail by ItemId, which the loop
                    // above has just filled.
                    this.AddNewOrder(this.Data[0]);
                }
            }
            else
            {
                this.Data.ForEach((data) =>
                {
                    this.SourceItemDetail.Add(data);
                });
            }
        }

        /// <summary>
        ///  增加新單的產品
        /// </summary>
        /// <param name="itemDetail"></param>
        public void AddNewOrder(ItemDetailViewModel itemDetail)
        {
            // Looks up the detail by ItemId. If it is not found, nothing is added, but the
            // rounding and the flag updates below still run.
            var billIfram = itemDetail.ItemId;
            var item = this.SourceItemDetail.Where(e => e.ItemId == billIfram).FirstOrDefault();

            var logMsg = "";
            if (item != null)
            {
                // An empty action invoked at ContextIdle makes the dispatcher first process
                // waiting operations of higher priority, so earlier UI updates are handled before
                // the order line changes.
                Application.Current.Dispatcher.Invoke(new Action(delegate { }), System.Windows.Threading.DispatcherPriority.ContextIdle);

                var newOrder = new ItemViewModel() { ItemCode = item.ItemId, ItemName = item.ItemName, SalePrice = item.SalePrice, Qty = itemDetail.Qty };
                var oldOrder = this.SourceNewItems.Where(d => d.ItemCode == item.ItemId).FirstOrDefault();
                if (oldOrder == null)
                {
                    this.SourceNewItems.Add(newOrder);
                    logMsg = "商品 - " + item.PluNo + ", 加入至已訂商品品項";
                    Serilogclass.WriteLog(logMsg, "BCA01_已訂商品品項加入");

                    // A new line adds price × quantity to the running total.
                    this.TotalAmount += newOrder.SalePrice * itemDetail.Qty;
                }
                else
                {
                    // For an existing line the quantity is replaced, not added. With a price of
                    // 50, a line going from 2 to 3 subtracts 100 and adds 150, a net change of
                    // +50.
                    this.TotalAmount -= (oldOrder.SalePrice * oldOrder.Qty);
                    oldOrder.Qty = newOrder.Qty;
                    this.TotalAmount += (oldOrder.SalePrice * itemDetail.Qty);
                }
            }

            // 金額四捨五入
            this.TotalAmount = Math.Round(this.TotalAmount, 0, MidpointRounding.AwayFromZero);

            // The new list is shown only when the flag is still "0" and a card has been taken; "2"
            // stays hidden.
            if ((this.handCardModel.HtmlContent != "" && this.InputCardNo == this.cardNo) && this.IsShowNewOrderItem == "0")
            {
                // 顯示新商品列表
                this.IsShowNewOrderItem = "1";
            }

            // 可儲存了
            this.IsShowSaveButton = "1";
        }

        /// <summary>
        /// 認退單新增商品
        /// </summary>
        /// <param name="orderDetail"></param>
        public void RefundOrder(OrderItemViewModel orderDetail)
        {
            // The refund amount is added to OldTotalAmount and subtracted from TotalAmount, and
            // each is rounded to a whole number away from zero. With a price of 35.5 and 1
            // refunded, OldTotalAmount goes from 0 to 36 and TotalAmount goes from 0 to -36.
            var oldOrder = new ItemViewModel() { ItemCode = orderDetail.ItemId, ItemName = orderDetail.ItemName, SalePrice = orderDetail.Price, Qty = orderDetail.RefundQty };
            this.OldTotalAmount += oldOrder.SalePrice * orderDetail.RefundQty;
            this.OldTotalAmount = Math.Round(this.OldTotalAmount, 0, MidpointRounding.AwayFromZero);

            this.TotalAmount -= (oldOrder.SalePrice * orderDetail.RefundQty);

            this.TotalAmount = Math.Round(this.TotalAmount, 0, MidpointRounding.AwayFromZero);

            this.IsShowSaveButton = "1";

            // isOpen records whether a new order line already has this ItemId. If so, the refunded
            // quantity is added to it; if not, a line is created from Data below.
            var isOpen = false;
            foreach (var item in this.SourceNewItems)
            {
                if (item.ItemCode == orderDetail.ItemId)
                {
                    item.Qty += orderDetail.RefundQty;
                    isOpen = true;
                }
            }

            // The old list is always set to show. The new list is switched from "0" to "1", and
            // any other value is left as it is.
            if (this.IsShowNewOrderItem == "0")
            {
                //會進來的狀態，都是認退單，所以會兩種都打開
                this.IsShowOldOrderItem = "1";
                this.IsShowNewOrderItem = "1";
            }
            else
            {
                //會進來的狀態，都是認退單，所以會兩種都打開
                this.IsShowOldOrderItem = "1";
            }

            if (!isOpen)
            {
                var billIfram = orderDetail.ItemId;
                // Finds the grouped old item whose order lines contain this price id. The new line
                // uses the group's ItemNo and SalePrice, and it is added only if no line with that
                // ItemNo exists yet.
                var item = Data.Where(e => e.OrderItems.Where(a => a.ItemId == billIfram).Count() > 0).FirstOrDefault();
                if (item != null)
                {
                    var newOrder = new ItemViewModel() { ItemCode = item.ItemNo, ItemName = item.ItemName, SalePrice = item.SalePrice, Qty = orderDetail.RefundQty };
                    var order = this.SourceNewItems.Where(d => d.ItemCode == item.ItemNo).Count();
                    if (order == 0)
                    {
                        this.SourceNewItems.Add(newOrder);
                    }
                }
            }
        }

        /// <summary>
        /// 如果客房，會反查關聯房號，取出加總餐飲費用，其他分類會需要再重新查詢
        /// </summary>
        /// <param name="cardNo"></param>
        /// <param name="cardUid"></param>
        /// <param name="roomNo"></param>
        public async void UpdateOrderInfo(string cardNo, string cardUid, string roomNo = null)
        {
            // Buttons stay disabled until the whole task finishes, including the early return on a
            // service error, because that return only leaves the lambda.
            this.IsBtnEnabled = false;
            await Task.Run(() =>
            {
                var message = "進度 - 0%";
                this.UpdateProgressMsg(message);
                Serilogclass.WriteLog(message, "BCA01_進度");

                Thread.Sleep(1000);

                var commonService = new CommonService();
                // A room passed in skips the lookup. Without one, either the room stays empty or
                // it is read from InputRoomNo's room status.
                if (roomNo == null)
                {
                    var req = new GetRoomStatusReq();
                    //快速入住只確認工作卡號
                    if (this.handCardModel.HtmlContent == null || this.handCardModel.HtmlContent == "" && this.InputCardNo == this.cardNo)
                    {
                        roomNo = "";
                        //戶務輸入
                    }
                    else
                    {
                        req.roomno = this.InputRoomNo;

                        // Status problems only show messages here. The room number and the first
                        // listed card are still read from the returned data.
                        var roomStatus = commonService.GetRoomStatus(req);
                        if (roomStatus.message != "")
                        {
                            this.ShowErrMsg("發生錯誤: " + roomStatus.message);
                        }

                        // 判斷房間狀態
                        //  - I : 已入住
                        //  - BD : 在客預抵
                        //  - DD : 已有限定時間的預抵
                        if (roomStatus.data.roomStatus != "I" && roomStatus.data.roomStatus != "BD" && roomStatus.data.roomStatus != "DD")
                        {
                            this.ShowErrMsg("查詢不到入住資料，請先確認房間狀況");
                        }

                        roomNo = roomStatus.data.roomNo;

                        if (this.InputCardNo != roomStatus.data.cardInfo[0].CardNo && this.InputRoomNo != "")
                        {
                            this.ShowErrMsg("入住資料卡號與輸入卡號不相同，請重新確認");
                        }
                    }
                }

                // Only the stored-procedure command is sent. The aryUpd list is created but stays
                // empty for this update.
                List<SqlParameter> param = new List<SqlParameter>();

                var req1 = new BatchUpdateOrderModel();
                //設定表單資訊
                req1.aryUpd = new List<BatchUpdateOrderModel.OrderTemp>();

                message = "進度 - 50%";
                this.UpdateProgressMsg(message);
                Serilogclass.WriteLog(message, "BCA01_進度");

                //設定舊單cardNo_cardUid, 有帶有舊單的話，代表卡號資料以舊單為準，新單修改為舊單資料
                param.Clear();
                // The card number and UID are paired with the order id, and the card data on that
                // order changes to this card.
                param.Add(new SqlParameter("cardNo", cardNo));
                param.Add(new SqlParameter("cardUid", cardUid));
                // Uses the selected old line if there is one, otherwise the first old line, and
                // null when the old list is empty.
                param.Add(new SqlParameter("orderId1", (this.SelectOldItem ?? this.SourceOldItems.FirstOrDefault())?.OrderId));
                param.Add(new SqlParameter("pNo", roomNo));
                param.Add(new SqlParameter("seqNo", 0));
                param.Add(new SqlParameter("transDate", DateTime.Now.ToString("yyyyMMdd")));
                param.Add(new SqlParameter("transTime", DateTime.Now.ToString("HHmmss")));
                param.Add(new SqlParameter("reMark", 1));

                // Tool.GetProc builds the command text from the procedure name and the parameters,
                // and that text is sent to the service in req1.sqlCmd.
                var sqlCmd = Tool.GetProc("[dbo].[Sp_BatchUpdateOrderCard]", param);
                message = "進度 - 80%";
                this.UpdateProgressMsg(message);
                Serilogclass.WriteLog(message, "BCA01_進度");

                req1.sqlCmd = sqlCmd;
                var response = commonService.Call(s => s.BatchUpdateOrder(req1));

                if (response.message != "")
                {
                    message = "發生錯誤: " + response.message;
                    this.ShowErrMsg(message);
                    return;
                }

                message = "進度 - 100%";
                this.UpdateProgressMsg(message);
                Serilogclass.WriteLog(message, "BCA01_進度");

                Thread.Sleep(1000);

                // Manual mode closes the whole window through CloseForm, which uses the
                // dispatcher. Card mode only closes the dialog host.
                if (this.IsVisRoomCons == "Visible")
                {
                    this.CloseForm();
                }
                else
                {
                    this._dialogHost.CloseDialogCommand.Execute(null, null);
                }
            });

            // Runs after the task, whether it succeeded or returned early.
            this.IsBtnEnabled = true;
        }

        /// <summary>
        /// 重印入住單
        /// </summary>
        /// <param name="orderId"></param>
        public async void RePrintOrderList(string orderId)
        {
            // A null order id does nothing; any other id is sent to the reprint service on a pool
            // thread.
            if (orderId != null)
            {
                await Task.Run(() =>
                {
                    this.AddLog("重印工作卡");
                    var res = this.bca01Service.Call(s => s.PrintRePrintOrderList("补打 " + orderId, new { orderId }));
                    if (res.message != string.Empty)
                    {
                        this.ShowErrMsg("發生錯誤: " + res.message);
                    }
                });
            }
        }

        /// <summary>
        /// 共用錯誤訊息，當前端有任何問題會跳出此錯誤訊息顯示
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg)
        {
            // Invoke runs the body on the UI thread and blocks the caller until it finishes, so
            // this can be called from inside Task.Run lambdas. The message is logged, set as a red
            // status and queued on the snackbar with a close action that has an empty handler.
            Application.Current.Dispatcher.Invoke(new Action(delegate
            {
                this.AddLog(msg);
                this.UpdateStatusMsg(msg, "Error");
                Serilogclass.WriteLog(msg, "BCA01_輸出錯誤訊息");
                this.snackbar.MessageQueue.Enqueue(msg, "關閉", new Action(() => { }));
            }
            ), System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        /// <summary>
        /// 關閉視窗
        /// </summary>
        /// <param name="obj"></param>
        public void OnCancelFunc(object obj)
        {
            // Cancelling resets the screen, which also closes any open card dialog.
            this.Reset();
            Serilogclass.WriteLog(" ", "BCA01_關閉");
        }

        /// <summary>
        /// 初始化參數，所有商品列表、最後完成時間清除
        /// </summary>
        public void Reset()
        {
            // 清除文字訊息
            this.InputCardNo = "";
            // Clears the entries and returns the status colour to white for the next customer.
            this.InputPLU = "";
            this.InputRoomNo = "";
            this.StatusColor = Brushes.White;
            this.handCardModel.ErrMsg = "";

            // 下一位客人: 新單、舊單列表都回到尚未加入
            this.IsShowNewOrderItem = "0";
            // These are set just before the checks below, so both conditions are always true and
            // both lists are always cleared.
            this.IsShowOldOrderItem = "2";

            // 如果還沒加入新商品，還有重新清除
            if (this.IsShowNewOrderItem == "0" || this.IsShowNewOrderItem == "2")
            {
                // 清空選單
                this.SourceNewItems.Clear();
            }

            // 如果還沒加入舊商品，還有重新清除
            if (this.IsShowOldOrderItem == "2")
            {
                // 清空選單
                this.SourceOldItems.Clear();
                // Clears the selection and the new and running totals together with the old list.
                this.SelectOldItem = null;
                this.NewTotalAmount = 0;
                this.TotalAmount = 0;

            }

            // 關閉select卡片視窗
            if (this._dialogHost != null)
            {
                // _dialogHost is set once in its initializer and has no setter, so this close
                // always runs.
                this._dialogHost.CloseDialogCommand.Execute(null, null);
            }
        }

        /// <summary>
        /// Builds one update entry for the selected old line and one for each price-changed old
        /// line. Union removes duplicates, so a selected line that was also repriced appears once.
        /// Each entry carries the current date and time, price and staff code. It is called only
        /// when SelectOldItem is set.
        /// </summary>
        private BatchUpdateOrderModel CreateBatchUpdateOrderModel()
        {
            return new BatchUpdateOrderModel()
            {
                // 選中的舊單, 與每一筆改過價的舊單 (新單價與授權人)
                aryUpd = new[] { this.SelectOldItem }.Union(this.PriceChangedItems).Select(o =>
                        new BatchUpdateOrderModel.OrderTemp
                        {
                            TransDate = DateTime.Now.ToString("yyyyMMdd"),
                            TransTime = DateTime.Now.ToString("HHmmss"),
                            ReMark = "1",
                            OrderId = o.OrderId,
                            Price = o.Price,
                            StaffCode = o.orderModel.staffCode
                        }).ToList()
            };
        }

        /// <summary>
        /// 改過價的舊單 (計價方式 3)
        /// </summary>
        private List<OrderItemViewModel> PriceChangedItems => this.SourceOldItems.Where(o => o.orderModel.calculateTypeList.Any(c => c.calculateType == 3)).ToList();

        /// <summary>
        /// 送出資料，判斷資料由IsShowOldOrderItem判斷欄位是否要加上舊單的明細
        /// </summary>
        public async void OnSubmitFunc(object obj)
        {
            // Submitting needs a taken card that matches the recorded one, plus new items or
            // repriced old lines. If none of that is true, the else branch chooses an error
            // message.
            if (this.InputCardNo != "" && this.InputCardNo == this.cardNo && (this.SourceNewItems.Count > 0 || this.PriceChangedItems.Count > 0))
            {
                // 只改了舊單的價格時, 變更的是改過價的舊單
                this.SelectOldItem = this.SelectOldItem ?? this.PriceChangedItems.FirstOrDefault();
                // When only prices were changed, the first repriced line becomes the selected old
                // order, so the update branch below is used.
                this.IsBtnEnabled = false;
                await Task.Run(() =>
                {
                    var message = "進度 - 0%";
                    this.UpdateProgressMsg(message);
                    Serilogclass.WriteLog(message, "BCA01_進度");

                    // 工作卡號
                    var workNo = this.InputCardNo;

                    // 房號
                    var roomNo = this.InputRoomNo;

                    // 訂單號
                    string orderId = null;

                    var sqlCmd = "";

                    var commonService = new CommonService();

                    // 房號
                    if (this.handCardModel.HtmlContent != "" && this.IsEmpty(roomNo))
                    {
                        // The room is looked up by the recorded hand card (cardNo), and the room
                        // number from it replaces the empty InputRoomNo.
                        var roomStatus = commonService.GetRoomStatus(this.cardNo);
                        if (roomStatus.message != "")
                        {
                            this.ShowErrMsg("發生錯誤： " + roomStatus.message);

                            message = "發生錯誤 - " + roomStatus.message;
                            Serilogclass.WriteLog(message, "BCA01");

                            this.IsBtnEnabled = true;

                            return;
                        }

                        roomNo = roomStatus.data.roomNo;

                        // The card mismatch stops the submit only when a room was typed.
                        if (this.InputCardNo != roomStatus.data.cardInfo[0].CardNo && this.IsEmpty(this.InputRoomNo) == false)
                        {
                            this.ShowErrMsg("入住資料卡號與輸入卡號不相同，請重新確認");

                            message = "入住資料卡號與輸入卡號不相同，請重新確認";
                            Serilogclass.WriteLog(message, "BCA01");

                            this.IsBtnEnabled = true;

                            return;
                        }
                    }
                    else if (this.InputRoomNo == "")
                    {
                        //戶務輸入，但是是認退單狀態
                        //無需抓取工作卡號與入住狀況

                        //工作卡號設定

                        if (this.InputCardNo == "" && this.SelectOldItem != null /*如果工作卡為空的話，但是有舊單，則代表工作卡號要用舊單號碼*/)
                        {
                            this.InputCardNo = this.SelectOldItem.CardNO;
                        }
                    }

                    // With an old order, the room, card and order id all come from that order
                    // instead of from the typed values.
                    if (this.SelectOldItem != null)
                    {
                        roomNo = this.SelectOldItem.RoomNo;
                        workNo = this.SelectOldItem.CardNO;
                        orderId = this.SelectOldItem.OrderId;

                        //變更訂單
                        this.AddLog("變更訂單");

                        this.ShowLoading(-1);

                        // Sends the batch entries with a refund (RF) update command for the old
                        // order's card and room. Only after this succeeds are the new items
                        // merged.
                        var req1 = this.CreateBatchUpdateOrderModel();
                        sqlCmd = Tool.GetProc("[dbo].[Sp_BatchUpdateOrder]",
                            new SqlParameter("seq", "0;1"),
                            new SqlParameter("aryItem", "null"),
                            new SqlParameter("transDate", DateTime.Now.ToString("yyyyMMdd HHmmss")),
                            new SqlParameter("transCode", "RF"),
                            new SqlParameter("cardNo", this.SelectOldItem.CardNO),
                            new SqlParameter("cardUid", this.SelectOldItem.CardUid),
                            new SqlParameter("roomNo", roomNo),
                            new SqlParameter("EmpNo", "BCA01"),
                            new SqlParameter("posNo", "0"));
                        req1.sqlCmd = sqlCmd;
                        // Call wraps the service method; a non-empty message means failure and
                        // ends the submit.
                        var response = commonService.Call(s => s.BatchUpdateOrder(req1));
                        this.HideLoading();

                        if (response.message != "")
                        {
                            this.ShowErrMsg("發生錯誤：" + response.message);
                            Serilogclass.WriteLog(response.message, "BCA01_發生錯誤");

                            this.IsBtnEnabled = true;

                            return;
                        }

                        // 納入訂單
                        foreach (var item in this.SourceNewItems)
                        {
                            // Each new line with a positive quantity is merged into the old order.
                            // The first failure stops the loop, and the remaining lines are not
                            // sent.
                            if (item.Qty > 0)
                            {
                                this.ShowLoading(-1);
                                var response1 = commonService.EvtMergeOrder(orderId, item.ItemCode, item.Qty, item);
                                this.HideLoading();

                                if (response1.message != "")
                                {
                                    this.ShowErrMsg("發生錯誤： " + response1.message);
                                    Serilogclass.WriteLog(response1.message, "BCA01_發生錯誤");

                                    this.IsBtnEnabled = true;

                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // 建立訂單
                        this.AddLog("建立訂單");

                        // With no old order, a new RF order is created for the typed card and the
                        // UID from the last card read. Its id is taken from response.data before
                        // the message is checked.
                        this.ShowLoading(-1);
                        var response = commonService.OrderInsert(this.SelAreaId, this.SelAreaName, "BCA01", mode: "RF", pNo: roomNo, cardNo: this.InputCardNo, cardUid: this.CardData.CardUid);
                        this.HideLoading();

                        orderId = response.data;

                        if (response.message != "")
                        {
                            this.ShowErrMsg("發生錯誤： " + response.message);
                            Serilogclass.WriteLog(response.message, "BCA01_發生錯誤");

                            this.IsBtnEnabled = true;

                            return;
                        }

                        // 產記錄
                        this.AddLog("產生記錄 - " + this.InputCardNo);

                        // 即將機器正確清空工作卡，否則會有感應過度問題
                        this.NextStep("resetCard|" + this.handCardModel.HtmlContent, 100);
                    }

                    // 納入訂單 (變更舊單時已納入)
                    foreach (var item in this.SourceNewItems)
                    {
                        // The SelectOldItem check keeps lines already merged in the old order
                        // branch from being sent twice. New orders use EvtMergeOrderII with the
                        // work card number.
                        if (item.Qty > 0 && this.SelectOldItem == null)
                        {
                            this.AddLog("納入訂單");

                            this.ShowLoading(-1);
                            var response1 = commonService.EvtMergeOrderII(orderId, item.ItemCode, item.Qty, workNo, item);
                            this.HideLoading();

                            if (response1.message != "")
                            {
                                this.ShowErrMsg("發生錯誤： " + response1.message);
                                Serilogclass.WriteLog(response1.message, "BCA01_發生錯誤");

                                this.IsBtnEnabled = true;

                                return;
                            }
                        }
                    }

                    // NextStep("next") runs Reset on the UI thread after the order is complete.
                    this.UpdateStatusMsg("結帳完成");
                    Serilogclass.WriteLog("結帳完成: " + orderId, "BCA01_結帳完成");

                    this.NextStep("next");
                });

                // Buttons are enabled again after the task, even when it returned early.
                this.IsBtnEnabled = true;
            }
            else
            {
                // Picks the error in order: no card, then no new items, then a card mismatch. For
                // example, InputCardNo "A" with recorded "B" and one new item gives the mismatch
                // message. Only the last two cases beep.
                if (this.InputCardNo == "")
                {
                    this.ShowErrMsg("請確認手牌卡或是工作卡號碼");
                    Serilogclass.WriteLog("請確認手牌卡或是工作卡號碼", "BCA01");
                }
                else
                {
                    if (this.SourceNewItems.Count == 0)
                    {
                        this.ShowErrMsg("請至少選擇一項商品");
                        Serilogclass.WriteLog("請至少選擇一項商品", "BCA01");
                    }
                    else
                    {
                        this.ShowErrMsg("工作卡號碼與手牌卡號碼不相同，請重新確認卡號");
                        Serilogclass.WriteLog("工作卡號碼與手牌卡號碼不相同，請重新確認卡號", "BCA01");
                    }

                    this.NextStep("bip");
                }
            }
        }

        #endregion

        #region 外掛模式觸發

        /// <summary>
        /// 工作卡讀卡回傳
        /// </summary>
        /// <param name="parameters"></param>
        public bool Execute(Dictionary<string, object> parameters)
        {
            // Handles a hand or work card read first, then a room read. Any other input only calls
            // NextStep("next"). Every path returns false.
            System.Diagnostics.Debug.WriteLine("認刷手牌卡 - 結果：" + JsonConvert.SerializeObject(parameters));

            if (parameters.ContainsKey(TypeEnum.DataType.Card.GetDescription()))
            {
                if (parameters.ContainsKey(TypeEnum.PolymerizationResult.CardNo.ToString()))
                {
                    // 读卡器不带卡的身份时, 以服务端该手牌的类型为准 (母手牌: Master)
                    parameters[TypeEnum.PolymerizationResult.Authority.ToString()] = parameters[TypeEnum.PolymerizationResult.Authority.ToString()] ?? this.bca01Service.GetCardAuthority((string)parameters[TypeEnum.PolymerizationResult.CardNo.ToString()]);
                    // A master card opens the view's service type choice only while the screen is
                    // idle (new "0", old "2"); otherwise it is refused. Both cases return before
                    // the card is taken.
                    if (parameters[TypeEnum.PolymerizationResult.Authority.ToString()] != null && (string)parameters[TypeEnum.PolymerizationResult.Authority.ToString()] == "Master")
                    {
                        if (this.IsShowNewOrderItem == "0" && this.IsShowOldOrderItem == "2")
                        {
                            ((dynamic)this.view).OnSelectServiceType();
                            return false;
                        }
                        else
                        {
                            this.ShowErrMsg("母手牌無法刷工作卡，請使用工作卡");
                            return false;
                        }
                    }

                    // Without a RoomNo key the read came from the card reader and keeps its UID.
                    // With one, the card is treated as typed and gets UID "0".
                    if (!parameters.ContainsKey(TypeEnum.PolymerizationResult.RoomNo.ToString()))
                    {
                        this.InputCardNo = (string)parameters[TypeEnum.PolymerizationResult.CardNo.ToString()];
                        this.TakeInputCard();
                        // TakeInputCard has just set HtmlContent to the card number, so the hand
                        // card branch below runs whenever that number is non-empty.
                        this.CardData.CardUid = (string)parameters[TypeEnum.PolymerizationResult.CardUid.ToString()];

                        // 有刷手牌卡
                        if (this.handCardModel.HtmlContent != "")
                        {
                            this.handCardModel.IsOpen = true;

                            var msg = "刷工作卡為 - " + this.CardData.CardUid;
                            Serilogclass.WriteLog(msg, "BCA01_刷工作卡");
                            msg = "";

                            if (this.handCardModel.HtmlContent != "" && this.InputCardNo == this.cardNo)
                            {
                                msg = "刷手牌卡為 - " + this.cardNo;
                            }
                            else
                            {
                                msg = "刷手牌卡為 - " + this.handCardModel.HtmlContent;
                            }

                            Serilogclass.WriteLog(msg, "BCA01_刷手牌卡");
                        }
                        // 沒刷手牌卡
                        else
                        {
                            this.handCardModel.IsOpen = false;
                            var msg = "沒刷手牌卡";
                            Serilogclass.WriteLog(msg, "BCA01_手牌卡未刷碼");
                        }
                    }
                    else
                    {
                        // 手動輸入，直接輸入工作卡號碼
                        this.InputCardNo = (string)parameters[TypeEnum.PolymerizationResult.CardNo.ToString()];
                        this.TakeInputCard();
                        this.CardData.CardUid = "0";

                        if (this.handCardModel.HtmlContent != null)
                        {
                            this.handCardModel.IsOpen = true;

                            var msg = "刷工作卡為 - " + this.CardData.CardUid;
                            Serilogclass.WriteLog(msg, "BCA01_刷工作卡");
                            msg = "";

                            if (this.handCardModel.HtmlContent != "" && this.InputCardNo == this.cardNo)
                            {
                                msg = "刷手牌卡為 - " + this.cardNo;
                            }
                            else
                            {
                                msg = "刷手牌卡為 - " + this.handCardModel.HtmlContent;
                            }

                            Serilogclass.WriteLog(msg, "BCA01_刷手牌卡");
                        }
                        else
                        {
                            this.handCardModel.IsOpen = false;
                            var msg = "沒刷手牌卡";
                            Serilogclass.WriteLog(msg, "BCA01_手牌卡未刷碼");
                        }
                    }

                    // A pending PLU entry becomes a placeholder line with price 0 and quantity 1,
                    // so the bill lookup below has at least one line.
                    if (this.InputPLU != "")
                    {
                        this.SourceNewItems.Add(new ItemViewModel() { ItemCode = this.InputPLU, ItemName = this.InputPLU, SalePrice = 0, Qty = 1 });
                    }

                    // 帳務資訊
                    if (this.SourceNewItems.Count > 0)
                    {
                        var orderMsg = "客戶端訪問/Order/BillInfo";
                        Serilogclass.WriteLog(orderMsg, "BCA01");

                        IBCA01Service rt1 = this.bca01Service;

                        // Entries are joined with no separator, each as code, colon, then quantity
                        // plus the whole total. Codes A (qty 2) and B (qty 1) with TotalAmount 100
                        // give "A:102B:101".
                        var list = string.Join("", this.SourceNewItems.Select(i => i.ItemCode + ":" + (i.Qty + Convert.ToInt32(this.TotalAmount))).ToList());
                        this.ShowLoading(-1);

                        // .Result blocks the calling thread until BillInfo completes.
                        var response = rt1.BillInfo(this.SelAreaId, list).Result;

                        this.HideLoading();

                        if (response.message != "")
                        {
                            this.ShowErrMsg("發生錯誤：" + response.message);

                            var msg = "發生錯誤：" + response.message;
                            Serilogclass.WriteLog(msg, "BCA01");

                            this.CloseForm();
                        }
                        else
                        {
                            // Uses the per-bill charge when it is positive, otherwise the system
                            // charge. Type 0 is shown as a percentage, so 0.1 is displayed as
                            // "10.00%"; any other type is shown as money, so 30 is displayed as
                            // "$30".
                            this.ServiceCharge = response.data.ServiceCharge > 0 ? response.data.ServiceCharge : response.data.SysServiceCharge;
                            this.ServiceCharge1 = (response.data.ServiceChargeType == 0 ? String.Format("{0:0,0.00}", this.ServiceCharge * 100) + "%" : "$" + this.ServiceCharge);

                            var msg = "內用收費：" + this.ServiceCharge;
                            Serilogclass.WriteLog(msg, "BCA01");

                            this.IsShowData = "Visible";

                            // 此狀態 = 認退單 = 號碼 + 舊單
                            if (this.handCardModel.HtmlContent != "" && this.InputCardNo == this.cardNo)
                            {

                            }
                            // 此狀態 = 完全自行輸入房號 = 號碼 = NULL
                            else
                            {
                                if (this.handCardModel.HtmlContent != "" && this.InputCardNo != "")
                                {
                                    // 顯示操作視窗
                                    this.NextStep("show");
                                }
                            }

                            this.AddLog("共" + this.SourceNewItems.Count + "商品");

                            // The new lines used for the lookup are cleared and the hand card
                            // state is dropped, so HtmlContent is empty until the next
                            // TakeInputCard.
                            this.SourceNewItems.Clear();

                            this.handCardModel.IsOpen = false;
                            this.handCardModel.HtmlContent = "";
                        }
                    }

                    return false;
                }
            }

            // A room read only fills InputRoomNo and waits for the card.
            if (parameters.ContainsKey(TypeEnum.DataType.Room.GetDescription()))
            {
                if (parameters.ContainsKey(TypeEnum.PolymerizationResult.RoomNo.ToString()))
                {
                    this.InputRoomNo = (string)parameters[TypeEnum.PolymerizationResult.RoomNo.ToString()];
                    return false;
                }
            }

            // Reached only when the card or room branch did not return, which starts the next
            // customer through Reset.
            this.NextStep("next");

            return false;
        }

        /// <summary>
        /// 客房服務執行入口
        /// </summary>
        /// <param name="rfid"></param>
        public void StaffExecute(string rfid)
        {
            // A staff card becomes the work card, and the room comes from the room this screen was
            // opened with. UID "0" marks the card as typed rather than read.
            this.InputCardNo = rfid;

            this.InputRoomNo = this.roomModel.RoomNo;
            this.CardData.CardUid = "0";

            if (this.InputPLU != "")
            {
                this.SourceNewItems.Add(new ItemViewModel() { ItemCode = this.InputPLU, ItemName = this.InputPLU, SalePrice = 0, Qty = 1 });
            }

            if (this.SourceNewItems.Count > 0)
            {
                var orderMsg = "客戶端訪問/Order/BillInfo";
                Serilogclass.WriteLog(orderMsg, "BCA01");

                IBCA01Service rt1 = this.bca01Service;

                // Same combined code string as in Execute: codes joined with no separator, each
                // followed by quantity plus the whole total.
                var list = string.Join("", this.SourceNewItems.Select(i => i.ItemCode + ":" + (i.Qty + Convert.ToInt32(this.TotalAmount))).ToList());
                this.ShowLoading(-1);

                var response = rt1.BillInfo(this.SelAreaId, list).Result;

                this.HideLoading();

                if (response.message != "")
                {
                    this.ShowErrMsg("發生錯誤：" + response.message);

                    var msg = "發生錯誤：" + response.message;
                    Serilogclass.WriteLog(msg, "BCA01");

                    this.CloseForm();
                }
                else
                {
                    this.ServiceCharge = response.data.ServiceCharge > 0 ? response.data.ServiceCharge : response.data.SysServiceCharge;
                    this.ServiceCharge1 = (response.data.ServiceChargeType == 0 ? String.Format("{0:0,0.00}", this.ServiceCharge * 100) + "%" : "$" + this.ServiceCharge);

                    var msg = "內用收費：" + this.ServiceCharge;
                    Serilogclass.WriteLog(msg, "BCA01");

                    this.IsShowData = "Visible";

                    this.IsCardMode = false;
                    this.ModeIcon = "KeyboardSettings";
                    this.ModeText = "手動輸入";
                    this.Remark = this.roomModel.RoomNo;

                    // Only CardNo is recorded here. HtmlContent is not set, so card checks that
                    // need HtmlContent depend on its earlier value.
                    this.CardNo = this.InputCardNo;

                    Serilogclass.WriteLog(this.InputCardNo, "BCA01_CardNo");
                    Serilogclass.WriteLog(this.CardNo, "BCA01_CardNo");
                    Serilogclass.WriteLog(this.Remark, "BCA01_Remark");

                    this.AddLog("共" + this.SourceNewItems.Count + "商品");

                    this.SourceNewItems.Clear();
                }
            }
        }

        #endregion

        #region MOCK

        /// <summary>
        /// 模式切換
        /// </summary>
        /// <param name="obj"></param>
        public void OnChgMode(object obj)
        {
            // In card mode with no hand card content, the hand card dialog is opened. InitUI then
            // refreshes the visibility properties that depend on IsCardMode.
            if (IsCardMode)
            {
                // 認刷模式
                if (this.handCardModel.HtmlContent == null)
                {
                    this.handCardModel.IsOpen = true;
                }
            }

            this.InitUI();
        }
        #endregion

        #region 按鈕事件

        /// <summary>
        /// 商品碼輸入啟用編輯
        /// </summary>
        private void OnShowKeyboard()
        {
            // Switching to SearchNo first makes OnPluChangedFunc read InputSearch, which the
            // keyboard fills below.
            this.ShowKeyboardCommand();

            KeyboardView keyboardView = new KeyboardView();
            keyboardView.DataContext = new KeyboardViewModel(keyboardView, "请输入商品码", false);

            (keyboardView.DataContext as KeyboardViewModel).AfterClickAction = () =>
            {
                // Runs when the keyboard confirms. ShowDialog blocks until the keyboard window
                // closes.
                this.InputSearch = (keyboardView.DataContext as KeyboardViewModel).resultText;
            };
            keyboardView.ShowDialog();
        }

        /// <summary>
        /// 觸發商品顯示
        /// </summary>
        /// <param name="obj"></param>
        private async void OnSelectItem(object obj)
        {
            // For PLU, the detail matching the selected new line's code is handed to the view's
            // AddItem through a dynamic call, where the quantity is chosen. SearchNo only logs the
            // selection.
            if (this.InputArea == "SearchNo" || this.InputArea == "PLU")
            {
                await Task.Run(() =>
                {
                    var logMsg = "已選擇的新單商品 - " + this.SelectNewItem.ItemCode;
                    Serilogclass.WriteLog(logMsg, "BCA01_已選擇的新單商品");

                    if (this.InputArea == "PLU")
                    {
                        // 如果是商品碼的話，直接塞到新單商品里面 (同點選商品: 輸入數量後加入)
                        var item = this.SourceItemDetail.FirstOrDefault(e => e.ItemId == this.SelectNewItem.ItemCode);
                        if (item != null)
                        {
                            ((dynamic)this.view).AddItem(item);
                        }
                    }
                });
            }
            else if (this.InputArea == "OpenType")
            {
                // The selected old line is marked even when it is then refused because its
                // quantity is 0.
                var test = this.SelectOldItem;
                test.SelListVal = 1;

                // 如果是點到單號的話，判斷是否可以選取
                if (test.Qty == 0)
                {
                    this.ShowErrMsg("無法選取，該商品無可認退數量");
                }
                else
                {
                    // 連服務器取得商品分類列表
                    this.AddLog("觸發商品分類");

                    // 先塞一筆空白的商品分類到第一筆
                    if (this.SourceItemType.Count == 0)
                    {
                        // Not awaited, so this fill and the category fetch below run at the same
                        // time, and both append to SourceItemType.
                        this.UpdateItemTypeList(this.SelAreaId);
                    }

                    await Task.Run(() =>
                    {
                        // 再去取一次商品分類
                        this.ShowLoading(-1);
                        var res = this.bca01Service.GetItemType(this.SelAreaId);
                        this.HideLoading();

                        if (res.message != string.Empty)
                        {
                            this.ShowErrMsg("發生錯誤: " + res.message);
                            return;
                        };

                        var logMsg = "";
                        res.data.ForEach((i) =>
                        {
                            // The placeholder is added only if the list is still empty when the
                            // first category arrives.
                            if (this.SourceItemType.Count == 0)
                            {
                                this.SourceItemType.Add(new ItemTypeViewModel()
                                {
                                    ItemId = "",
                                    ItemName = "請選擇"
                                });
                            }

                            this.SourceItemType.Add(new ItemTypeViewModel()
                            {
                                ItemId = i.ItemId,
                                ItemName = i.ItemName,
                                Seq = i.Seq,
                            });

                            logMsg = "修改商品分類 - " + i.ItemName;
                            Serilogclass.WriteLog(logMsg, "BCA01_修改商品分類");
                        });
                    });
                }

                // 加入商品列表
                this.AddLog("塞商品至商品列表");

                // Runs whether or not the line was refused. The item list is rebuilt from Data
                // without items already in the new order, and the matching old lines get State
                // "2".
                this.SourceItemDetail.Clear();
                var detailLogMsg = "";
                this.Data.ForEach((data) =>
                {
                    if (this.SourceNewItems.Where(a => a.ItemCode == data.ItemId).Count() == 0)
                    {
                        this.SourceItemDetail.Add(data);
                        detailLogMsg = "加入商品明細 - " + data.ItemId;
                        Serilogclass.WriteLog(detailLogMsg, "BCA01_加入商品明細");
                    }
                });

                foreach (var item in this.SourceItemDetail)
                {
                    var well = this.SourceOldItems.Where(a => a.ItemId == item.ItemId).FirstOrDefault();
                    if (well != null)
                    {
                        well.State = "2";
                    }
                }
            }
        }

        /// <summary>
        /// 滾軸事件onscroll
        /// </summary>
        /// <param name="obj"></param>
        private void OnTurnPage(object obj)
        {
            // 選中分類的商品再顯示 20 筆
            var more = this.listItemDetailModel.Skip(this.LoadMoreFlag * 20).Take(20).ToList();
            // Adds the next page of 20 from the selected category. The page counter advances only
            // when a page is not empty. With 45 items, calls add 20, 20 and 5, then 0 with the
            // counter staying at 3.
            more.ForEach(m => this.SourceItemDetail.Add(new ItemDetailViewModel(this, m) { PluNo = m.id }));
            this.LoadMoreFlag += more.Count > 0 ? 1 : 0;
            var logMsg = "是否要加載更多 - " + more.Count;
            Serilogclass.WriteLog(logMsg, "BCA01_是否要加載更多");
        }

        /// <summary>
        /// 判斷字串是否為空
        /// </summary>
        /// <param name="str"></param>
        private bool IsEmpty(string str)
        {
            // Null, empty and whitespace-only strings all count as empty.
            return string.IsNullOrWhiteSpace(str);
        }

        #endregion

        #region 界面与流程

        /// <summary>
        /// 读到的卡 (内码)
        /// </summary>
        public HandCardModel CardData { get; set; } = new HandCardModel();

        /// <summary>
        /// 商品码输入区: PLU 商品码, SearchNo 货号, OpenType 选旧单
        /// </summary>
        public string InputArea { get; set; } = "PLU";

        /// <summary>
        /// 货号输入
        /// </summary>
        public string InputSearch { get; set; }

        /// <summary>
        /// 选中的新单商品码
        /// </summary>
        public string SelectMenu { get; set; }

        /// <summary>
        /// 服务费
        /// </summary>
        public double ServiceCharge { get; set; }

        /// <summary>
        /// 服务费 (显示用)
        /// </summary>
        public string ServiceCharge1 { get; set; }

        /// <summary>
        /// 状态讯息
        /// </summary>
        public string StatusMsg { get; set; }

        /// <summary>
        /// White for normal messages and red for errors, set by UpdateStatusMsg; Reset returns it
        /// to white.
        /// </summary>
        public Brush StatusColor { get; set; } = Brushes.White;

        /// <summary>
        /// 进度讯息
        /// </summary>
        public string ProgressMsg { get; set; }

        /// <summary>
        /// 母手牌选的服务类型 (1 店内, 2 外带, 3 外送), 员工, 推送编号, 商品小分类是否足够
        /// </summary>
        public string ServiceType { get; set; }

        public string ServiceStaffNo { get; set; }

        public string ServicePushNo { get; set; }

        public string ServiceOverFlg { get; set; }

        /// <summary>
        /// 记下服务类型: 新单的每一笔 (含之后加入的) 都带上
        /// </summary>
        public void SetServiceType(string type, string staffNo, string pushNo, string overFlg)
        {
            // The handler is attached only on the first call. ServiceType is then set to a
            // non-null value, so later calls never attach a second handler.
            if (this.ServiceType == null)
            {
                // NewItems is null for Clear and Reset, so an empty list is used and nothing is
                // applied.
                this.SourceNewItems.CollectionChanged += (s, e) => (e.NewItems ?? new List<ItemViewModel>()).OfType<ItemViewModel>().ToList().ForEach(this.ApplyServiceType);
            }
            this.ServiceType = type ?? string.Empty;
            this.ServiceStaffNo = staffNo;
            this.ServicePushNo = pushNo;
            this.ServiceOverFlg = overFlg;
            // Existing lines get the type now, and the handler gives it to lines added later.
            this.SourceNewItems.ToList().ForEach(this.ApplyServiceType);
            this.AddLog("服务类型 " + type + ", 员工 " + staffNo + ", 推送 " + pushNo);
        }

        private void ApplyServiceType(ItemViewModel line)
        {
            // Copies all four service values to the line, so every new order line carries the
            // latest choice.
            line.Type = this.ServiceType;
            line.StaffNo = this.ServiceStaffNo;
            line.PushNo = this.ServicePushNo;
            line.OverFlg = this.ServiceOverFlg;
        }

        /// <summary>
        /// 所在的对话框
        /// </summary>
        private DialogHostCloser _dialogHost { get; } = new DialogHostCloser();

        /// <summary>
        /// 列表在后台线程中也会增减: 让界面的绑定可以跨线程读取
        /// </summary>
        private void SyncCollections()
        {
            // Each collection is its own lock object, which lets WPF bindings read these lists
            // while tasks on other threads change them.
            BindingOperations.EnableCollectionSynchronization(this.SourceNewItems, this.SourceNewItems);
            BindingOperations.EnableCollectionSynchronization(this.SourceOldItems, this.SourceOldItems);
            BindingOperations.EnableCollectionSynchronization(this.SourceItemType, this.SourceItemType);
            BindingOperations.EnableCollectionSynchronization(this.SourceItemDetail, this.SourceItemDetail);
            // 旧单的每一笔: 右键功能 (改价, 上移, 下移) 回到本界面
            this.SourceOldItems.CollectionChanged += (s, e) => (e.NewItems ?? new List<OrderItemViewModel>()).OfType<OrderItemViewModel>().ToList().ForEach(l => l.mainViewModel = this);
            // 商品分类: 选中时由分类取商品 (listItemDetailModel), 先列出 20 笔 (更多: OnTurnPage)
            this.SourceItemType.CollectionChanged += (s, e) => (e.NewItems ?? new List<ItemTypeViewModel>()).OfType<ItemTypeViewModel>().ToList().ForEach(t => t.viewModel = this);
            // Runs on every add or remove in the selected category. Each one clears the item list
            // and reloads the first page of 20, so loading 30 items one by one ends showing the
            // first 20.
            this.listItemDetailModel.CollectionChanged += (s, e) =>
            {
                this.SourceItemDetail.Clear();
                this.LoadMoreFlag = 0;
                this.OnTurnPage(null);
            };
        }

        /// <summary>
        /// 选中分类的商品
        /// </summary>
        public ObservableCollection<ItemModel> listItemDetailModel { get; } = new ObservableCollection<ItemModel>();

        #region 旧单的右键功能

        /// <summary>
        /// 本次改价的授权人
        /// </summary>
        public AuthInfoModel CustAuthInfo { get; set; } = new AuthInfoModel();

        /// <summary>
        /// 本界面所在的窗口
        /// </summary>
        public Window mainView => Window.GetWindow(this.view as DependencyObject);

        /// <summary>
        /// 旧单列表
        /// </summary>
        public ListBox OrderLinesListView => (this.view as BCA01MainView)?.orderLines;

        /// <summary>
        /// 登录者是否有此权限 (1 有, 0 需授权)
        /// </summary>
        public int HasAuthority(string funcCode)
        {
            // Returns 1 only when the role map exists, has the function code and maps it to true;
            // otherwise 0.
            return Common.HashAuthRole != null && Common.HashAuthRole.TryGetValue(funcCode, out bool ok) && ok ? 1 : 0;
        }

        public bool IsCanDo(string funcCode) => this.HasAuthority(funcCode) == 1;

        /// <summary>
        /// 可否改价: 登录者有改价权限, 或有人授权 (授权人记在 CustAuthInfo)
        /// </summary>
        public bool IsModifyPrice()
        {
            // With the price permission, the current user is recorded as the authorizer. Otherwise
            // an authorization dialog owned by this window must return true, and the user who
            // authorized it is recorded.
            if (this.HasAuthority("AUTH_PRICE") == 1)
            {
                this.CustAuthInfo = new AuthInfoModel { ValidUser = { EMP_NO = Common.userInfo?.code } };
                return true;
            }
            var auth = new FuncAuthView("确定改价？") { Owner = this.mainView };
            auth.ShowDialog();
            if (auth.FuncResult is bool ok && ok)
            {
                this.CustAuthInfo = new AuthInfoModel { ValidUser = { EMP_NO = auth.authUser } };
                return true;
            }
            return false;
        }

        /// <summary>
        /// 重算合计: 认退的金额, 与新单合计 (新单金额减认退金额)
        /// </summary>
        public void CalculateTotal()
        {
            this.OldTotalAmount = Math.Round(this.SourceOldItems.Sum(o => o.Price * o.RefundQty), 0, MidpointRounding.AwayFromZero);
            this.TotalAmount = Math.Round(this.SourceNewItems.Sum(i => i.SalePrice * i.Qty) - this.OldTotalAmount, 0, MidpointRounding.AwayFromZero);
        }

        public void OnClickMoveRowup(OrderItemViewModel line) => this.MoveOldItem(line, -1);

        public void OnClickMoveRowdown(OrderItemViewModel line) => this.MoveOldItem(line, 1);

        private void MoveOldItem(OrderItemViewModel line, int step)
        {
            // A line not in the list (index -1), the first row moved up or the last row moved down
            // is ignored.
            var index = this.SourceOldItems.IndexOf(line);
            if (index >= 0 && index + step >= 0 && index + step < this.SourceOldItems.Count)
            {
                this.SourceOldItems.Move(index, index + step);
            }
        }

        #endregion

        /// <summary>
        /// 认到的卡 (InputCardNo) 即本次的手牌卡: 确认与认退单都以它为准
        /// </summary>
        private void TakeInputCard()
        {
            // Both values are set together. The submit checks compare InputCardNo with CardNo and
            // need HtmlContent to be non-empty.
            this.CardNo = this.InputCardNo;
            this.handCardModel.HtmlContent = this.InputCardNo;
        }

        /// <summary>
        /// 开始认刷手牌与员工卡: 读卡器读到的卡交给本界面
        /// </summary>
        public void StartReading()
        {
            // Until StopReading is called, reads from both devices go to Execute or StaffExecute
            // on this instance.
            ActDllHandler.SetReadMode(this);
            StaffCardHandler.SetReadMode(this);
        }

        /// <summary>
        /// 扫码枪扫到的手牌 (界面的 barCode): 与读卡器读到的一样处理
        /// </summary>
        public void HandleUpMoney()
        {
            // A blank scan is ignored. A trimmed code is wrapped as a hand card read so it goes
            // through the same Execute path as the reader.
            var code = (this.view as BCA01MainView)?.barCode;
            if (!this.IsEmpty(code))
            {
                this.Execute(new HandCard { rfid = code.Trim() }.ToParameters());
            }
        }

        /// <summary>
        /// 工作卡所在的房号 (查询不到时为空)
        /// </summary>
        private Task<string> GetRoomByCard(IBCA01Service service, string cardNo)
        {
            // Returns an empty string on a service error, on missing data or on a null room
            // number. OnSubmitInputFunc treats an empty string as "no room found".
            return Task.Run(() =>
            {
                var res = service.GetRoomStatus(cardNo);
                return res.message == string.Empty && res.data != null ? res.data.roomNo ?? string.Empty : string.Empty;
            });
        }

        /// <summary>
        /// 以货号/条码查询商品, 查到后交给 onReceive
        /// </summary>
        private void CommonEvtSearchItem(string barCode, int proMode, string firstCode, Action<string> onReceive)
        {
            // Calls onReceive at once on the same thread with the code.
            onReceive(barCode);
        }

        /// <summary>
        /// 条码查到的商品加入新单
        /// </summary>
        private void OnReceiveSearchItemByScanCode(string barCode)
        {
            // An empty type and first code with a barcode make UpdateItemList search by code and
            // order the first match.
            this.UpdateItemList(this.SelAreaId, string.Empty, string.Empty, barCode);
        }

        /// <summary>
        /// 商品码输入改为货号输入 (键盘输入的内容放入 InputSearch)
        /// </summary>
        private void ShowKeyboardCommand()
        {
            // Makes OnPluChangedFunc read the search box instead of the PLU box.
            this.InputArea = "SearchNo";
        }

        public void ShowLoading(int timeout)
        {
            // Every service call in this class is wrapped in a ShowLoading/HideLoading pair.
            BN_Utils.Helpers.UIHelper.ShowLoading();
        }

        public void HideLoading()
        {
            BN_Utils.Helpers.UIHelper.CloseLoading();
        }

        public void UpdateProgressMsg(string msg)
        {
            this.ProgressMsg = msg;
        }

        public void AddLog(string msg)
        {
            Serilogclass.WriteLog(msg, "BCA01");
        }

        /// <summary>
        /// 状态讯息; type 为 Error 时以红色显示
        /// </summary>
        public void UpdateStatusMsg(string msg, string type = "Info")
        {
            this.StatusMsg = msg;
            // Only the type "Error" gives red; any other type gives white.
            this.StatusColor = type == "Error" ? Brushes.Red : Brushes.White;
        }

        /// <summary>
        /// 关闭本界面
        /// </summary>
        public void CloseForm()
        {
            // Both the application and the close callback may be null. The dispatcher lets the
            // method be called from pool threads.
            Application.Current?.Dispatcher.Invoke(() => this.closeWindow?.Invoke());
        }

        /// <summary>
        /// 模式切换后刷新界面
        /// </summary>
        public void InitUI()
        {
            // These visibility properties are computed from IsCardMode and have no setters, so
            // their change notice must be raised here.
            this.OnPropertyChanged(nameof(this.IsVisRoomCons));
            this.OnPropertyChanged(nameof(this.IsVisKfRoom));
        }

        /// <summary>
        /// 流程的下一步 (delay 毫秒后): bip 提示音, show 显示操作区, resetCard|卡号 清除已刷的手牌, next 清空, 等下一位
        /// </summary>
        public void NextStep(string step, int delay = 0)
        {
            // The delay blocks the calling thread, which is a pool thread for the submit path.
            if (delay > 0)
            {
                Thread.Sleep(delay);
            }
            // Only the text before "|" picks the step, so "resetCard|123" runs "resetCard";
            // unknown steps do nothing.
            switch (step.Split('|')[0])
            {
                case "bip":
                    System.Media.SystemSounds.Beep.Play();
                    break;
                case "show":
                    this.IsShowData = "Visible";
                    break;
                case "resetCard":
                    this.handCardModel.IsOpen = false;
                    this.handCardModel.HtmlContent = "";
                    break;
                case "next":
                    // Reset clears bound lists and closes the dialog, so it is sent to the UI
                    // thread.
                    Application.Current?.Dispatcher.Invoke(this.Reset);
                    break;
            }
        }

        #endregion
    }
}

/*
 * Drives a transfer screen for hand-card bills: it filters the incoming bills, asks the BEA01
 * service for each card's room list and house deposit records, and rebuilds each bill's item rows
 * as one credit row and one wallet row per room. Most property setters call UpdateView, which
 * copies the backing fields onto the TransferView, so View must be assigned before any such setter
 * runs. The three commands share a pattern: they check InputHandCard, query the card with
 * GetQueryCardByCardId, and on a usable card call GetTransferData or, for deposit transfer,
 * GetDepositItem followed by GetTransfer after a confirmation dialog. Errors go through
 * ShowErrMsg, which opens a message box and re-expands the operation bar. The room-mode flag picks
 * which branch the Enter command takes; the room branch ends in hand mode and the hand branch
 * returns to room mode.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using BN_Base.Commands;
using BEA01.Models.BillOperatorModel;
using BN_Utils;
using BEA01.Iservices;
using BEA01.ViewModels.BillOperator;
using BEA01.Views;
using Newtonsoft.Json.Linq;
using BN_Base.ViewModels;
using Newtonsoft.Json;
using System.Linq;

namespace BEA01.ViewModels.Transfer
{
    public partial class TransferViewModel : BaseViewModel
    {
        /// <summary>
        /// 源手牌数据
        /// </summary>
        private ObservableCollection<CardBillDetaiViewModel> m_SourceHandBill = new ObservableCollection<CardBillDetaiViewModel>();

        /// <summary>
        /// 源手牌数据
        /// </summary>
        public ObservableCollection<CardBillDetaiViewModel> SourceHandBill
        {
            // Returns the collection instance that the constructor fills and the commands edit in
            // place. UpdateView does not copy this collection to the View.
            get { return m_SourceHandBill; }
            set
            {
                // Unlike most setters here, this one does not call UpdateView, so replacing the
                // collection does not by itself refresh the View.
                m_SourceHandBill = value;
            }
        }

        /// <summary>
        /// 可操作手牌
        /// </summary>
        private HandCardDetailModel m_CardModel = null;

        /// <summary>
        /// Current card context. The commands read its fields (CARD_TYPE, SYSTEM_CODE,
        /// HANDCARD_UID, BEHAVIOR, PLATFORM_TYPE and others) to build request dictionaries. They
        /// also replace it or mutate it as lookups progress, so what it holds depends on which
        /// command ran last and how far its callbacks got.
        /// </summary>
        public HandCardDetailModel CardModel
        {
            get
            {
                return m_CardModel;
            }
            // Assigning even the same instance runs UpdateView. The commands assign CardModel to
            // itself to push the current state to the View without changing anything.
            set { m_CardModel = value; this.UpdateView(); }
        }

        /// <summary>
        /// 可操作房间
        /// </summary>
        private KfRoomDetailModel m_RoomModel = null;

        /// <summary>
        /// Passed to the View on each UpdateView call together with the other backing fields.
        /// </summary>
        public KfRoomDetailModel RoomModel
        {
            get
            {
                return m_RoomModel;
            }
            set { m_RoomModel = value; this.UpdateView(); }
        }

        /// <summary>
        /// 输入的卡ID
        /// </summary>
        private string m_InputHandCard = "";

        /// <summary>
        /// Text the operator typed. Each command requires it to be non-empty, and the Enter and
        /// deposit commands also require exactly 19 characters. OnListenEnter and OnClickSubmit
        /// reset it to an empty string when they finish.
        /// </summary>
        public string InputHandCard
        {
            get
            {
                return m_InputHandCard;
            }
            set { m_InputHandCard = value; this.UpdateView(); }
        }

        /// <summary>
        /// 获取的卡ID
        /// </summary>
        private string m_NewHandCard = "";

        /// <summary>
        /// Set by the room-mode branch of OnListenEnter to the card id it has just handled. The
        /// next id is compared with it, so an id equal to the previous one is skipped.
        /// </summary>
        public string NewHandCard
        {
            get
            {
                return m_NewHandCard;
            }
            set { m_NewHandCard = value; this.UpdateView(); }
        }

        /// <summary>
        /// 加载等待框标记
        /// </summary>
        private bool m_IsShowProgress = true;

        /// <summary>
        /// Starts true; ClearData sets it false. Each change is pushed to the View like the other
        /// flags.
        /// </summary>
        public bool IsShowProgress
        {
            get
            {
                return m_IsShowProgress;
            }
            set { m_IsShowProgress = value; this.UpdateView(); }
        }

        /// <summary>
        /// 房间模式标记
        /// </summary>
        private bool m_IsInRoomMode = true;

        /// <summary>
        /// Chooses the branch OnListenEnter takes. True treats the input as a room card and
        /// switches the mode to false on success. False treats it as a hand card and switches back
        /// to true on success.
        /// </summary>
        public bool IsInRoomMode
        {
            get
            {
                return m_IsInRoomMode;
            }
            set { m_IsInRoomMode = value; this.UpdateView(); }
        }

        /// <summary>
        /// 房间模式显示标记
        /// </summary>
        private string m_IsVisRoomMode = "true";

        /// <summary>
        /// Text form of the room-mode flag, holding "true" or "false". The commands set it together
        /// with IsInRoomMode in most places where the mode changes.
        /// </summary>
        public string IsVisRoomMode
        {
            get
            {
                return m_IsVisRoomMode;
            }
            set { m_IsVisRoomMode = value; this.UpdateView(); }
        }

        /// <summary>
        /// 输入框提示
        /// </summary>
        private string m_InputToolTip = "";

        /// <summary>
        /// Besides prompting the operator, its value is compared with localized strings in
        /// OnClickSubmit. Whether it equals the OneCardOccupation or HouseIdSucessed text decides
        /// which success message appears and whether cardIds and roomUids are replaced or appended
        /// to.
        /// </summary>
        public string InputToolTip
        {
            get
            {
                return m_InputToolTip;
            }
            set { m_InputToolTip = value; this.UpdateView(); }
        }

        /// <summary>
        /// 信息
        /// </summary>
        private string m_TextInfo = "";

        /// <summary>
        /// Receives the success text, CardOccupySuccess or HouseIdSucessed, when OnClickSubmit
        /// places rows into a bill.
        /// </summary>
        public string TextInfo
        {
            get
            {
                return m_TextInfo;
            }
            set { m_TextInfo = value; this.UpdateView(); }
        }

        /// <summary>
        /// 操作栏控制
        /// </summary>
        private bool m_IsExpander = true;

        /// <summary>
        /// OnListenEnter sets it false at its start and ShowErrMsg sets it true again. The
        /// operation bar therefore collapses when a lookup begins and reopens when an error is
        /// shown; successful paths leave it collapsed.
        /// </summary>
        public bool IsExpander
        {
            get
            {
                return m_IsExpander;
            }
            set { m_IsExpander = value; this.UpdateView(); }
        }

        /// <summary>
        /// 按钮显示
        /// </summary>
        private string m_IsVisBtn = "true";

        /// <summary>
        /// String flag pushed to the View, holding "true" from its initializer.
        /// </summary>
        public string IsVisBtn
        {
            get
            {
                return m_IsVisBtn;
            }
            set { m_IsVisBtn = value; this.UpdateView(); }
        }

        /// <summary>
        /// 存取款记录
        /// </summary>
        public ObservableCollection<DepositVm> DepositList { get; set; } = new ObservableCollection<DepositVm>();

        /// <summary>
        /// 卡Id列表
        /// </summary>
        private List<string> cardIds { get; set; } = new List<string>();

        /// <summary>
        /// 房间Id列表
        /// </summary>
        private List<string> roomUids { get; set; } = new List<string>();

        /// <summary>
        /// Holds whatever the message-box control's ReqProc returned for the latest dialog; each
        /// new dialog overwrites it.
        /// </summary>
        private object m_Dialog = null;
        /// <summary>
        /// Assigning runs UpdateView, but UpdateView does not copy this value to the View, so the
        /// assignment only stores the dialog result and refreshes the other fields.
        /// </summary>
        public object ProgressDialog
        {
            get { return m_Dialog; }
            set
            {
                this.m_Dialog = value;

                this.UpdateView();
            }
        }

        #region 命令

        /// <summary>
        /// Created on the first read of OnListenEnterCommand and reused after that; the setter can
        /// replace it.
        /// </summary>
        private DelegateCommand m_OnListenEnterCommand;

        /// <summary>
        /// 输入框回车命令
        /// </summary>
        public DelegateCommand OnListenEnterCommand
        {
            get
            {
                if (this.m_OnListenEnterCommand == null)
                {
                    // CanListenEnter returns true, so the command is enabled whatever the input;
                    // all checks happen inside OnListenEnter.
                    this.m_OnListenEnterCommand = new DelegateCommand(this.OnListenEnter, this.CanListenEnter);
                }
                return this.m_OnListenEnterCommand;
            }
            set
            {
                this.m_OnListenEnterCommand = value;
            }
        }
        private DelegateCommand m_OnClickSubmitCommand;
        /// <summary>
        /// 点击确定提交命令
        /// </summary>
        public DelegateCommand OnClickSubmitCommand
        {
            get
            {
                if (this.m_OnClickSubmitCommand == null)
                {
                    // CanClickSubmit returns true, so validation of the input happens inside
                    // OnClickSubmit rather than through the command's enabled state.
                    this.m_OnClickSubmitCommand = new DelegateCommand(this.OnClickSubmit, this.CanClickSubmit);
                }
                return this.m_OnClickSubmitCommand;
            }
            set
            {
                this.m_OnClickSubmitCommand = value;
            }
        }

        private DelegateCommand m_DepositTranCommand;
        /// <summary>
        /// 点击转存命令
        /// </summary>
        public DelegateCommand DepositTranCommand
        {
            get
            {
                if (this.m_DepositTranCommand == null)
                {
                    // Reuses CanClickSubmit, so the deposit-transfer command is enabled under the
                    // same unconditional rule as the submit command.
                    this.m_DepositTranCommand = new DelegateCommand(this.OnDepositTran, this.CanClickSubmit);
                }
                return this.m_DepositTranCommand;
            }
            set
            {
                this.m_DepositTranCommand = value;
            }
        }

        #endregion

        /// <summary>
        /// 界面
        /// </summary>
        private TransferView m_View;
        /// <summary>
        /// 界面
        /// </summary>
        public TransferView View
        {
            get { return m_View; }
            set { m_View = value; this.UpdateView(); }
        }
        /// <summary>
        /// Service that every server call in this class goes through; the constructor assigns a new
        /// BEA01Service and the wrapping property adds no logic.
        /// </summary>
        private IBEA01Service m_Bea01Service;
        private IBEA01Service bea01Service
        {
            get
            {
                return this.m_Bea01Service;
            }
            set
            {
                this.m_Bea01Service = value;
            }
        }
        /// <summary>
        /// Builds the working bill list from handBillList and starts a transfer-data request for
        /// each bill that holds nonzero credit or wallet figures. The view must not be null,
        /// because View's setter calls UpdateView at once and UpdateView writes to the view.
        /// </summary>
        public TransferViewModel(TransferView view, List<HandCardBillDetaiViewModel> handBillList)
        {
            // The service is created before View is set and before any request is made; the
            // callbacks below reach it through this.
            this.bea01Service = new Iservices.BEA01Service.BEA01Service();
            // Setting View runs UpdateView, which pushes the initial values to the view before any
            // data arrives: empty strings, true flags, a null CardModel and an empty DepositList.
            this.View = view;
            // A null or empty list leaves SourceHandBill empty, and the filtering loop below then
            // does nothing.
            if (handBillList != null && handBillList.Count > 0)
            {
                foreach (var item in handBillList)
                {
                    this.SourceHandBill.Add(item);
                }
            }
            // The loop iterates over this separate list so that it can remove entries from
            // SourceHandBill. Removing items from an ObservableCollection while enumerating it
            // directly would throw InvalidOperationException.
            List<CardBillDetaiViewModel> cardList = new List<CardBillDetaiViewModel>();
            if (SourceHandBill.Count > 0)
            {
                foreach (var item in this.SourceHandBill)
                {
                    cardList.Add(item);
                }
            }
            foreach (var item in cardList)
            {
                // Only bills holding a housePlayCredit item or a WalletDeposit item are
                // considered; every other bill stays in SourceHandBill untouched.
                if (item.ItemList.Any(w => w.CardItemId == "housePlayCredit" || w.ParaKey == "WalletDeposit"))
                {
                    // The zero test covers every item of the bill, not only the credit and wallet
                    // items. A bill whose items are all zero is removed in the else branch, while
                    // a single nonzero item of any kind keeps it.
                    if (item.ItemList.Any(w => w.CardItemValue != 0))
                    {
                        HandCardDetailModel model = new HandCardDetailModel
                        {
                            CARD_ID = item.CardId,
                            CARD_TYPE = item.CardType,
                            SYSTEM_CODE = item.SystemCode,
                            HANDCARD_UID = item.HandCardUid,
                            ACCOUNT_ID = item.AccountId,
                            ACCOUNT_TYPE = item.AccountType,
                            BEHAVIOR = item.Behavior,
                            PLATFORM_TYPE = item.Platform,
                        };
                        // Bills with CARD_TYPE "2" are dropped here, before they can become
                        // CardModel or trigger a request.
                        if (model.CARD_TYPE == "2")
                        {
                            this.SourceHandBill.Remove(item);
                            continue;
                        }
                        // Each qualifying bill overwrites CardModel, so after the loop it
                        // describes the last one. The callback below reads this.CardModel when it
                        // runs, and at that time it need not be the model built for its own bill.
                        this.CardModel = model;
                        var para = new Dictionary<string, object>
                        {
                            ["CARD_ID"] = item.CardId,
                            ["BEHAVIOR"] = item.Behavior,
                            ["PLATFORM_TYPE"] = item.Platform,
                            ["HANDCARD_UID"] = item.HandCardUid,
                        };
                        // The callback's second argument is indexed as JSON. Its roomList array
                        // supplies the tooltip state, the card ids, the room ids and the figures
                        // for the rebuilt item rows.
                        this.bea01Service.GetTransferData(para, (s, e) =>
                        {
                            // The list is not cleared, so with several qualifying bills cardIds
                            // collects the CARD_ID of every room row from every response.
                            JArray cardIdlist = JArray.FromObject(e["roomList"]);
                            // Puts the screen in room mode, so the next Enter treats the input as
                            // a room card.
                            this.InputToolTip = BN_Controls.LocalizationHelper.GetString("InputRoomId");
                            this.IsInRoomMode = true;
                            this.IsVisRoomMode = "true";
                            foreach (var cardRow in cardIdlist)
                            {
                                this.cardIds.Add(cardRow["CARD_ID"].ToString());
                            }
                            // CARD_ID is sent empty here, unlike the per-card record requests in
                            // the commands. Null campaign fields and an empty HYBRID are sent as
                            // empty strings, and ACCOUNT_ID comes from the logged-in operator.
                            var para1 = new Dictionary<string, object>
                            {
                                ["PLAYER_ID"] = this.CardModel.PLAYER_ID,
                                ["PLAYER_ID_ABBR"] = this.CardModel.PLAYER_ID_ABBR,
                                ["SYSTEM_CODE"] = this.CardModel.SYSTEM_CODE,
                                ["CARD_ID"] = "",
                                ["CARD_TYPE"] = this.CardModel.CARD_TYPE,
                                ["CAMPAIGN_PLAN_UID"] = this.CardModel.CAMPAIGN_PLAN_UID == null ? "" : this.CardModel.CAMPAIGN_PLAN_UID,
                                ["CAMPAIGN_ID"] = this.CardModel.CAMPAIGN_ID == null ? "" : this.CardModel.CAMPAIGN_ID,
                                ["PLATFORM_TYPE"] = this.CardModel.PLATFORM_TYPE,
                                ["BEHAVIOR"] = item.Behavior,
                                ["ACCOUNT_ID"] = Config.Operator.UserId,
                                ["HYBRID"] = string.IsNullOrEmpty(this.CardModel.HYBRID) ? "" : this.CardModel.HYBRID,
                                ["HANDCARD_UID"] = this.CardModel.HANDCARD_UID
                            };
                            // Each record from the reply is appended to DepositList, which is not
                            // cleared, so records from every qualifying bill accumulate in the one
                            // collection.
                            this.bea01Service.GetHouseDepositRecords(para1, (r, records) =>
                            {
                                foreach (var dep in records.houseDepositList)
                                {
                                    DepositVm re = new DepositVm
                                    {
                                        DepLogUID = dep.DEPOSIT_LOG_UID,
                                        DepositType = dep.DEPOSIT_TYPE,
                                        DepositAmount = dep.DEPOSIT_AMOUNT,
                                        HousePlayCreditBefore = dep.HOUSE_PLAY_CREDIT_BF,
                                        HousePlayCreditOffset = dep.HOUSE_PLAY_CREDIT_OS,
                                        HousePlayCreditAfter = dep.HOUSE_PLAY_CREDIT_AF,
                                        WalletDepositBefore = dep.WALLET_DEPOSIT_BF,
                                        WalletDepositOffset = dep.WALLET_DEPOSIT_OS,
                                        WalletDepositAfter = dep.WALLET_DEPOSIT_AF,
                                        WalletPointOffset = dep.WALLET_POINT_OS,
                                        DEP_INFO = dep.DEP_INFO,
                                    };
                                    this.DepositList.Add(re);
                                }
                            });
                            foreach (var rooms in e["roomList"])
                            {
                                // The lowercase roomUid key is a different key from ROOM_UID,
                                // because JSON key lookup is case-sensitive. Its text is joined
                                // with REMARK, so a room's ROOM_UID is collected only when both
                                // are empty, and both keys must be present for the ToString calls
                                // to succeed.
                                if (string.IsNullOrEmpty(rooms["roomUid"].ToString() + rooms["REMARK"].ToString()))
                                {
                                    this.roomUids.Add(rooms["ROOM_UID"].ToString());
                                }
                            }
                            //遍历所有房间里的积分
                            List<CardItemDetailViewModel> itemLists = new List<CardItemDetailViewModel>();
                            if (e != null)
                            {
                                // With an empty roomList nothing is added to itemLists, so if the
                                // view-property check below passes, the bill ends with no items.
                                if (e["roomList"].Count() > 0)
                                {
                                    foreach (var room in e["roomList"])
                                    {
                                        // Each room overwrites the same credit and wallet items of
                                        // the bill, so after the loop they carry the last room's
                                        // figures. The rows kept per room are the new ones added
                                        // to itemLists.
                                        foreach (var zou in item.ItemList)
                                        {
                                            if (zou.CardItemId == "housePlayCredit")
                                            {
                                                zou.CardRoomUid = room["ROOM_UID"].ToString();
                                                zou.CardItemValue = Convert.ToDouble(room["HOUSE_PLAY_CREDIT"]);
                                                zou.CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]);
                                                zou.CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]);
                                                zou.CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]);
                                                zou.CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]);
                                                zou.CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]);
                                                zou.CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]);
                                                zou.CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]);
                                                zou.CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]);
                                                zou.CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]);
                                                zou.CardDepositType = room["DEPOSIT_TYPE"].ToString();
                                            }
                                            else if (zou.ParaKey == "WalletDeposit")
                                            {
                                                zou.CardRoomUid = room["ROOM_UID"].ToString();
                                                // For the wallet item the value shown is the wallet
                                                // balance after the deposit (WALLET_DEPOSIT_AF)
                                                // rather than a credit figure.
                                                zou.CardItemValue = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]);
                                                zou.CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]);
                                                zou.CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]);
                                                zou.CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]);
                                                zou.CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]);
                                                zou.CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]);
                                                zou.CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]);
                                                zou.CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]);
                                                zou.CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]);
                                                zou.CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]);
                                                zou.CardDepositType = room["DEPOSIT_TYPE"].ToString();
                                            }
                                        }
                                        // Each room contributes two rows, credit first and then
                                        // wallet, so itemLists.Count is twice the room count. For
                                        // rooms R1 and R2 the order is credit R1, wallet R1,
                                        // credit R2, wallet R2. CardCampaign carries the room id,
                                        // which CanOccupation later compares with entered ids.
                                        itemLists.Add(new CardItemDetailViewModel
                                        {
                                            CardRoomUid = room["ROOM_UID"].ToString(),
                                            CardItemId = "housePlayCredit",
                                            CardItemValue = Convert.ToDouble(room["HOUSE_PLAY_CREDIT"]),
                                            CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]),
                                            CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]),
                                            CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]),
                                            CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]),
                                            CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]),
                                            CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]),
                                            CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]),
                                            CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]),
                                            CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]),
                                            CardCampaign = room["ROOM_UID"].ToString(),
                                        });
                                        // The wallet row takes WALLET_DEPOSIT_AF as its value,
                                        // matching the existing wallet item above, and repeats the
                                        // room's other figures unchanged.
                                        itemLists.Add(new CardItemDetailViewModel
                                        {
                                            CardRoomUid = room["ROOM_UID"].ToString(),
                                            CardItemId = "walletDeposit",
                                            CardItemValue = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]),
                                            CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]),
                                            CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]),
                                            CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]),
                                            CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]),
                                            CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]),
                                            CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]),
                                            CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]),
                                            CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]),
                                            CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]),
                                            CardCampaign = room["ROOM_UID"].ToString(),
                                        });
                                    }
                                }
                            }
                            // Blanking CardCampaign and CardRoomUid on the original items detaches
                            // them from any room before the replacement decision below.
                            foreach (var old in item.ItemList)
                            {
                                old.CardCampaign = "";
                                old.CardRoomUid = "";
                            }
                            // Asks the BEA01 control for the TransferView property, the same name
                            // that ClearData sets and ExitView clears. Only a non-null reply
                            // replaces the bill's items with the per-room rows; otherwise the
                            // original items stay, holding the last room's figures and blank room
                            // fields.
                            object beCopyObject = Config.ctrlFactory.GetControl("BEA01").ReqProc("GetViewProperty", new Dictionary<string, object>() { { "viewName", "TransferView" } });
                            if (beCopyObject != null)
                            {
                                // Clearing and re-adding changes the collection in place, so the
                                // bill keeps its own ItemList instance.
                                item.ItemList.Clear();
                                foreach (var item1 in itemLists)
                                {
                                    item.ItemList.Add(item1);
                                }
                            }
                        });
                    }
                    else
                    {
                        this.SourceHandBill.Remove(item);
                    }
                }

            }


        }

        /// <summary>
        /// 进入房间命令
        /// </summary>
        private async void OnListenEnter(object d)
        {
            // Collapsing the operation bar first means that every error path reopens it through
            // ShowErrMsg, while successful paths leave it collapsed.
            this.IsExpander = false;
            // Room mode treats the input as a room card; the else branch treats it as a hand card
            // and works on the room state this branch leaves behind.
            if (this.IsInRoomMode)
            {
                if (!(string.IsNullOrEmpty(this.InputHandCard)))
                {
                    // Input must be exactly 19 characters. Other lengths fall through to the
                    // message below without any request.
                    if (this.InputHandCard.Length == 19)
                    {
                        var para = new Dictionary<string, object>
                        {
                            ["CARD_ID"] = this.InputHandCard
                        };
                        // The callback receives the parsed reply as its second argument. A value
                        // of "1" in retData.HANDCARD_ITEM.canUse is the only one that proceeds;
                        // any other value shows the not-usable message.
                        await this.bea01Service.GetQueryCardByCardId(para, (s, e) =>
                        {
                            if (e["retData"]["HANDCARD_ITEM"]["canUse"].ToString() == "1")
                            {
                                // handCard comes from the reply. Its CARD_ID addresses the
                                // transfer-data request and later decides which bills receive
                                // extra row copies.
                                var handCard = e["retData"]["HANDCARD_ITEM"].ToObject<HandCardDetailModel>();
                                // The new model keeps the current card's identity fields but
                                // replaces CARD_ID_LIST with the typed id in single quotes, for
                                // example 'X'. Other code finds such an id with Contains or
                                // recovers it by splitting on the quote character.
                                HandCardDetailModel model = new HandCardDetailModel
                                {
                                    CARD_ID_LIST = "'" + this.InputHandCard + "'",
                                    CARD_TYPE = this.CardModel.CARD_TYPE,
                                    SYSTEM_CODE = this.CardModel.SYSTEM_CODE,
                                    HANDCARD_UID = this.CardModel.HANDCARD_UID,
                                    ACCOUNT_ID = this.CardModel.ACCOUNT_ID,
                                    ACCOUNT_TYPE = this.CardModel.ACCOUNT_TYPE,
                                    BEHAVIOR = this.CardModel.BEHAVIOR,
                                    PLATFORM_TYPE = this.CardModel.PLATFORM_TYPE,
                                };
                                // The transfer-data request sends BEHAVIOR fixed to centonCard
                                // rather than the current model's behaviour.
                                var para1 = new Dictionary<string, object>
                                {
                                    ["CARD_ID"] = handCard.CARD_ID,
                                    ["BEHAVIOR"] = "centonCard",
                                    ["PLATFORM_TYPE"] = model.PLATFORM_TYPE,
                                    ["HANDCARD_UID"] = model.HANDCARD_UID,
                                };
                                // The first assignment only refreshes the View with the old model;
                                // the second installs the new one and refreshes again.
                                this.CardModel = this.CardModel;
                                this.CardModel = model;
                                this.bea01Service.GetTransferData(para1, (t, r) =>
                                {
                                    // Rebuilt from InputHandCard at the time the callback runs.
                                    // OnListenEnter clears InputHandCard at its end, so a callback
                                    // that runs after that point stores an empty id in quotes.
                                    this.CardModel.CARD_ID_LIST = "'" + this.InputHandCard + "'";
                                    // card is the same roomList as a JArray, or null if the value
                                    // is another token type. The row-number pass at the end walks
                                    // it.
                                    var card = r["roomList"] as JArray;
                                    JArray cardIdlist = JArray.FromObject(r["roomList"]);
                                    // Switches to hand mode, so the next Enter goes to the else
                                    // branch.
                                    this.IsInRoomMode = false;
                                    this.IsVisRoomMode = "false";
                                    // Both lists are rebuilt from this reply, dropping anything
                                    // the constructor or earlier commands collected.
                                    this.cardIds.Clear();
                                    this.roomUids.Clear();
                                    foreach (var item in cardIdlist)
                                    {
                                        this.cardIds.Add(item["CARD_ID"].ToString());
                                    }
                                    foreach (var item in this.cardIds)
                                    {
                                        // Comparing with NewHandCard and then setting it skips an
                                        // id equal to the one just handled. For ids A, A, B: A is
                                        // handled, the second A is skipped, B is handled, and
                                        // NewHandCard ends as B.
                                        if (item != this.NewHandCard)
                                        {
                                            // The dictionary takes CardModel's values now, before
                                            // the room loop below replaces CardModel with
                                            // room-only models.
                                            var para2 = new Dictionary<string, object>
                                            {
                                                ["PLAYER_ID"] = this.CardModel.PLAYER_ID,
                                                ["PLAYER_ID_ABBR"] = this.CardModel.PLAYER_ID_ABBR,
                                                ["SYSTEM_CODE"] = this.CardModel.SYSTEM_CODE,
                                                ["CARD_ID"] = item,
                                                ["CARD_TYPE"] = this.CardModel.CARD_TYPE,
                                                ["CAMPAIGN_PLAN_UID"] = this.CardModel.CAMPAIGN_PLAN_UID,
                                                ["CAMPAIGN_ID"] = this.CardModel.CAMPAIGN_ID,
                                                ["PLATFORM_TYPE"] = this.CardModel.PLATFORM_TYPE,
                                                ["BEHAVIOR"] = this.CardModel.BEHAVIOR,
                                                ["ACCOUNT_ID"] = this.CardModel.ACCOUNT_ID,
                                                ["HYBRID"] = string.IsNullOrEmpty(this.CardModel.HYBRID) ? "" : this.CardModel.HYBRID,
                                                ["HANDCARD_UID"] = this.CardModel.HANDCARD_UID
                                            };
                                            this.NewHandCard = item;
                                            this.CardModel = this.CardModel;
                                            // Records are appended to DepositList for each handled
                                            // id; earlier records are kept.
                                            this.bea01Service.GetHouseDepositRecords(para2, (k, i) =>
                                            {
                                                foreach (var dep in i.houseDepositList)
                                                {
                                                    DepositVm re = new DepositVm
                                                    {
                                                        DepLogUID = dep.DEPOSIT_LOG_UID,
                                                        DepositType = dep.DEPOSIT_TYPE,
                                                        DepositAmount = dep.DEPOSIT_AMOUNT,
                                                        HousePlayCreditBefore = dep.HOUSE_PLAY_CREDIT_BF,
                                                        HousePlayCreditOffset = dep.HOUSE_PLAY_CREDIT_OS,
                                                        HousePlayCreditAfter = dep.HOUSE_PLAY_CREDIT_AF,
                                                        WalletDepositBefore = dep.WALLET_DEPOSIT_BF,
                                                        WalletDepositOffset = dep.WALLET_DEPOSIT_OS,
                                                        WalletDepositAfter = dep.WALLET_DEPOSIT_AF,
                                                        WalletPointOffset = dep.WALLET_POINT_OS,
                                                        DEP_INFO = dep.DEP_INFO,
                                                    };
                                                    this.DepositList.Add(re);
                                                }

                                            });
                                            // This scan runs once per handled id, so a qualifying
                                            // room enters roomUids once for each of them. Two
                                            // handled ids and one room with empty roomUid and
                                            // REMARK give two identical entries.
                                            foreach (var room in r["roomList"])
                                            {
                                                if (string.IsNullOrEmpty(room["roomUid"].ToString() + room["REMARK"].ToString()))
                                                {
                                                    this.roomUids.Add(room["ROOM_UID"].ToString());
                                                }
                                            }
                                        }
                                    }
                                    //遍历所有房间里的积分
                                    List<CardItemDetailViewModel> itemLists = new List<CardItemDetailViewModel>();
                                    if (r != null)
                                    {
                                        if (r["roomList"].Count() > 0)
                                        {
                                            foreach (var room in r["roomList"])
                                            {
                                                // Each room replaces CardModel with a model holding
                                                // only ROOM_UID. After the loop, CardModel.ROOM_UID
                                                // is the last room's id and the other card fields
                                                // are whatever a new HandCardDetailModel holds.
                                                HandCardDetailModel model1 = new HandCardDetailModel
                                                {
                                                    ROOM_UID = room["ROOM_UID"].ToString()
                                                };
                                                // The self-assignment repeats the View refresh that
                                                // the line above already triggered.
                                                this.CardModel = model1;
                                                this.CardModel = this.CardModel;
                                                // model is the card model built before the request.
                                                // Its CardBillDetailList items receive each room's
                                                // figures in turn and end with the last room's.
                                                foreach (var zou in model.CardBillDetailList)
                                                {
                                                    if (zou.CardItemId == "housePlayCredit")
                                                    {
                                                        zou.CardRoomUid = room["ROOM_UID"].ToString();
                                                        zou.CardItemValue = Convert.ToDouble(room["HOUSE_PLAY_CREDIT"]);
                                                        zou.CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]);
                                                        zou.CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]);
                                                        zou.CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]);
                                                        zou.CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]);
                                                        zou.CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]);
                                                        zou.CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]);
                                                        zou.CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]);
                                                        zou.CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]);
                                                        zou.CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]);
                                                        zou.CardDepositType = room["DEPOSIT_TYPE"].ToString();
                                                    }
                                                    else if (zou.ParaKey == "WalletDeposit")
                                                    {
                                                        zou.CardRoomUid = room["ROOM_UID"].ToString();
                                                        zou.CardItemValue = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]);
                                                        zou.CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]);
                                                        zou.CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]);
                                                        zou.CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]);
                                                        zou.CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]);
                                                        zou.CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]);
                                                        zou.CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]);
                                                        zou.CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]);
                                                        zou.CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]);
                                                        zou.CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]);
                                                        zou.CardDepositType = room["DEPOSIT_TYPE"].ToString();
                                                    }
                                                }
                                                itemLists.Add(new CardItemDetailViewModel
                                                {
                                                    CardRoomUid = room["ROOM_UID"].ToString(),
                                                    CardItemId = "housePlayCredit",
                                                    CardItemValue = Convert.ToDouble(room["HOUSE_PLAY_CREDIT"]),
                                                    CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]),
                                                    CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]),
                                                    CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]),
                                                    CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]),
                                                    CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]),
                                                    CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]),
                                                    CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]),
                                                    CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]),
                                                    CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]),
                                                    CardCampaign = room["ROOM_UID"].ToString(),
                                                });
                                                itemLists.Add(new CardItemDetailViewModel
                                                {
                                                    CardRoomUid = room["ROOM_UID"].ToString(),
                                                    CardItemId = "walletDeposit",
                                                    CardItemValue = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]),
                                                    CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]),
                                                    CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]),
                                                    CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]),
                                                    CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]),
                                                    CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]),
                                                    CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]),
                                                    CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]),
                                                    CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]),
                                                    CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]),
                                                    CardCampaign = room["ROOM_UID"].ToString(),
                                                });
                                            }
                                        }
                                    }
                                    // Clears the numeric figures of every credit and wallet item
                                    // in every bill, leaving their ids, room id and deposit type
                                    // in place, before the new rows are placed.
                                    foreach (var item in SourceHandBill)
                                    {
                                        foreach (var zou in item.ItemList)
                                        {
                                            if (zou.CardItemId == "housePlayCredit")
                                            {
                                                zou.CardItemValue = 0;
                                                zou.CardDepositAmount = 0;
                                                zou.CardHousePlayCreditBF = 0;
                                                zou.CardHousePlayCreditOffset = 0;
                                                zou.CardHousePlayCreditAF = 0;
                                                zou.CardWalletDepositBF = 0;
                                                zou.CardWalletDepositOffset = 0;
                                                zou.CardWalletDepositAF = 0;
                                                zou.CardWalletPointOffset = 0;
                                                zou.CardRoomRebate = 0;
                                            }
                                            else if (zou.ParaKey == "WalletDeposit")
                                            {
                                                zou.CardItemValue = 0;
                                                zou.CardDepositAmount = 0;
                                                zou.CardHousePlayCreditBF = 0;
                                                zou.CardHousePlayCreditOffset = 0;
                                                zou.CardHousePlayCreditAF = 0;
                                                zou.CardWalletDepositBF = 0;
                                                zou.CardWalletDepositOffset = 0;
                                                zou.CardWalletDepositAF = 0;
                                                zou.CardWalletPointOffset = 0;
                                                zou.CardRoomRebate = 0;
                                            }
                                        }

                                    }
                                    // count counts placements across all rows and bills; once it
                                    // is above zero, no later row clears a list.
                                    int count = 0;
                                    foreach (var item in itemLists)
                                    {
                                        foreach (var item1 in SourceHandBill)
                                        {
                                            // Only rows of the room now in CardModel.ROOM_UID, the
                                            // last room in the reply, pass this test; rows of
                                            // other rooms are not placed anywhere.
                                            if (item.CardRoomUid == this.CardModel.ROOM_UID)
                                            {
                                                // The first matching row clears the first bill's
                                                // list and becomes its only item; no other bill's
                                                // list is cleared.
                                                if (count == 0)
                                                {
                                                    item1.ItemList.Clear();
                                                    item1.ItemList.Add(item);
                                                    count++;
                                                }
                                                else
                                                {
                                                    // Later rows go into an empty list, or into a list
                                                    // that holds a housePlayCredit item; otherwise the
                                                    // list's first item is appended again. With last
                                                    // room R and bills B1 and B2: credit R clears B1 and
                                                    // goes in; at B2 it goes in if B2 holds a credit
                                                    // item, else B2 repeats its first item; wallet R
                                                    // then goes into B1, which now holds a credit item.
                                                    if (item1.ItemList.Count <= 0)
                                                    {
                                                        item1.ItemList.Add(item);
                                                    }
                                                    else
                                                    {
                                                        var dep = item1.ItemList.FirstOrDefault(it => it.CardItemId == "housePlayCredit");
                                                        if (dep != null)
                                                        {
                                                            item1.ItemList.Add(item);
                                                        }
                                                        else
                                                        {
                                                            item1.ItemList.Add(item1.ItemList[0]);
                                                        }
                                                    }

                                                }
                                            }
                                        }

                                    }
                                    //更改行号
                                    foreach (var item in SourceHandBill)
                                    {
                                        // Bills other than the queried card receive one extra copy
                                        // of their first item per room, since itemLists holds two
                                        // rows per room: three rooms give six rows and three
                                        // copies. An empty ItemList would make the ItemList[0]
                                        // access throw.
                                        if (item.HandCardId != handCard.CARD_ID)
                                        {
                                            for (int i = 0; i < itemLists.Count / 2; i++)
                                            {
                                                item.ItemList.Add(item.ItemList[0]);
                                            }
                                        }
                                    }
                                    // number is shared by all bills and not reset, so a second
                                    // bill continues from the index where the first stopped.
                                    int number = 0;
                                    foreach (var item in SourceHandBill)
                                    {
                                        if (item.HandCardId != handCard.CARD_ID)
                                        {
                                            foreach (var room in card)
                                            {
                                                // Each room labels the next two items with its
                                                // ROOM_UID. For a bill with four items and rooms R1
                                                // and R2, items 0 and 1 get R1, items 2 and 3 get
                                                // R2, and number ends at 4. When fewer than two
                                                // items remain, the loop stops.
                                                if (number + 1 < item.ItemList.Count)
                                                {
                                                    item.ItemList[number].CardRoomUid = room["ROOM_UID"].ToString();
                                                    item.ItemList[number + 1].CardRoomUid = room["ROOM_UID"].ToString();
                                                    number = number + 2;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                });
                            }
                            else
                            {
                                // The lowercase cardType key picks the message: "1" selects the
                                // hand-card text and any other value the item-card text.
                                // ShowErrMsg adds its own {0} prefix, so the dialog text starts
                                // with two of them.
                                string errMsg = e["retData"]["HANDCARD_ITEM"]["cardType"].ToString() == "1" ? BN_Controls.LocalizationHelper.GetString("HandCardNotCanUse") : BN_Controls.LocalizationHelper.GetString("ItemCardNotCanUse");
                                this.ShowErrMsg("{0}" + errMsg);
                            }
                        });
                    }
                    else
                    {
                        // An 18-character input selects the Yiweih text and every other wrong
                        // length the Liuweih text; no request is sent.
                        var lengstr = this.InputHandCard.Length == 18 ? BN_Controls.LocalizationHelper.GetString("Yiweih") : BN_Controls.LocalizationHelper.GetString("Liuweih");
                        this.ShowErrMsg(BN_Controls.LocalizationHelper.GetString("RoomIdNotFull") + "{0}" + lengstr + BN_Controls.LocalizationHelper.GetString("Inputcorrectinformation"));
                    }
                }
                else
                {
                    // Empty input only shows the prompt; InputHandCard is still cleared at the end
                    // of the method.
                    this.ShowErrMsg(BN_Controls.LocalizationHelper.GetString("PleaseEnterRoomId"));
                }
            }
            else
            {
                // Hand-card branch: the same length and usability checks, plus two occupancy
                // checks before the transfer-data request.
                if (!(string.IsNullOrEmpty(this.InputHandCard)))
                {
                    if (this.InputHandCard.Length == 19)
                    {
                        var para = new Dictionary<string, object>
                        {
                            ["CARD_ID"] = this.InputHandCard
                        };
                        await this.bea01Service.GetQueryCardByCardId(para, (s, e) =>
                        {
                            if (e["retData"]["HANDCARD_ITEM"]["canUse"].ToString() == "1")
                            {
                                // Same identity copy as in room mode, plus ROOM_UID, which is kept
                                // or made an empty string and later decides which rows are placed.
                                HandCardDetailModel model = new HandCardDetailModel
                                {
                                    CARD_ID_LIST = "'" + this.InputHandCard + "'",
                                    CARD_TYPE = this.CardModel.CARD_TYPE,
                                    SYSTEM_CODE = this.CardModel.SYSTEM_CODE,
                                    HANDCARD_UID = this.CardModel.HANDCARD_UID,
                                    ACCOUNT_ID = this.CardModel.ACCOUNT_ID,
                                    ACCOUNT_TYPE = this.CardModel.ACCOUNT_TYPE,
                                    BEHAVIOR = this.CardModel.BEHAVIOR,
                                    PLATFORM_TYPE = this.CardModel.PLATFORM_TYPE,
                                    ROOM_UID = string.IsNullOrEmpty(this.CardModel.ROOM_UID) ? "" : this.CardModel.ROOM_UID
                                };
                                // Rejects an id that is already in the current CARD_ID_LIST; a
                                // null list counts as empty. With CARD_ID_LIST 'X', entering X
                                // shows the occupied message.
                                if (!((this.CardModel.CARD_ID_LIST ?? "").Contains("'" + this.InputHandCard + "'")))
                                {
                                    // CanOccupation also rejects an id that appears as
                                    // CardCampaign on an item of another bill.
                                    if (this.CanOccupation())
                                    {
                                        var para1 = new Dictionary<string, object>
                                        {
                                            ["CARD_ID"] = this.InputHandCard,
                                            ["BEHAVIOR"] = this.CardModel.BEHAVIOR,
                                            ["PLATFORM_TYPE"] = this.CardModel.PLATFORM_TYPE,
                                            ["HANDCARD_UID"] = this.CardModel.HANDCARD_UID,
                                        };
                                        // Refreshes the View with the old model, then installs the
                                        // new one that holds the entered id.
                                        this.CardModel = this.CardModel;
                                        this.CardModel = model;
                                        this.bea01Service.GetTransferData(para1, (t, r) =>
                                        {
                                            // Returns to room mode with the default tooltip.
                                            // IsInRoomMode is assigned twice, and each assignment
                                            // runs UpdateView.
                                            this.CardModel.CARD_ID_LIST = "'" + this.InputHandCard + "'";
                                            this.InputToolTip = BN_Controls.LocalizationHelper.GetString("InputToolTip");
                                            this.IsInRoomMode = true;
                                            this.IsVisRoomMode = "true";
                                            JArray cardIdlist = JArray.FromObject(r["roomList"]);
                                            this.IsInRoomMode = true;
                                            this.cardIds.Clear();
                                            this.roomUids.Clear();
                                            foreach (var item in cardIdlist)
                                            {
                                                this.cardIds.Add(item["CARD_ID"].ToString());
                                            }
                                            foreach (var item in this.cardIds)
                                            {

                                                // Ids equal to the entered card are skipped, so
                                                // deposit records are fetched only for the other
                                                // cards in the reply.
                                                if (item != this.InputHandCard)
                                                {
                                                    // Unlike the room-mode request, this one sends no
                                                    // campaign fields, takes ACCOUNT_ID from the
                                                    // logged-in operator and passes HYBRID as it is,
                                                    // without substituting an empty string.
                                                    var para2 = new Dictionary<string, object>
                                                    {
                                                        ["PLAYER_ID"] = this.CardModel.PLAYER_ID,
                                                        ["PLAYER_ID_ABBR"] = this.CardModel.PLAYER_ID_ABBR,
                                                        ["SYSTEM_CODE"] = this.CardModel.SYSTEM_CODE,
                                                        ["CARD_ID"] = item,
                                                        ["CARD_TYPE"] = this.CardModel.CARD_TYPE,
                                                        ["PLATFORM_TYPE"] = this.CardModel.PLATFORM_TYPE,
                                                        ["BEHAVIOR"] = this.CardModel.BEHAVIOR,
                                                        ["ACCOUNT_ID"] = Config.Operator.UserId,
                                                        ["HYBRID"] = this.CardModel.HYBRID,
                                                        ["HANDCARD_UID"] = this.CardModel.HANDCARD_UID
                                                    };
                                                    this.CardModel = this.CardModel;
                                                    this.bea01Service.GetHouseDepositRecords(para2, (k, i) =>
                                                    {
                                                        foreach (var dep in i.houseDepositList)
                                                        {
                                                            DepositVm re = new DepositVm
                                                            {
                                                                DepLogUID = dep.DEPOSIT_LOG_UID,
                                                                DepositType = dep.DEPOSIT_TYPE,
                                                                DepositAmount = dep.DEPOSIT_AMOUNT,
                                                                HousePlayCreditBefore = dep.HOUSE_PLAY_CREDIT_BF,
                                                                HousePlayCreditOffset = dep.HOUSE_PLAY_CREDIT_OS,
                                                                HousePlayCreditAfter = dep.HOUSE_PLAY_CREDIT_AF,
                                                                WalletDepositBefore = dep.WALLET_DEPOSIT_BF,
                                                                WalletDepositOffset = dep.WALLET_DEPOSIT_OS,
                                                                WalletDepositAfter = dep.WALLET_DEPOSIT_AF,
                                                                WalletPointOffset = dep.WALLET_POINT_OS,
                                                                DEP_INFO = dep.DEP_INFO,
                                                            };
                                                            this.DepositList.Add(re);
                                                        }

                                                    });
                                                    // Every room with a ROOM_UID key is added, once per
                                                    // handled id. ToString returns a string, so the test
                                                    // passes whenever the key is present.
                                                    foreach (var room in r["roomList"])
                                                    {
                                                        if (room["ROOM_UID"].ToString() != null)
                                                        {
                                                            this.roomUids.Add(room["ROOM_UID"].ToString());
                                                        }
                                                    }
                                                }
                                            }
                                            //遍历所有房间里的积分
                                            List<CardItemDetailViewModel> itemLists = new List<CardItemDetailViewModel>();
                                            if (r != null)
                                            {
                                                if (r["roomList"].Count() > 0)
                                                {
                                                    foreach (var room in r["roomList"])
                                                    {
                                                        HandCardDetailModel model1 = new HandCardDetailModel
                                                        {
                                                            ROOM_UID = room["ROOM_UID"].ToString()
                                                        };
                                                        this.CardModel = model1;
                                                        this.CardModel = this.CardModel;
                                                        foreach (var zou in model.CardBillDetailList)
                                                        {
                                                            if (zou.CardItemId == "housePlayCredit")
                                                            {
                                                                zou.CardRoomUid = room["ROOM_UID"].ToString();
                                                                zou.CardItemValue = Convert.ToDouble(room["HOUSE_PLAY_CREDIT"]);
                                                                zou.CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]);
                                                                zou.CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]);
                                                                zou.CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]);
                                                                zou.CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]);
                                                                zou.CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]);
                                                                zou.CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]);
                                                                zou.CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]);
                                                                zou.CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]);
                                                                zou.CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]);
                                                                zou.CardDepositType = room["DEPOSIT_TYPE"].ToString();
                                                            }
                                                            else if (zou.ParaKey == "WalletDeposit")
                                                            {
                                                                zou.CardRoomUid = room["ROOM_UID"].ToString();
                                                                zou.CardItemValue = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]);
                                                                zou.CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]);
                                                                zou.CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]);
                                                                zou.CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]);
                                                                zou.CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]);
                                                                zou.CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]);
                                                                zou.CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]);
                                                                zou.CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]);
                                                                zou.CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]);
                                                                zou.CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]);
                                                                zou.CardDepositType = room["DEPOSIT_TYPE"].ToString();
                                                            }
                                                        }
                                                        itemLists.Add(new CardItemDetailViewModel
                                                        {
                                                            CardRoomUid = room["ROOM_UID"].ToString(),
                                                            CardItemId = "housePlayCredit",
                                                            CardItemValue = Convert.ToDouble(room["HOUSE_PLAY_CREDIT"]),
                                                            CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]),
                                                            CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]),
                                                            CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]),
                                                            CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]),
                                                            CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]),
                                                            CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]),
                                                            CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]),
                                                            CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]),
                                                            CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]),
                                                            CardCampaign = room["ROOM_UID"].ToString(),
                                                        });
                                                        itemLists.Add(new CardItemDetailViewModel
                                                        {
                                                            CardRoomUid = room["ROOM_UID"].ToString(),
                                                            CardItemId = "walletDeposit",
                                                            CardItemValue = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]),
                                                            CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]),
                                                            CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]),
                                                            CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]),
                                                            CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]),
                                                            CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]),
                                                            CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]),
                                                            CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]),
                                                            CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]),
                                                            CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]),
                                                            CardCampaign = room["ROOM_UID"].ToString(),
                                                        });
                                                    }
                                                }
                                            }
                                            // Same reset as in room mode: the numeric figures of
                                            // every credit and wallet item are zeroed before
                                            // placement.
                                            foreach (var item in SourceHandBill)
                                            {
                                                foreach (var zou in item.ItemList)
                                                {
                                                    if (zou.CardItemId == "housePlayCredit")
                                                    {
                                                        zou.CardItemValue = 0;
                                                        zou.CardDepositAmount = 0;
                                                        zou.CardHousePlayCreditBF = 0;
                                                        zou.CardHousePlayCreditOffset = 0;
                                                        zou.CardHousePlayCreditAF = 0;
                                                        zou.CardWalletDepositBF = 0;
                                                        zou.CardWalletDepositOffset = 0;
                                                        zou.CardWalletDepositAF = 0;
                                                        zou.CardWalletPointOffset = 0;
                                                        zou.CardRoomRebate = 0;
                                                    }
                                                    else if (zou.ParaKey == "WalletDeposit")
                                                    {
                                                        zou.CardItemValue = 0;
                                                        zou.CardDepositAmount = 0;
                                                        zou.CardHousePlayCreditBF = 0;
                                                        zou.CardHousePlayCreditOffset = 0;
                                                        zou.CardHousePlayCreditAF = 0;
                                                        zou.CardWalletDepositBF = 0;
                                                        zou.CardWalletDepositOffset = 0;
                                                        zou.CardWalletDepositAF = 0;
                                                        zou.CardWalletPointOffset = 0;
                                                        zou.CardRoomRebate = 0;
                                                    }
                                                }
                                            }
                                            int count = 0;
                                            foreach (var item in itemLists)
                                            {
                                                foreach (var item1 in SourceHandBill)
                                                {
                                                    // Placement here matches model.ROOM_UID, the room
                                                    // carried over from the card model before the
                                                    // request, not the last room of the reply. With an
                                                    // empty carried room, only rows whose room id is
                                                    // empty would match.
                                                    if (item.CardRoomUid == model.ROOM_UID)
                                                    {
                                                        if (count == 0)
                                                        {
                                                            item1.ItemList.Clear();
                                                            item1.ItemList.Add(item);
                                                            count++;
                                                        }
                                                        else
                                                        {
                                                            if (item1.ItemList.Count <= 0)
                                                            {
                                                                item1.ItemList.Add(item);
                                                            }
                                                            else
                                                            {
                                                                var dep = item1.ItemList.FirstOrDefault(it => it.CardItemId == "housePlayCredit");
                                                                if (dep != null)
                                                                {
                                                                    item1.ItemList.Add(item);
                                                                }
                                                                else
                                                                {
                                                                    item1.ItemList.Add(item1.ItemList[0]);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        });
                                    }
                                    else
                                    {
                                        // Both rejection paths show the same occupied message,
                                        // chosen by cardType as elsewhere.
                                        this.ShowErrMsg(e["retData"]["HANDCARD_ITEM"]["cardType"].ToString() == "1" ? BN_Controls.LocalizationHelper.GetString("HandCardHasBeenOccupied") : BN_Controls.LocalizationHelper.GetString("ItemCardHasBeenOccupied"));
                                    }
                                }
                                else
                                {
                                    this.ShowErrMsg(e["retData"]["HANDCARD_ITEM"]["cardType"].ToString() == "1" ? BN_Controls.LocalizationHelper.GetString("HandCardHasBeenOccupied") : BN_Controls.LocalizationHelper.GetString("ItemCardHasBeenOccupied"));
                                }
                            }
                            else
                            {
                                string errMsg = e["retData"]["HANDCARD_ITEM"]["cardType"].ToString() == "1" ? BN_Controls.LocalizationHelper.GetString("HandCardNotCanUse") : BN_Controls.LocalizationHelper.GetString("ItemCardNotCanUse");
                                this.ShowErrMsg("{0}" + errMsg);
                            }
                        });
                    }
                    else
                    {
                        // Same length rule as room mode, with the hand-card text in front.
                        var lengstr = this.InputHandCard.Length == 18 ? BN_Controls.LocalizationHelper.GetString("Yiweih") : BN_Controls.LocalizationHelper.GetString("Liuweih");
                        this.ShowErrMsg(BN_Controls.LocalizationHelper.GetString("HandCardNotFull") + "{0}" + lengstr + BN_Controls.LocalizationHelper.GetString("Inputcorrectinformation"));
                    }
                }
                else
                {
                    // Empty input in hand mode shows the hand-card prompt instead of the room
                    // prompt.
                    this.ShowErrMsg(BN_Controls.LocalizationHelper.GetString("PleaseEnterHandCard"));
                }
            }
            // Runs after the awaited query and after any error, so the input box is emptied
            // whatever happened; callbacks that run later read the empty value.
            this.InputHandCard = "";
        }

        /// <summary>
        /// 提交命令
        /// </summary>
        private async void OnClickSubmit(object d)
        {
            // Only non-empty input is accepted. There is no length check here, unlike the other
            // two commands.
            if (!(string.IsNullOrEmpty(this.InputHandCard)))
            {
                // Wrapping in quotes and splitting on the quote keeps the text before any quote
                // the operator typed: X gives X, and X'Y gives X. Commas are kept, so for X,Y the
                // query below receives the whole X,Y.
                string trueCardId = "'" + this.InputHandCard + "'";
                trueCardId = trueCardId.Split('\'')[1];
                var para = new Dictionary<string, object>
                {
                    ["CARD_ID"] = trueCardId
                };
                // One query result decides for all ids: if it is usable, each comma-separated id
                // is processed in turn.
                await this.bea01Service.GetQueryCardByCardId(para, (s, e) =>
                {
                    if (e["retData"]["HANDCARD_ITEM"]["canUse"].ToString() == "1")
                    {
                        string cardIdList = this.InputHandCard;
                        // Each id gets its own model, its own checks and its own transfer-data
                        // request, so X,Y sends two requests.
                        string[] IdList = cardIdList.Split(',');
                        foreach (string id in IdList)
                        {
                            HandCardDetailModel model = new HandCardDetailModel
                            {
                                CARD_ID_LIST = "'" + id + "'",
                                CARD_TYPE = this.CardModel.CARD_TYPE,
                                SYSTEM_CODE = this.CardModel.SYSTEM_CODE,
                                HANDCARD_UID = this.CardModel.HANDCARD_UID,
                                ACCOUNT_ID = this.CardModel.ACCOUNT_ID,
                                ACCOUNT_TYPE = this.CardModel.ACCOUNT_TYPE,
                                BEHAVIOR = this.CardModel.BEHAVIOR,
                                PLATFORM_TYPE = this.CardModel.PLATFORM_TYPE,
                                ROOM_UID = string.IsNullOrEmpty(this.CardModel.ROOM_UID) ? "" : this.CardModel.ROOM_UID
                            };
                            // The check uses CardModel as it is when this iteration runs, and an
                            // earlier iteration may already have replaced it with the model for
                            // its id.
                            if (!((this.CardModel.CARD_ID_LIST ?? "").Contains("'" + id + "'")))
                            {
                                // CanOccupation reads the whole InputHandCard, not the current id.
                                if (this.CanOccupation())
                                {
                                    this.CardModel = this.CardModel;
                                    this.CardModel = model;
                                    // The request uses the BEHAVIOR, PLATFORM_TYPE and
                                    // HANDCARD_UID of the model just installed, which it copied
                                    // from the previous CardModel.
                                    this.bea01Service.GetTransferData(new Dictionary<string, object>() { { "CARD_ID", id }, { "BEHAVIOR", this.CardModel.BEHAVIOR }, { "PLATFORM_TYPE", this.CardModel.PLATFORM_TYPE }, { "HANDCARD_UID", this.CardModel.HANDCARD_UID } }, (t, r) =>
                                    {
                                        // The loop id captured by the callback sets CARD_ID_LIST,
                                        // so it names this id even when several ids are submitted.
                                        this.CardModel.CARD_ID_LIST = "'" + id + "'";
                                        // This tooltip value is what the HouseIdSucessed
                                        // comparisons below see, and it selects the success text
                                        // during placement.
                                        this.InputToolTip = BN_Controls.LocalizationHelper.GetString("OneCardOccupation");
                                        this.IsInRoomMode = true;
                                        this.IsVisRoomMode = "true";
                                        // Both lists are projected from roomList through dynamic
                                        // access; a row without CARD_ID or ROOM_UID gives null for
                                        // that entry.
                                        IList<string> cardIdlist = JArray.FromObject(r["roomList"]).Cast<dynamic>().Select(p => (string)p.CARD_ID).ToList();
                                        IList<string> roomUidlist1 = JArray.FromObject(r["roomList"]).Cast<dynamic>().Select(q => (string)q.ROOM_UID).ToList();

                                        //遍历所有房间里的积分
                                        List<CardItemDetailViewModel> itemLists = new List<CardItemDetailViewModel>();
                                        if (r != null)
                                        {
                                            if (r["roomList"].Count() > 0)
                                            {
                                                foreach (var room in r["roomList"])
                                                {
                                                    HandCardDetailModel model1 = new HandCardDetailModel
                                                    {
                                                        ROOM_UID = room["ROOM_UID"].ToString()
                                                    };
                                                    // Unlike the Enter command, the current model is
                                                    // changed in place. After the loop
                                                    // CardModel.ROOM_UID holds the last room's id and
                                                    // the model's other fields are kept.
                                                    this.CardModel.ROOM_UID = model1.ROOM_UID;
                                                    this.CardModel = this.CardModel;


                                                    // A reply with one card writes hand mode to the
                                                    // backing field without running UpdateView. The View
                                                    // receives it at the next setter call, such as the
                                                    // self-assignment before the record request.
                                                    if (cardIdlist.Count == 1)
                                                    {
                                                        this.m_IsInRoomMode = false;
                                                        // InputToolTip was set to the OneCardOccupation text
                                                        // above. Unless that text equals HouseIdSucessed,
                                                        // the list is replaced before each add and keeps one
                                                        // entry.
                                                        if (this.InputToolTip != BN_Controls.LocalizationHelper.GetString("HouseIdSucessed"))
                                                        {
                                                            this.cardIds = new List<string>();
                                                        }
                                                        this.cardIds.Add(id);

                                                    }
                                                    else
                                                    {
                                                        this.m_IsInRoomMode = true;
                                                        // Because the reset sits inside the loop, ids A, B
                                                        // and C leave cardIds holding only C under the same
                                                        // tooltip condition.
                                                        foreach (var item in cardIdlist)
                                                        {
                                                            if (this.InputToolTip != BN_Controls.LocalizationHelper.GetString("HouseIdSucessed"))
                                                            {
                                                                this.cardIds = new List<string>();
                                                            }
                                                            this.cardIds.Add(item);
                                                        }
                                                    }
                                                    foreach (var room1 in r["roomList"])
                                                    {
                                                        // Collects rooms whose id is empty or equals the
                                                        // current room. Under the reset condition only the
                                                        // last match stays in roomUids.
                                                        if (string.IsNullOrEmpty(room1["ROOM_UID"].ToString()) || room1["ROOM_UID"].ToString() == room["ROOM_UID"].ToString())
                                                        {
                                                            if (this.InputToolTip != BN_Controls.LocalizationHelper.GetString("HouseIdSucessed"))
                                                            {
                                                                this.roomUids = new List<string>();
                                                            }
                                                            this.roomUids.Add(room1["ROOM_UID"].ToString());
                                                        }
                                                    }
                                                    // The record request is built per room but always
                                                    // names the submitted id; CardModel's campaign and
                                                    // HYBRID values are read as they stand after the
                                                    // room update above.
                                                    var para2 = new Dictionary<string, object>
                                                    {
                                                        ["PLAYER_ID"] = this.CardModel.PLAYER_ID,
                                                        ["PLAYER_ID_ABBR"] = this.CardModel.PLAYER_ID_ABBR,
                                                        ["SYSTEM_CODE"] = this.CardModel.SYSTEM_CODE,
                                                        ["CARD_ID"] = id,
                                                        ["CARD_TYPE"] = this.CardModel.CARD_TYPE,
                                                        ["CAMPAIGN_PLAN_UID"] = this.CardModel.CAMPAIGN_PLAN_UID,
                                                        ["CAMPAIGN_ID"] = this.CardModel.CAMPAIGN_ID,
                                                        ["PLATFORM_TYPE"] = this.CardModel.PLATFORM_TYPE,
                                                        ["BEHAVIOR"] = this.CardModel.BEHAVIOR,
                                                        ["ACCOUNT_ID"] = this.CardModel.ACCOUNT_ID,
                                                        ["HYBRID"] = string.IsNullOrEmpty(this.CardModel.HYBRID) ? "" : this.CardModel.HYBRID,
                                                        ["HANDCARD_UID"] = this.CardModel.HANDCARD_UID
                                                    };
                                                    this.CardModel = this.CardModel;
                                                    this.bea01Service.GetHouseDepositRecords(para2, (k, i) =>
                                                    {
                                                        List<DepositVm> depositList = new List<DepositVm>();
                                                        foreach (var dep in i.houseDepositList)
                                                        {
                                                            DepositVm re = new DepositVm
                                                            {
                                                                DepLogUID = dep.DEPOSIT_LOG_UID,
                                                                DepositType = dep.DEPOSIT_TYPE,
                                                                DepositAmount = dep.DEPOSIT_AMOUNT,
                                                                HousePlayCreditBefore = dep.HOUSE_PLAY_CREDIT_BF,
                                                                HousePlayCreditOffset = dep.HOUSE_PLAY_CREDIT_OS,
                                                                HousePlayCreditAfter = dep.HOUSE_PLAY_CREDIT_AF,
                                                                WalletDepositBefore = dep.WALLET_DEPOSIT_BF,
                                                                WalletDepositOffset = dep.WALLET_DEPOSIT_OS,
                                                                WalletDepositAfter = dep.WALLET_DEPOSIT_AF,
                                                                WalletPointOffset = dep.WALLET_POINT_OS,
                                                                DEP_INFO = dep.DEP_INFO,
                                                            };
                                                            depositList.Add(re);
                                                        }
                                                        // This path replaces DepositList with a fresh
                                                        // collection for the current id instead of
                                                        // appending. The View receives the new instance only
                                                        // at the next UpdateView, because assigning
                                                        // DepositList does not call it.
                                                        this.DepositList = new ObservableCollection<DepositVm>(depositList);
                                                    });



                                                    // Same two rows per room as the other paths, credit
                                                    // and then wallet, each tagged with the room id in
                                                    // CardRoomUid and CardCampaign.
                                                    itemLists.Add(new CardItemDetailViewModel
                                                    {
                                                        CardRoomUid = room["ROOM_UID"].ToString(),
                                                        CardItemId = "housePlayCredit",
                                                        CardItemValue = Convert.ToDouble(room["HOUSE_PLAY_CREDIT"]),
                                                        CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]),
                                                        CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]),
                                                        CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]),
                                                        CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]),
                                                        CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]),
                                                        CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]),
                                                        CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]),
                                                        CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]),
                                                        CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]),
                                                        CardCampaign = room["ROOM_UID"].ToString(),
                                                    });
                                                    itemLists.Add(new CardItemDetailViewModel
                                                    {
                                                        CardRoomUid = room["ROOM_UID"].ToString(),
                                                        CardItemId = "walletDeposit",
                                                        CardItemValue = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]),
                                                        CardDepositAmount = Convert.ToDouble(room["DEPOSIT_AMOUNT"]),
                                                        CardHousePlayCreditBF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_BF"]),
                                                        CardHousePlayCreditOffset = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_OS"]),
                                                        CardHousePlayCreditAF = Convert.ToDouble(room["HOUSE_PLAY_CREDIT_AF"]),
                                                        CardWalletDepositBF = Convert.ToDouble(room["WALLET_DEPOSIT_BF"]),
                                                        CardWalletDepositOffset = Convert.ToDouble(room["WALLET_DEPOSIT_OS"]),
                                                        CardWalletDepositAF = Convert.ToDouble(room["WALLET_DEPOSIT_AF"]),
                                                        CardWalletPointOffset = Convert.ToDouble(room["WALLET_POINT_OS"]),
                                                        CardRoomRebate = Convert.ToDouble(room["ROOM_REBATE"]),
                                                        CardCampaign = room["ROOM_UID"].ToString(),
                                                    });
                                                }
                                            }
                                        }
                                        int count1 = 0;
                                        // A cardAvailable of "2" in the transfer reply shows the
                                        // occupied message and skips placement entirely.
                                        if (r["cardAvailable"].ToString() == "2")
                                        {
                                            this.ShowErrMsg(e["retData"]["HANDCARD_ITEM"]["cardType"].ToString() == "1" ? BN_Controls.LocalizationHelper.GetString("HandCardHasBeenOccupied") : BN_Controls.LocalizationHelper.GetString("ItemCardHasBeenOccupied"));
                                        }
                                        else
                                        {
                                            foreach (var item in itemLists)
                                            {
                                                foreach (var item1 in this.SourceHandBill)
                                                {
                                                    // Rows are matched against CardModel.ROOM_UID, the
                                                    // last room written in the loop above, so only that
                                                    // room's two rows are placed.
                                                    if (item.CardRoomUid == this.CardModel.ROOM_UID)
                                                    {
                                                        if (count1 == 0)
                                                        {
                                                            item1.ItemList.Clear();
                                                            // The success text depends on the tooltip:
                                                            // OneCardOccupation gives CardOccupySuccess, and any
                                                            // other value gives HouseIdSucessed. InputHandCard
                                                            // is cleared each time a row is placed.
                                                            if (this.InputToolTip == BN_Controls.LocalizationHelper.GetString("OneCardOccupation"))
                                                            {
                                                                this.TextInfo = BN_Controls.LocalizationHelper.GetString("CardOccupySuccess");
                                                            }
                                                            else
                                                            {
                                                                this.TextInfo = BN_Controls.LocalizationHelper.GetString("HouseIdSucessed");
                                                            }
                                                            this.InputHandCard = "";
                                                            item1.ItemList.Add(item);
                                                            count1++;
                                                        }
                                                        else
                                                        {
                                                            if (item1.ItemList.Count <= 0)
                                                            {
                                                                if (this.InputToolTip == BN_Controls.LocalizationHelper.GetString("OneCardOccupation"))
                                                                {
                                                                    this.TextInfo = BN_Controls.LocalizationHelper.GetString("CardOccupySuccess");
                                                                }
                                                                else
                                                                {
                                                                    this.TextInfo = BN_Controls.LocalizationHelper.GetString("HouseIdSucessed");
                                                                }
                                                                this.InputHandCard = "";
                                                                item1.ItemList.Add(item);
                                                            }
                                                            else
                                                            {
                                                                var dep = item1.ItemList.FirstOrDefault(it => it.CardItemId == "housePlayCredit");
                                                                if (dep != null)
                                                                {
                                                                    if (this.InputToolTip == BN_Controls.LocalizationHelper.GetString("OneCardOccupation"))
                                                                    {
                                                                        this.TextInfo = BN_Controls.LocalizationHelper.GetString("CardOccupySuccess");
                                                                    }
                                                                    else
                                                                    {
                                                                        this.TextInfo = BN_Controls.LocalizationHelper.GetString("HouseIdSucessed");
                                                                    }
                                                                    this.InputHandCard = "";
                                                                    item1.ItemList.Add(item);
                                                                }
                                                                else
                                                                {
                                                                    // With no credit item in the list, its first item is
                                                                    // appended, then the item at index 2, or at the last
                                                                    // index if the list is shorter. From [X] this gives
                                                                    // [X, X, X]; from [a, b, c] it gives [a, b, c, a,
                                                                    // c].
                                                                    var lastitem = item1.ItemList[0];
                                                                    item1.ItemList.Add(lastitem);
                                                                    var lastitem1 = item1.ItemList[Math.Min(2, item1.ItemList.Count - 1)];
                                                                    item1.ItemList.Add(lastitem1);
                                                                }
                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                            //更改行号
                                            int count = 0;
                                            // The count declared just above is shared by all bills
                                            // in this pass and is not reset between them.
                                            foreach (var item in this.SourceHandBill)
                                            {
                                                // Row adjustment runs only when roomUids holds at
                                                // least one entry.
                                                if (this.roomUids.Count > 0)
                                                {
                                                    // model.CARD_ID_LIST is the id in quotes, so
                                                    // splitting on the quote yields the bare id. Bills
                                                    // for other cards receive one copy of their first
                                                    // item per room.
                                                    if (item.HandCardId != model.CARD_ID_LIST.Split('\'')[1])
                                                    {
                                                        for (int i = 0; i < itemLists.Count / 2; i++)
                                                        {
                                                            item.ItemList.Add(item.ItemList[0]);
                                                        }
                                                    }
                                                    foreach (var room in roomUidlist1)
                                                    {
                                                        // The labelling stops at once when the reply has
                                                        // more than one room. With one room it labels only
                                                        // items 0 and 1 of the first other bill: count
                                                        // reaches 2 there, and later bills stop immediately.
                                                        if ((roomUidlist1.Count == 1 && count >= 2) || roomUidlist1.Count > 1)
                                                        {
                                                            break;
                                                        }
                                                        if (item.HandCardId != model.CARD_ID_LIST.Split('\'')[1])
                                                        {
                                                            item.ItemList[count].CardRoomUid = room;
                                                            item.ItemList[count + 1].CardRoomUid = room;
                                                            count = count + 2;
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    });

                                }
                                else
                                {
                                    // CanOccupation refused the whole input, so this id gets the
                                    // occupied message chosen by cardType.
                                    this.ShowErrMsg(e["retData"]["HANDCARD_ITEM"]["cardType"].ToString() == "1" ? BN_Controls.LocalizationHelper.GetString("HandCardHasBeenOccupied") : BN_Controls.LocalizationHelper.GetString("ItemCardHasBeenOccupied"));
                                }
                            }
                            else
                            {
                                this.ShowErrMsg(e["retData"]["HANDCARD_ITEM"]["cardType"].ToString() == "1" ? BN_Controls.LocalizationHelper.GetString("HandCardHasBeenOccupied") : BN_Controls.LocalizationHelper.GetString("ItemCardHasBeenOccupied"));
                            }
                        }
                    }
                    else
                    {
                        // The first query found the card unusable; no id in the list is processed.
                        string errMsg = e["retData"]["HANDCARD_ITEM"]["cardType"].ToString() == "1" ? BN_Controls.LocalizationHelper.GetString("HandCardNotCanUse") : BN_Controls.LocalizationHelper.GetString("ItemCardNotCanUse");
                        this.ShowErrMsg("{0}" + errMsg);
                    }
                });
            }
            else
            {
                // Empty input shows the hand-card prompt without any request.
                this.ShowErrMsg(BN_Controls.LocalizationHelper.GetString("PleaseEnterHandCard"));
            }
            // Cleared after the await, whatever the outcome.
            this.InputHandCard = "";
        }

        /// <summary>
        /// 转存命令
        /// </summary>
        private async void OnDepositTran(object d)
        {
            // Requires non-empty input of exactly 19 characters, like the Enter command. Unlike
            // OnListenEnter and OnClickSubmit, this method does not clear InputHandCard, so the
            // OnYes action later reads whatever the box holds at that time.
            if (!(string.IsNullOrEmpty(this.InputHandCard)))
            {
                if (this.InputHandCard.Length == 19)
                {
                    var para = new Dictionary<string, object>
                    {
                        ["CARD_ID"] = this.InputHandCard
                    };
                    await this.bea01Service.GetQueryCardByCardId(para, (s, e) =>
                    {
                        // Only canUse "1" leads to the confirmation dialog; any other value shows
                        // the not-usable message.
                        if (e["retData"]["HANDCARD_ITEM"]["canUse"].ToString() == "1")
                        {
                            // row is the card item from the reply. Its CARD_TYPE, SYSTEM_CODE,
                            // HANDCARD_UID and PLATFORM_TYPE seed the deposit model, the account
                            // fields come from the logged-in operator, and BEHAVIOR is fixed to
                            // deposit.
                            var row = e["retData"]["HANDCARD_ITEM"];
                            HandCardDetailModel cardModel = new HandCardDetailModel
                            {
                                CARD_ID_LIST = "'" + this.InputHandCard + "'",
                                CARD_TYPE = row["CARD_TYPE"].ToString(),
                                SYSTEM_CODE = row["SYSTEM_CODE"].ToString(),
                                HANDCARD_UID = row["HANDCARD_UID"].ToString(),
                                ACCOUNT_ID = Config.Operator.UserId,
                                ACCOUNT_TYPE = Config.Operator.UserType,
                                BEHAVIOR = "deposit",
                                PLATFORM_TYPE = row["PLATFORM_TYPE"].ToString(),
                            };
                            // s0 lower-cases the first letter of s2 and builds
                            // {"input-filter":{"attribute-list":[{"attribute-name":"walletDeposit","attribute-value":true}]}}.
                            // s1 is inserted without quotes, so the attribute value is a JSON
                            // boolean.
                            string s1 = "true";
                            string s2 = "WalletDeposit".ToString();
                            string s0 = "{\"input-filter\":{\"attribute-list\":[{\"attribute-name\":\"" + s2.Substring(0, 1).ToLower() + s2.Substring(1) + "\",\"attribute-value\":" + s1 + "}]}}";
                            // new JArray(row) wraps the single card item, so the loops below run
                            // once, for that card's CARD_ID.
                            JArray cardIdlist = new JArray(row);
                            this.CardModel = this.CardModel;
                            // Only CARD_TYPE "2" proceeds; this is the uppercase key, not the
                            // lowercase cardType used to pick messages. Other types get the
                            // occupied message.
                            if (e["retData"]["HANDCARD_ITEM"]["CARD_TYPE"].ToString() == "2")
                            {
                                if (this.CanOccupation())
                                {
                                    // The deposit model becomes current, and the screen switches
                                    // to hand mode with both id lists rebuilt from the one card.
                                    this.CardModel = cardModel;
                                    this.IsInRoomMode = false;
                                    this.IsVisRoomMode = "false";
                                    this.cardIds.Clear();
                                    this.roomUids.Clear();
                                    foreach (var item in cardIdlist)
                                    {
                                        this.cardIds.Add(item["CARD_ID"].ToString());
                                    }
                                    // para1 feeds GetDepositItem and para2 feeds GetTransfer. Both
                                    // are built from CardModel before the dialog opens, so later
                                    // changes to CardModel do not alter them.
                                    foreach (var item in this.cardIds)
                                    {
                                        var para1 = new Dictionary<string, object>
                                        {
                                            ["PLAYER_ID"] = this.CardModel.PLAYER_ID,
                                            ["PLAYER_ID_ABBR"] = this.CardModel.PLAYER_ID_ABBR,
                                            ["SYSTEM_CODE"] = this.CardModel.SYSTEM_CODE,
                                            ["CARD_ID"] = item,
                                            ["CARD_TYPE"] = this.CardModel.CARD_TYPE,
                                            ["CAMPAIGN_PLAN_UID"] = this.CardModel.CAMPAIGN_PLAN_UID,
                                            ["CAMPAIGN_ID"] = this.CardModel.CAMPAIGN_ID,
                                            ["PLATFORM_TYPE"] = this.CardModel.PLATFORM_TYPE,
                                            ["BEHAVIOR"] = "deposit",
                                            ["ACCOUNT_ID"] = this.CardModel.ACCOUNT_ID,
                                            ["HYBRID"] = string.IsNullOrEmpty(this.CardModel.HYBRID) ? "" : this.CardModel.HYBRID,
                                            ["HANDCARD_UID"] = this.CardModel.HANDCARD_UID
                                        };
                                        this.CardModel = this.CardModel;
                                        // The transfer request names the typed card as the source
                                        // and the loop id as the destination list, and sends
                                        // HYBRID under the name DST_HYBRID.
                                        var para2 = new Dictionary<string, object>
                                        {
                                            ["PLAYER_ID"] = this.CardModel.PLAYER_ID,
                                            ["PLAYER_ID_ABBR"] = this.CardModel.PLAYER_ID_ABBR,
                                            ["SYSTEM_CODE"] = this.CardModel.SYSTEM_CODE,
                                            ["SRC_CARD_ID"] = this.InputHandCard,
                                            ["DST_CARD_ID_LIST"] = item,
                                            ["CARD_TYPE"] = this.CardModel.CARD_TYPE,
                                            ["CAMPAIGN_PLAN_UID"] = this.CardModel.CAMPAIGN_PLAN_UID,
                                            ["CAMPAIGN_ID"] = this.CardModel.CAMPAIGN_ID,
                                            ["PLATFORM_TYPE"] = this.CardModel.PLATFORM_TYPE,
                                            ["BEHAVIOR"] = "deposit",
                                            ["ACCOUNT_ID"] = this.CardModel.ACCOUNT_ID,
                                            ["DST_HYBRID"] = string.IsNullOrEmpty(this.CardModel.HYBRID) ? "" : this.CardModel.HYBRID,
                                            ["HANDCARD_UID"] = this.CardModel.HANDCARD_UID
                                        };
                                        this.CardModel = this.CardModel;
                                        if (row != null)
                                        {
                                            // The confirmation message is built from localized
                                            // fragments, values from the first callback argument
                                            // (HOUSE_PLAY_CREDIT and WALLET_POINT_OS) and the
                                            // model's card id, room and player. The transfer runs
                                            // only from the OnYes action; OnNo is false.
                                            this.ProgressDialog = Config.ctrlFactory.GetControl("MessageBoxDlg").ReqProc("ShowMessageBox", new Dictionary<string, object>() {
{ "dialogTitle", BN_Controls.LocalizationHelper.GetString("TransferCenter") },
{ "message", $"{BN_Controls.LocalizationHelper.GetString("SureToConvert")}" + s.HOUSE_PLAY_CREDIT + $"{BN_Controls.LocalizationHelper.GetString("HouseIntegralTo")}" + this.CardModel.CARD_ID_LIST.Split('\'')[1] + "{" + $"{BN_Controls.LocalizationHelper.GetString("HandCard")}" + "}" + $"{BN_Controls.LocalizationHelper.GetString("InRoomNumber")}" + this.CardModel.ROOM_UID + $"{BN_Controls.LocalizationHelper.GetString("WalletScore")}" + this.CardModel.CARD_ID_LIST.Split('\'')[1] + "{" + $"{BN_Controls.LocalizationHelper.GetString("ItemCard")}" + $"}}{BN_Controls.LocalizationHelper.GetString("PlayerCenter")}" + this.CardModel.PLAYER_ID + "]" + "(+" + s.WALLET_POINT_OS + ")" + $"{BN_Controls.LocalizationHelper.GetString("CenterQuestion")}"},
{
    "OnYes",
    (Action)(
    () => {

        // GetTransfer is issued inside GetDepositItem's callback, so the transfer starts only
        // after the deposit-item call has answered.
        this.bea01Service.GetDepositItem(para1, (p, l) =>
        {
            this.bea01Service.GetTransfer(para2, (k, i) =>
            {

                // Subtracting twice a value from itself negates it: a HOUSE_PLAY_CREDIT of 50
                // prints as (-50). The destination credit is also printed negated, through the
                // multiplication by -1.
                this.ProgressDialog = Config.ctrlFactory.GetControl("MessageBoxDlg").ReqProc("ShowMessageBox", new Dictionary<string, object>() {
                            { "dialogTitle", BN_Controls.LocalizationHelper.GetString("TransferCenter") },
                            {   "message" ,$"{BN_Controls.LocalizationHelper.GetString("TransferIsOk")} {BN_Controls.LocalizationHelper.GetString("OriginalRoom")}"+ this.CardModel.CARD_ID_LIST.Split('\'')[1]+$"{BN_Controls.LocalizationHelper.GetString("HouseIntegral")}"+s.HOUSE_PLAY_CREDIT+"{"+$"{BN_Controls.LocalizationHelper.GetString("HandCard")}"+"}"+$"{BN_Controls.LocalizationHelper.GetString("InRoomNumber")}"+this.CardModel.ROOM_UID+"["+$"{BN_Controls.LocalizationHelper.GetString("PlayerCenter")}"+this.CardModel.PLAYER_ID+"]"+"("+(s.HOUSE_PLAY_CREDIT - s.HOUSE_PLAY_CREDIT * 2).ToString()+")"+ $"{BN_Controls.LocalizationHelper.GetString("OpenBill")}"+" "+ $"{BN_Controls.LocalizationHelper.GetString("TransferDestinationBill")}"+ $"\n{BN_Controls.LocalizationHelper.GetString("DestinationRoom")}" + this.InputHandCard +  $"{BN_Controls.LocalizationHelper.GetString("HouseIntegral")}" + (i.HOUSE_PLAY_CREDIT * (-1)) + "{" + $"{BN_Controls.LocalizationHelper.GetString("ItemCard")}" + "}"},
                            { "IsOnlyYes", "true"}
                        });
                // Updates the displayed bills after the transfer without requesting them again.
                foreach (var bill in this.SourceHandBill)
                {
                    foreach (var items in bill.ItemList)
                    {
                        // Items of the source room, matched by CardRoomUid against the first
                        // callback argument's ROOM_UID, have their credit figures set to zero.
                        if (items.CardRoomUid == s.ROOM_UID)
                        {
                            items.CardHousePlayCreditAF = 0;
                            items.CardItemValue = 0;
                            items.CardHousePlayCreditBF = 0;
                        }
                        else
                        {
                            // Items whose CardCampaign equals the current input take the
                            // destination credit. AF becomes the transfer reply's credit, the
                            // value becomes that credit plus AF (twice the credit), and BF is AF
                            // minus the card row's DepositAmount. With a credit of 30 and
                            // DepositAmount 10: AF 30, value 60, BF 20. A missing DepositAmount
                            // key counts as 0.
                            if (items.CardCampaign == this.InputHandCard)
                            {
                                items.CardHousePlayCreditAF = i.HOUSE_PLAY_CREDIT;
                                items.CardItemValue = Convert.ToDouble(i.HOUSE_PLAY_CREDIT) + items.CardHousePlayCreditAF;
                                items.CardHousePlayCreditBF = items.CardHousePlayCreditAF - Convert.ToDouble(row["DepositAmount"]);
                            }
                        }
                    }

                }
            });
        });
    }
    )
},
{ "OnNo", false}
});
                                        }
                                    }
                                }
                                else
                                {
                                    // CanOccupation refused the input, so the occupied message
                                    // appears and no dialog opens.
                                    this.ShowErrMsg(e["retData"]["HANDCARD_ITEM"]["cardType"].ToString() == "1" ? BN_Controls.LocalizationHelper.GetString("HandCardHasBeenOccupied") : BN_Controls.LocalizationHelper.GetString("ItemCardHasBeenOccupied"));
                                }

                            }
                            else
                            {
                                this.ShowErrMsg(e["retData"]["HANDCARD_ITEM"]["cardType"].ToString() == "1" ? BN_Controls.LocalizationHelper.GetString("HandCardHasBeenOccupied") : BN_Controls.LocalizationHelper.GetString("ItemCardHasBeenOccupied"));
                            }
                        }
                        else
                        {
                            string errMsg = e["retData"]["HANDCARD_ITEM"]["cardType"].ToString() == "1" ? BN_Controls.LocalizationHelper.GetString("HandCardNotCanUse") : BN_Controls.LocalizationHelper.GetString("ItemCardNotCanUse");
                            this.ShowErrMsg("{0}" + errMsg);
                        }
                    });
                }
                else
                {
                    // Same length rule as the other commands: an 18-character input selects one
                    // text and any other wrong length the other.
                    var strLen = this.InputHandCard.Length == 18 ? BN_Controls.LocalizationHelper.GetString("Yiweih") : BN_Controls.LocalizationHelper.GetString("Liuweih");
                    this.ShowErrMsg(BN_Controls.LocalizationHelper.GetString("HandCardNotFull") + "{0}" + strLen + BN_Controls.LocalizationHelper.GetString("Inputcorrectinformation"));
                }

            }
            else
            {
                // Empty input shows the hand-card prompt without any request.
                this.ShowErrMsg(BN_Controls.LocalizationHelper.GetString("PleaseEnterHandCard"));
            }
        }

        /// <summary>
        /// Returns true, so the Enter command is always enabled.
        /// </summary>
        private bool CanListenEnter(object d)
        {
            return true;
        }

        /// <summary>
        /// Returns true for both the submit and deposit commands that use it.
        /// </summary>
        private bool CanClickSubmit(object d)
        {
            return true;
        }

        /// <summary>
        /// 错误弹出框
        /// </summary>
        private void ShowErrMsg(string msg)
        {
            // Shows a single-button message box through the MessageBoxDlg control, titled with the
            // TransferCenter text. The message gets a {0} prefix here, on top of any prefix the
            // caller added. The control's return value is kept in ProgressDialog.
            this.ProgressDialog = Config.ctrlFactory.GetControl("MessageBoxDlg").ReqProc("ShowMessageBox", new Dictionary<string, object>()
            {
                {"dialogTitle", BN_Controls.LocalizationHelper.GetString( "TransferCenter")},
                {"message", "{0}" + msg},
                {"IsOnlyYes", "true"}
            });
            // Reopens the operation bar that OnListenEnter collapsed, so every error leaves the
            // bar expanded.
            this.IsExpander = true;
        }

        /// <summary>
        /// 可占用
        /// </summary>
        private bool CanOccupation()
        {
            // The result starts true and only a match turns it false, so an empty SourceHandBill
            // gives true.
            bool flag = true;
            // Same quote trick as OnClickSubmit: the id is the text before any quote, with commas
            // kept.
            string cardId = "'" + this.InputHandCard + "'";
            string[] cardIdSplit = cardId.Split('\'');
            string trueCardId = cardIdSplit[1];
            foreach (var item in this.SourceHandBill)
            {
                // The bill whose HandCardId equals the id is skipped, so a card is never blocked
                // by its own bill.
                if (!(item.HandCardId == trueCardId))
                {
                    foreach (var cardItem in item.ItemList)
                    {
                        // Any other bill with an item whose CardCampaign equals the id makes the
                        // result false. Rebuilt rows carry a room id in CardCampaign, so this
                        // compares the entered id with those room ids. Bills H1 (HandCardId A) and
                        // H2 with an item whose CardCampaign is A: entering A returns false.
                        if (cardItem.CardCampaign == trueCardId)
                        {
                            flag = false;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private void ClearData()
        {
            // Resets the input and mode fields through their setters, and each setter runs
            // UpdateView.
            this.InputHandCard = "";
            this.NewHandCard = "";
            // Clears the source bills through the backing field, keeping the same collection
            // instance.
            this.m_SourceHandBill.Clear();
            this.InputToolTip = BN_Controls.LocalizationHelper.GetString("InputToolTip");
            this.IsInRoomMode = true;
            this.IsVisRoomMode = "true";
            this.IsShowProgress = false;
            // Registers this view under the name TransferView with the BEA01 control, passing
            // m_View as the owner; the constructor's GetViewProperty query asks for the same name.
            Config.ctrlFactory.GetControl("BEA01").ReqProc("SetViewProperty", new Dictionary<string, object>() { { "viewName", "TransferView" }, { "owner", this.m_View }, });
        }

        /// <summary>
        /// 退出界面
        /// </summary>
        private void ExitView()
        {
            // Removes the TransferView entry that ClearData registers.
            Config.ctrlFactory.GetControl("BEA01").ReqProc("ClearViewProperty", new Dictionary<string, object>() { { "viewName", "TransferView" }, });
        }

        /// <summary>
        /// 给界面赋值
        /// </summary>
        private void UpdateView()
        {
            // Copies the backing fields and DepositList onto the View; SourceHandBill and
            // ProgressDialog are not copied. View must be non-null, which is why the constructor
            // assigns View before anything that calls a setter.
            this.View.InputHandCard = this.m_InputHandCard;
            this.View.CardModel = this.m_CardModel;
            this.View.RoomModel = this.m_RoomModel;
            this.View.NewHandCard = this.m_NewHandCard;
            this.View.IsVisRoomMode = this.m_IsVisRoomMode;
            this.View.IsInRoomMode = this.m_IsInRoomMode;
            this.View.InputToolTip = this.m_InputToolTip;
            this.View.TextInfo = this.m_TextInfo;
            this.View.IsShowProgress = this.m_IsShowProgress;
            this.View.IsExpander = this.m_IsExpander;
            // The View receives the same collection instance, so later appends land in the list it
            // already holds, while a replaced DepositList reaches it only at the next call.
            this.View.DepositList = this.DepositList;
            this.View.IsVisBtn = this.m_IsVisBtn;
        }
    }
}

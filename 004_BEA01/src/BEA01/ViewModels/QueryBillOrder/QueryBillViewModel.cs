/*
 * Drives a bill query screen through one command whose behaviour depends on IsShowDetail. With
 * IsShowDetail false, it validates the date range, trims the filter fields, calls QueryCashiers
 * and rebuilds SourceBillOrder with colour-coded rows. With IsShowDetail true, it takes the
 * SourceBillOrder row at SelectIndex and runs a chain of service queries inside a wait prompt. It
 * then works out refund states for that row's online payments and filters and classifies the order
 * lines taken from SourceOrderItem. Finally it writes the results onto the QueryBillView and calls
 * CommittedBill. The type id given to the constructor is sent with the list query until a detail
 * load sets it to 2.
 */
using BEA01.Iservices;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.QueryBillOrder;
using OrderItemModel = BEA01.Models.QueryBillOrder.OrderItemModel;
using BEA01.Views;
using BN_Base;
using BN_Base.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;

namespace BEA01.ViewModels.QueryBillOrder
{
    public class QueryBillViewModel : BN_Base.ViewModels.BaseViewModel
    {
        /// <summary>
        /// 顾客账号
        /// </summary>
        private ObservableCollection<BillItemViewMode> mSourceBillOrder;

        /// <summary>
        /// Rows of the last list query. Detail mode reads the row at SelectIndex from here, so the
        /// index must point into this collection.
        /// </summary>
        public ObservableCollection<BillItemViewMode> SourceBillOrder
        {
            get { return this.mSourceBillOrder; }
            set { this.mSourceBillOrder = value; this.SetValue("SourceBillOrder"); }
        }

        /// <summary>
        /// 账单项目
        /// </summary>
        private ObservableCollection<OrderItemModel> mSourceOrderItem;
        /// <summary>
        /// Source of the order lines for detail mode. Each line is copied before it is filtered and
        /// reclassified, so the flags set there land on the copies, not on these objects.
        /// </summary>
        public ObservableCollection<OrderItemModel> SourceOrderItem
        {
            get { return this.mSourceOrderItem; }
            set { this.mSourceOrderItem = value; this.SetValue("SourceOrderItem"); }
        }

        /// <summary>
        /// 支付方式
        /// </summary>
        private ObservableCollection<PayMethodModel> mSourcePayMethod;
        public ObservableCollection<PayMethodModel> SourcePayMethod
        {
            get { return this.mSourcePayMethod; }
            set { this.mSourcePayMethod = value; this.SetValue("SourcePayMethod"); }
        }
        PayMethodModel mSelectPay;

        /// <summary>
        /// 选择的支付方式
        /// </summary>
        public PayMethodModel SelectPay
        {
            get { return mSelectPay; }
            set { this.mSelectPay = value; this.SetValue("SelectPay"); }
        }

        private int mSelectIndex;

        /// <summary>
        /// 单击索引
        /// </summary>
        public int SelectIndex
        {
            get { return this.mSelectIndex; }
            set
            {
                this.mSelectIndex = value;
                this.SetValue("SelectIndex");
            }
        }

        private bool mIsShowDetail;
        /// <summary>
        /// Chooses the mode of OnClickSubmitCommand: false runs the list query, true loads the
        /// detail of the selected row.
        /// </summary>
        public bool IsShowDetail { get { return this.mIsShowDetail; } set { this.mIsShowDetail = value; this.SetValue("IsShowDetail"); } }

        /// <summary>
        /// 起始日期
        /// </summary>
        private string mStartTime;

        /// <summary>
        /// Only the first ten characters are sent to the service, and the range check compares the
        /// two dates as strings. Both therefore need the same fixed-width year-month-day layout to
        /// order correctly.
        /// </summary>
        public string StartTime
        {
            get { return mStartTime; }
            set { this.mStartTime = value; this.SetValue("StartTime"); }
        }
        /// <summary>
        /// 结束日期
        /// </summary>
        private string mEndTime;

        public string EndTime
        {
            get { return mEndTime; }
            set { this.mEndTime = value; this.SetValue("EndTime"); }
        }

        /// <summary>
        /// 卡号
        /// </summary>
        private string mCardNo;

        public string CardNo
        {
            get { return mCardNo; }
            set { this.mCardNo = value; this.SetValue("CardNo"); }
        }

        private string mStaffNo;
        /// <summary>
        /// 宾客号
        /// </summary>
        public string StaffNo { get { return this.mStaffNo; } set { this.mStaffNo = value; this.SetValue("StaffNo"); } }


        /// <summary>
        /// 手机号
        /// </summary>
        private string mPhone;

        public string Phone
        {
            get { return mPhone; }
            set { this.mPhone = value; this.SetValue("Phone"); }
        }

        /// <summary>
        /// 订单号
        /// </summary>
        private string mOrderNo;

        public string OrderNo
        {
            get { return mOrderNo; }
            set { this.mOrderNo = value; this.SetValue("OrderNo"); }
        }

        private string mRoomNo;

        public string RoomNo
        {
            get { return this.mRoomNo; }
            set { this.mRoomNo = value; this.SetValue("RoomNo"); }
        }


        private string mWorkNo;

        public string WorkNo
        {
            get { return mWorkNo; }
            set { this.mWorkNo = value; this.SetValue("WorkNo"); }
        }

        private DelegateCommand mOnClickSubmitCommand;
        /// <summary>
        /// 弹出条件查询
        /// </summary>
        public DelegateCommand OnClickSubmitCommand { get { return this.mOnClickSubmitCommand; } set { this.mOnClickSubmitCommand = value; this.SetValue("OnClickSubmitCommand"); } }


        public IBEA01Service bea01Service { get; set; }
        public QueryBillView view { get; set; }
        /// <summary>
        /// Sent to QueryCashiers, and as text to JudgeIsRelateAsync. A detail load writes 2 to the
        /// backing field directly, so later list queries use 2 and no change notification is raised
        /// for it.
        /// </summary>
        public int TypeId { get { return this.fTypeId; } set { this.fTypeId = value; this.SetValue("TypeId"); } }
        private int fTypeId = 0;

        public QueryBillViewModel(QueryBillView view, int typeId)
        {
            this.view = view;
            this.TypeId = typeId;
            // The service is created here rather than passed in, and is exposed publicly through
            // bea01Service.
            this.bea01Service = new BEA01Service();
            this.OnClickSubmitCommand = new DelegateCommand(async d =>
            {
                if (this.IsShowDetail == false)
                {
                    // The length checks also guard the Substring(0, 10) calls made for the query
                    // below.
                    if (this.StartTime == null || this.StartTime.Length < 10)
                    {
                        this.ShowErrMsg("请输入起始日期。");
                        return;
                    }
                    if (this.EndTime == null || this.EndTime.Length < 10)
                    {
                        this.ShowErrMsg("请输入结束日期。");
                        return;
                    }
                    // string.CompareTo is culture-aware text ordering, which matches date order
                    // only for strings in the same layout.
                    if (this.StartTime.CompareTo(this.EndTime) > 0)
                    {
                        this.ShowErrMsg("起始日期不能大于结束日期。");
                        return;
                    }
                    // Trimmed values go back through the setters, so the bound fields show the
                    // trimmed text. Null fields stay null and are passed to the service as null.
                    if (this.CardNo != null)
                        this.CardNo = this.CardNo.Trim();
                    if (this.StaffNo != null)
                        this.StaffNo = this.StaffNo.Trim();
                    if (this.Phone != null)
                        this.Phone = this.Phone.Trim();
                    if (this.RoomNo != null)
                        this.RoomNo = this.RoomNo.Trim();
                    if (this.OrderNo != null)
                        this.OrderNo = this.OrderNo.Trim();
                    if (this.WorkNo != null)
                        this.WorkNo = this.WorkNo.Trim();

                    var result = await this.bea01Service.QueryCashiers(this.StartTime.Substring(0, 10), this.EndTime.Substring(0, 10),
                        this.fTypeId, this.CardNo, this.StaffNo, this.Phone, this.RoomNo, this.OrderNo, this.WorkNo);
                    // A null result, a failed call and an empty data list each end the command
                    // with their own message and leave SourceBillOrder unchanged.
                    if (result == null)
                    {
                        this.ShowErrMsg("返回为空。");
                        return;
                    }
                    if (false == result.IsExcuteSuccess)
                    {
                        this.ShowErrMsg("查询失败，" + result.ErrorMessage);
                        return;
                    }
                    if (result.data == null || result.data.Count == 0)
                    {
                        this.ShowErrMsg("未找到符合的账务信息。");
                        return;
                    }
                    // A new collection replaces the previous results with one change notification,
                    // and rows are then added to it one by one.
                    this.SourceBillOrder = new ObservableCollection<BillItemViewMode>();

                    // Row colour: code TF is blue, BA/BP/BMN steel blue, CA/CM/OMN firebrick, and
                    // everything else transparent. The same rule is repeated in all three row
                    // builders.
                    var managesCode = new List<string>() { "BA", "BP", "BMN" };
                    var creditsCode = new List<string>() { "CA", "CM", "OMN" };
                    foreach (var item in result.data)
                    {
                        //如果是转账，第一个客人不需要把房号去掉
                        if (SourceBillOrder.Count == 0)
                        {
                            // The first returned row is kept as it is, including its items text
                            // and a subOrder of 999999, while later rows turn 999999 into an empty
                            // billItemNo. Its ext is built by interpolation, so a null taxNo
                            // becomes an empty string.
                            SourceBillOrder.Add(new BillItemViewMode()
                            {
                                color = item.code == "TF" ? "Blue" :
                                    managesCode.Contains(item.code) ? "SteelBlue" : (creditsCode.Contains(item.code) ? "Firebrick" : "Transparent"),
                                fontSize = 15,
                                billItemNo = item.subOrder,
                                items = item.items,
                                money = item.amt,
                                printRow = item.printRow,
                                staffMName = item.staffMName,
                                code = item.code,
                                ext = $"{item.taxNo}",
                                time = item.time,
                            });
                            continue;
                        }
                        //合计不加入
                        //现金不加入
                        if (item.code.ToUpper() == "TF" || item.code == "20")
                        {
                            // Rows with code TF in any letter case, or code 20, keep their items
                            // text. Only an exact TF has its code blanked and gets blue, so a
                            // lower-case tf keeps its code and stays transparent.
                            var row = new BillItemViewMode()
                            {
                                color = item.code == "TF" ? "Blue" :
                                          managesCode.Contains(item.code) ? "SteelBlue" : (creditsCode.Contains(item.code) ? "Firebrick" : "Transparent"),
                                fontSize = 15,
                                billItemNo = item.subOrder == "999999" ? "" : item.subOrder,
                                code = item.code == "TF" ? "" : item.code,
                                ext = item.taxNo,
                                items = item.items,
                                money = item.amt,
                                printRow = item.printRow,
                                staffMName = item.staffMName,
                                time = item.time,
                            };
                            SourceBillOrder.Add(row);
                            continue;
                        }
                        // All other rows remove every occurrence of the label 房号 from the items
                        // text and trim it. Null items become an empty string.
                        SourceBillOrder.Add(new BillItemViewMode()
                        {
                            color = item.code == "TF" ? "Blue" :
                                    managesCode.Contains(item.code) ? "SteelBlue" : (creditsCode.Contains(item.code) ? "Firebrick" : "Transparent"),
                            fontSize = 15,
                            billItemNo = item.subOrder == "999999" ? "" : item.subOrder,
                            items = item.items == null ? "" : item.items.Replace("房号", "").Trim(),
                            money = item.amt,
                            printRow = item.printRow,
                            staffMName = item.staffMName,
                            code = item.code,
                            ext = item.taxNo,
                            time = item.time,
                        });
                    }
                    return;
                }
                if (this.SelectIndex == -1)
                {
                    this.ShowErrMsg("请选择一笔消费明细。");
                    return;
                }
                var itemRow = this.SourceBillOrder[this.SelectIndex];
                // These locals collect everything the detail load gathers. They are filled inside
                // the wait callback and written to the view after it finishes, so any value a step
                // does not set keeps the default given here.
                var modelOnLine = new List<OnLinePayModel>();
                var itemOnLine = new List<OnLinePayItemModel>();
                var modelCashier = new List<CashierHisItemModel>();
                var jzRefund = new List<JzRefundModel>();
                var modelOrderItem = new List<OrderItemModel>();
                var payMethods = new List<PayMethodModel>();
                var cashierRoomNo = "";
                var vip = "";
                var vipNo = "";
                var bdOrderNo = "";
                var modelRegister = new List<Models.BillCheckOutModel.RegisterRowModel>();
                var modelBigItem = new List<OrderItemModel>();
                var contactPhone = "";
                var contactName = "";
                var contactAddress = "";
                var netAddress = "";
                var sourceName = "";
                var marketName = "";
                var linked = "";
                // The loading steps run inside PublicUtility.ExcuteWait with a wait message. The
                // command awaits it before using any gathered value.
                await PublicUtility.ExcuteWait("正在加载明细数据，请稍后。。。", async () =>
                {
                    //在线支付->存储model.SourceOnLinePayList
                    var modelOnLinePay = await this.bea01Service.QueryOnLinePay2(itemRow.code, itemRow.billItemNo);
                    modelOnLine = modelOnLinePay.data;
                    if (modelOnLine != null)
                    {
                        // Two awaited calls per payment, made one after another, attach the order
                        // item list and the order master list fetched by the payment's logId.
                        foreach (var item in modelOnLine)
                        {
                            var model1 = await this.bea01Service.QueryCleanCrystalOrderItem(item.logId);
                            item.cleanCrystalOrderItemList = model1.data;
                            var model2 = await this.bea01Service.QueryCleanCrystalNewOrderMaster(item.logId);
                            item.cleanCrystalNewOrderMasterList = model2.data;

                        }
                    }

                    //线下支付明细
                    var modelOnLinePayItem = await this.bea01Service.QueryOnLinePayItem2(itemRow.code, itemRow.billItemNo);
                    // Offline payment items for the same code and billItemNo. The refund steps
                    // below pair them with online payments by taxNo.
                    itemOnLine = modelOnLinePayItem?.data;

                    //享住数据的退款状态查询
                    if (modelOnLine != null && modelOnLine.Count != 0 && itemOnLine != null && itemOnLine.Count != 0)
                    {
                        // First refund pass, run only when both lists are non-empty. Distinct
                        // order ids and goods numbers go out in one lookup, and if it returns any
                        // data, every payment starts at state 2. A matching record with is_bydt or
                        // under_return set moves the payment to state 1 with its text, and is_bydt
                        // takes priority for that text.
                        var orderIds = modelOnLine.Select(p => p.orderId).Distinct().ToList();
                        var align_goods_no_list = itemOnLine.Select(p => p.align_goods_no).Distinct().ToList();
                        var result = await this.bea01Service.QueryOrdersByIdList(orderIds, align_goods_no_list);
                        modelOnLine.ForEach(p =>
                        {
                            if (result != null && result.data != null && result.data.Count > 0)
                            {
                                p.isJzRefund = 2;
                                // The lookup key joins orderId and tradeTypeId with a dash:
                                // orderId A1 with tradeTypeId 3 gives A1-3. It is matched together
                                // with a goods number.
                                var align_order_id = p.orderId + "-" + p.tradeTypeId;
                                if (itemOnLine == null || itemOnLine.Count == 0)
                                    return;
                                var items = itemOnLine.Where(m => p.taxNo == m.TaxNo).ToList();
                                if (items == null || items.Count == 0)
                                    return;
                                // Here the first item sharing the payment's taxNo supplies the
                                // goods number, while the later grouping pass uses the last one.
                                var align_goods_no = items[0].align_goods_no;
                                var obj = result.data.Where(x => x.align_order_id == align_order_id && x.align_goods_no == align_goods_no).FirstOrDefault();
                                if (obj != null)
                                {
                                    if (obj.is_bydt == 1 || obj.under_return == 1)
                                    {
                                        p.isJzRefund = 1;
                                        p.JzRefundText = obj.is_bydt == 1 ? "不予 退款" : "预退中";
                                    }
                                }
                            }
                        });
                    }

                    //免签的退款状态
                    if (modelOnLine != null && modelOnLine.Count != 0 && itemOnLine != null && itemOnLine.Count != 0)
                    {
                        // Second refund pass: one log query per distinct StaffNo, using the first
                        // item of each group and the first payment's logId with log type 2. Each
                        // result is applied to every payment in turn, so a later query's result
                        // can overwrite an earlier one.
                        var firsts = itemOnLine.GroupBy(x => x.StaffNo).Select(x => x.First()).ToList();
                        foreach (var attachItem in firsts)
                        {
                            if (attachItem == null)
                                continue;

                            //LogType：1-交易返回-交易返回（用于区分当前交易可否退款），2-退款返回-退款调用日志
                            CHRefundLogData chRefundLogData = await this.bea01Service.QueryCHRefundLogDataAsync(itemRow.code, attachItem.code, attachItem.StaffNo, 2, modelOnLine[0].logId);
                            // Only the first log entry counts. Session 0 with refund 0 changes
                            // nothing. Session 1, or session -1 with refund 0, gives state 1 and
                            // 不予 退款. Otherwise, refund 2 gives state 1 and 预退中. Because session 1
                            // is tested first, session 1 with refund 2 still reads 不予 退款.
                            modelOnLine.ForEach(p =>
                            {
                                if (chRefundLogData.CHRefundLogList != null && chRefundLogData.CHRefundLogList.Count > 0)
                                {
                                    var model = chRefundLogData.CHRefundLogList[0];
                                    if (model.SessionResult == 0 && model.RefundResult == 0) { }
                                    else if (model.SessionResult == 1)
                                    {
                                        p.isJzRefund = 1;
                                        p.JzRefundText = "不予 退款";
                                    }
                                    else if (model.SessionResult == -1 && model.RefundResult == 0)
                                    {
                                        p.isJzRefund = 1;
                                        p.JzRefundText = "不予 退款";
                                    }
                                    else if (model.RefundResult == 2)
                                    {
                                        p.isJzRefund = 1;
                                        p.JzRefundText = "预退中";
                                    }
                                }
                            });
                        }
                    }


                    if (modelOnLine != null && modelOnLine.Count != 0 && itemOnLine != null && itemOnLine.Count != 0)
                    {
                        // ItemGroup numbers count from 1 in list order, but only over paid
                        // payments that have at least one item with the same taxNo. Other payments
                        // keep their ItemGroup.
                        int count = 1;
                        modelOnLine.ForEach(a =>
                        {
                            if (false == a.IsPay)
                                return;
                            var items = itemOnLine.Where(m => a.taxNo == m.TaxNo).ToList();
                            if (items == null || items.Count == 0)
                                return;

                            //退款--key值相同
                            var item = items[items.Count - 1];
                            // When several items share the taxNo, the last one supplies the
                            // transaction id, trade type, tax number and goods number copied
                            // below.
                            a.ItemGroup = count++;
                            a.TransitionId = item.TransitionId;
                            a.tradeTypeId = item.tradeTypeId;
                            a.TaxNo = item.TaxNo;
                            a.Align_goods_no = item.align_goods_no;

                            // State 1 from the passes above is final. The item fields are still
                            // copied, but no later rule in this loop changes that state.
                            if (a.isJzRefund == 1)
                            {
                                return;
                            }
                            //享住预退判断
                            if (a.isJzRefund == 2 && DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").CompareTo(item.refundRemark) <= 0)
                            {
                                // State 2 becomes 3 while the current time, formatted yyyy-MM-dd
                                // HH:mm:ss, is not later than the item's refundRemark, compared as
                                // text.
                                a.isJzRefund = 3;
                            }
                            //免签：isJzRefund=4，5，6，7
                            if (item.firstSessionResult == 0 && item.chStatus == 4)
                            {
                                // With firstSessionResult 0, chStatus 4 to 7 sets the state to the
                                // same number and overrides 2 or 3. State 6 also copies startTime
                                // into refundRemark and builds the credit-release text from it.
                                a.isJzRefund = 4;
                            }
                            else if (item.firstSessionResult == 0 && item.chStatus == 5)
                            {
                                a.isJzRefund = 5;
                            }
                            else if (item.firstSessionResult == 0 && item.chStatus == 6)
                            {
                                a.isJzRefund = 6;
                                a.refundRemark = item.startTime;
                                a.JzRefundText = $"授信额度{a.refundRemark}释放!";
                            }
                            else if (item.firstSessionResult == 0 && item.chStatus == 7)
                            {
                                a.isJzRefund = 7;
                            }
                        });
                        // Runs after the state loop, over every payment, paid or not.
                        modelOnLine.ForEach(a =>
                        {
                            if (a.chWorkNo == null)
                            {
                                a.chWorkNo = "";
                            }
                            if (a.chRefundAttachList != null && a.chRefundAttachList.Count != 0)
                            {
                                // With exactly one attachment, its availableCredit is shown.
                                // Otherwise the payment money is shown: two attachments with money
                                // 200 give 200 before 元.
                                a.chRefundText = a.chWorkNo + " 退款成功五分钟后，免签授权额度：" + (a.chRefundAttachList.Count == 1 ? a.chRefundAttachList[0].availableCredit : "" + a.money) + "元";
                            }
                            // State 4 needs at least one refund attachment. Without any, it is
                            // lowered to 5.
                            if (a.isJzRefund == 4 && (a.chRefundAttachList == null || a.chRefundAttachList.Count == 0))
                            {
                                a.isJzRefund = 5;
                            }
                        });

                        // At most one JzRefundModel is built here, from the first paid payment
                        // that has an item sharing its taxNo. A paid payment with no such item
                        // resets the model, and the search moves on.
                        JzRefundModel model = null;
                        foreach (var onLine in modelOnLine)
                        {
                            if (false == onLine.IsPay)
                                continue;
                            // Each paid payment's order items are trimmed and lose the label 房号
                            // followed by four spaces, whether or not that payment becomes the
                            // chosen entry.
                            foreach (var item in onLine.cleanCrystalOrderItemList)
                            {
                                var item2 = item.items.Trim().Replace("房号    ", "");
                                item.items = item2;
                            }
                            if (model == null)
                            {
                                model = new JzRefundModel();
                                var itemss = itemOnLine.Where(m => onLine.taxNo == m.TaxNo).ToList();
                                if (itemss.Count == 0)
                                {
                                    model = null;
                                    continue;
                                }
                                var item = itemss[itemss.Count - 1];
                                model.jzRefund = onLine.isJzRefund;
                                model.logId = onLine.logId;
                                model.hideBtnData = onLine;
                                // The extra button shows only for states 1 and 2.
                                model.hideBtn = onLine.isJzRefund == 1 || onLine.isJzRefund == 2 ? "Visible" : "Hidden";
                                model.money = onLine.money;
                                model.UseItemGroup = onLine.ItemGroup;
                                model.TaxNo = item.TaxNo;
                                model.Align_goods_no = item.align_goods_no;
                                model.transitionId = onLine.TransitionId;
                                model.tradeTypeId = item.tradeTypeId;
                                model.chWorkNo = onLine.chWorkNo;
                                model.refundRemark = onLine.refundRemark;
                                model.chStatus = onLine.chStatus;
                                model.afterChStatus = onLine.afterChStatus;
                                model.payTime = onLine.payTime;
                                model.logName = onLine.logName;
                                model.chargeName = onLine.chargeName;
                                model.chRefundAttachList = onLine.chRefundAttachList;
                                model.cleanCrystalOrderItemList = onLine.cleanCrystalOrderItemList;
                                model.cleanCrystalNewOrderMasterList = onLine.cleanCrystalNewOrderMasterList;

                                jzRefund.Add(model);
                            }
                        }
                    }

                    if (itemRow == null)
                        return;
                    //订单修改

                    var modelCashier1 = await this.bea01Service.QueryCashierHisById(itemRow.code, itemRow.billItemNo); modelCashier = modelCashier1?.data; modelOrderItem = SourceOrderItem?.ToList();
                    // Room number, VIP details and booking order number are looked up for the same
                    // row. vip, vipNo and bdOrderNo fall back to empty strings, while a null room
                    // result stays null.
                    var modelRoomOccupancy = await this.bea01Service.QueryRoomNo(itemRow.code, itemRow.billItemNo); cashierRoomNo = modelRoomOccupancy?.data; var modelOther = await this.bea01Service.QueryOtherMessage(itemRow.code, itemRow.billItemNo);
                    vip = modelOther?.data?.vip ?? ""; vipNo = modelOther?.data?.vipNo ?? ""; bdOrderNo = modelOther?.data?.bdOrderNo ?? "";
                    // Every 房 character is removed from the room text, not only a prefix, and the
                    // rest is trimmed.
                    if (cashierRoomNo != null && cashierRoomNo.Contains("房"))
                    {
                        cashierRoomNo = cashierRoomNo.Replace("房", "").Trim();
                    }
                    // Register rows and big item rows both come from the same GetBigRowAmtData
                    // response.
                    var modelRegister1 = await this.bea01Service.GetBigRowAmtData(itemRow.code, itemRow.billItemNo); modelRegister = modelRegister1?.data?.DultData;
                    modelBigItem = modelRegister1?.data?.BigItemData;
                    var contactResult = await this.bea01Service.GetContactInfoAsync(itemRow.code, itemRow.billItemNo);
                    if (contactResult != null)
                    {
                        contactPhone = contactResult.contactPhone;
                        contactName = contactResult.contactName;
                        contactAddress = contactResult.contactAddress;
                        netAddress = contactResult.netAddress;
                    }
                    // Unlike the other lookups, this one also passes the row's subOrder.
                    var marketResult = await bea01Service.GetMarketNameAndSourceNameAsync(itemRow.code, itemRow.billItemNo, itemRow.subOrder);
                    var mData = marketResult?.data;
                    sourceName = mData?.sourceName ?? "";
                    marketName = mData?.marketName ?? "";
                    // The returned value is kept as linked. Only the exact text N counts as not
                    // linked in the visibility rules at the end, so a null value counts as linked.
                    var linkResult = await this.bea01Service.JudgeIsRelateAsync(this.fTypeId.ToString(), itemRow.code);
                    linked = linkResult?.data?.value;
                    //人工生成的发票，入住登记的定金转入，其它前台存取款及赔偿收入。报表打印是都不打印
                    var removeCode = new List<string> { "DAK", "DTA", "DT", "DG", "DL", "DGN", "DLN", "DM", "DMN", "DP", "DPN", "DJ", "DJN" };
                    // removeCode lists codes dropped from the bill lines. BG is added to it only
                    // after the first pass, so BG lines get their flags set there and are dropped
                    // in the second pass. receiveCode lines likewise survive the first pass and
                    // are dropped in the second.
                    var receiveCode = new List<string> { "21101", "21102", "21103", "21104" };
                    var forList = new List<OrderItemModel>();
                    // First pass: lines without a taxNo, or with a removeCode code, are skipped.
                    // Each remaining line is copied into a new OrderItemModel, and the summary
                    // flags and signs below are set on the copy.
                    foreach (var model in modelOrderItem)
                    {
                        if (string.IsNullOrEmpty(model.taxNo))
                            continue;
                        if (removeCode.Contains(model.code))
                            continue;

                        var itemModel = new OrderItemModel()
                        {
                            items = model.items,
                            code = model.code,
                            orderItemNo = model.orderItemNo,
                            price = model.price,
                            quantity = model.quantity,
                            amount = model.amount,
                            taxMark = model.taxMark,
                            addressType = model.addressType,
                            taxAmount = model.taxAmount,
                            taxRate = model.taxRate,
                            taxName = model.taxName,
                            taxGoodNo = model.taxGoodNo,
                            taxGoodPriceName = model.taxGoodPriceName,
                            taxGoodUnit = model.taxGoodUnit,
                            taxGoodModel = model.taxGoodModel,
                            taxBal01 = model.taxBal01,
                            taxBal02 = model.taxBal02,
                            taxBal03 = model.taxBal03,
                            IsSumNo1 = model.IsSumNo1,
                            printOrder = model.printOrder,
                            IsDetail = model.IsDetail,
                            IsPayOut = model.IsPayOut,
                            taxNo = model.taxNo
                        };
                        var code = itemModel.code;
                        // ca is the first two characters and cc the fifth. XA9903 gives ca XA and
                        // cc 0, and a two-character code such as TF gives ca TF and an empty cc.
                        var ca = code.Length >= 2 ? code.Substring(0, 2) : code;
                        var cb = code.Length >= 4 ? code.Substring(2, 2) : "";
                        var cc = code.Length >= 5 ? code.Substring(4, 1) : "";
                        //欠款
                        if (code == "93031" || ca == "ZA" || ca == "ZB" || ca == "ZD" || ca == "XA" || ca == "XB" || code == "99999" ||
                              ca == "BA" || ca == "BB" || ca == "BP" || ca == "BC" || ca == "BF" || code == "BMN" ||
                              ca == "CA" || ca == "CB" || ca == "CP" || ca == "CH" || ca == "CD" || ca == "CQ" || ca == "OA" || ca == "OC" || code == "OMN")
                            itemModel.IsSumNo1 = true;
                        //内含
                        if (ca == "BA" || ca == "BM" || ca == "BP" || ca == "CA" || ca == "CM" || ca == "OM" || code == "BF")
                            itemModel.IsSumNo4 = false;
                        //退款
                        if ((ca == "FA" || ca == "FB") && itemModel.amount > 0)
                            itemModel.amount = -itemModel.amount;
                        // These codes, the FC/FG/FP/FT prefixes and any code with F as its fifth
                        // character have their sign flipped unconditionally: 30 becomes -30, and
                        // -30 becomes 30. The FA/FB rule just above only turns positive amounts
                        // negative.
                        if (code == "XA9903" || code == "XA9904" || code == "XA9909" || code == "XA9910" || ca == "FC" || ca == "FG" || ca == "FP" || ca == "FT" || cc == "F")
                            itemModel.amount = -itemModel.amount;

                        //跨日转账的应收款不打印
                        if (code == "30003" && itemModel.items != null && itemModel.items.StartsWith("跨日转账"))
                            itemModel.IsSumNo5 = true;
                        //BE,CE存在（打印则欠款会和余额等于0，则不打印）
                        if (code == "BE" || code == "CE" || code == "BT" || code == "CA" || code == "CT" || code == "OT")
                            itemModel.IsSumNo5 = true;

                        // The IsSumNo5 rules match whole codes, so CA sets it only for the exact
                        // code CA, while the IsSumNo1 and IsSumNo4 rules also match by
                        // two-character prefix. Every line that gets here joins the intermediate
                        // list.
                        forList.Add(itemModel);
                    }
                    removeCode.Add("BG");
                    modelOrderItem = new List<OrderItemModel>();
                    foreach (var item in forList)
                    {
                        var code = item.code;
                        //把转账的款项，从账单详单中移除，不显示
                        if (removeCode.Contains(code))
                        {
                            continue;
                        }
                        //人工生成的发票，入住登记的定金转入，其它前台存取款及赔偿收入。报表打印是都不打印
                        if (receiveCode.Contains(code))
                        {
                            continue;
                        }
                        //内含有明细，不在前台显示。给报表用
                        //BE，CE类型的也显示内容
                        var ca = code.Length >= 2 ? code.Substring(0, 2) : code;
                        var cb = code.Length >= 4 ? code.Substring(2, 2) : "";
                        var cc = code.Length >= 5 ? code.Substring(4, 1) : "";
                        // Second pass: lines whose prefix is BC, BH, BZ, OC, OH or OZ are marked
                        // IsDetail and left out of the displayed list. Every other line not
                        // dropped above is kept, whichever branch it falls in.
                        if (ca == "BE" || ca == "CE" || ca == "BT" || ca == "CT")
                        {
                            modelOrderItem.Add(item);
                        }
                        else if (ca == "FA" || ca == "FB" || ca == "BA" || ca == "BM" || ca == "CA" || ca == "CM" || code == "BF" || code == "XA9903" || code == "XA9904" || code == "XA9909" || code == "XA9910")
                        {
                            modelOrderItem.Add(item);
                        }
                        else if (ca == "ZA" || ca == "ZB" || ca == "ZD" || ca == "XA" || ca == "XB" || ca == "FC" || ca == "FG" || ca == "FP" || ca == "FT" || ca == "BP" || ca == "BT" || cc == "F")
                        {
                            modelOrderItem.Add(item);
                        }
                        else if (ca == "BC" || ca == "BH" || ca == "BZ" || ca == "OC" || ca == "OH" || ca == "OZ")
                        {
                            // This object is not added to modelOrderItem, so its ItemType and
                            // other flags never reach the view through this list.
                            item.IsDetail = true;
                        }
                        else if (ca == "TA" || ca == "TC" || ca == "TE" || ca == "TP" || ca == "TH" || ca == "TL" || ca == "TM" || ca == "TN" || ca == "TV" || ca == "TW" || ca == "TY" || ca == "TD" || ca == "TZ")
                        {
                            modelOrderItem.Add(item);
                        }
                        else
                        {
                            modelOrderItem.Add(item);
                        }

                        //报表科目要显示转账，其它打印的方法还是不变其字段（科目类型级别）
                        if (code == "AHH")
                        {
                            item.IsReportShow = true;
                        }

                        #region  科目类型级别
                        // ItemType rules run in order, and a later match overwrites an earlier
                        // one: 92020 first gets 1, then its prefix 92 gives 8. Lines that match no
                        // rule keep the model's default.
                        if (code == "92020" || code == "92021" || code == "96020" || code == "96021" || code == "97020" || code == "97021" || code == "98020" || code == "98021")
                            item.ItemType = 1;
                        if (code == "LF" || code == "YF" || code == "YE9999" || code == "YI")
                            item.ItemType = 1;
                        if (code == "99010" || code == "99011" || code == "99012" || code == "99013" || code == "99014" || code == "99015" || code == "99016" || code == "99017")
                            item.ItemType = 2;

                        if (code == "BD" || code == "CD" || code == "OD" || code == "FD")
                            item.ItemType = 3;
                        if (code == "9901" || code == "AAK" || code == "AAM" || code == "ABK" || code == "ABM")
                            item.ItemType = 4;
                        if (code == "9907" || ca == "BA" || ca == "BM" || ca == "CA" || ca == "CM" || code == "OMN")
                            item.ItemType = 5;
                        if (code == "99051" || ca == "AG")
                        {
                            item.ItemType = 6;
                        }
                        if (code == "998AK" || code == "998K" || code == "998M" || ca == "BE" || ca == "CE" || code == "993")
                            item.ItemType = 7;
                        if (ca == "92" || ca == "91" || ca == "BP" || ca == "CP" || ca == "JA" || code == "LA" || code == "MA" || code == "9909")
                            item.ItemType = 8;
                        if (ca == "AH" || code == "TF" || code == "9999")
                            item.ItemType = 9;
                        #endregion
                    }
                    // Payment method rows come from GetMonyeAsync. Each userName gets a dot and
                    // the workNo appended, so A and 01 give A.01. A null response leaves
                    // payMethods empty.
                    var Res = await bea01Service.GetMonyeAsync(itemRow.code, itemRow.billItemNo);
                    if (Res != null)
                    {
                        foreach (var item in Res.data.PayMethodList)
                        {
                            item.userName = item.userName + "." + item.workNo;
                            payMethods.Add(item);
                        }
                    }
                });
                //赋值在线支付数据
                if (jzRefund == null || jzRefund.Count == 0)
                {
                    // When no entry was built, one fallback entry is made from the first online
                    // payment. With no payment, it comes from an empty one with empty lists, group
                    // 1 and empty ids. Together with the loop above, this means the view always
                    // gets exactly one entry.
                    JzRefundModel entity = new JzRefundModel();

                    OnLinePayModel onItem = null;
                    if (modelOnLine != null && modelOnLine.Count > 0)
                        onItem = modelOnLine[0];
                    else
                    {
                        onItem = new OnLinePayModel();
                        onItem.cleanCrystalOrderItemList = new List<CleanCrystalOrderItemModel>();
                        onItem.cleanCrystalNewOrderMasterList = new List<CleanCrystalNewOrderMasterModel>();
                        onItem.chRefundAttachList = new List<CHRefundAttach>();
                    }

                    entity.jzRefund = onItem.isJzRefund;
                    entity.logId = onItem.logId;
                    entity.hideBtnData = onItem;
                    entity.hideBtn = onItem.isJzRefund == 1 || onItem.isJzRefund == 2 ? "Visible" : "Hidden";
                    entity.money = onItem.money;
                    entity.chWorkNo = onItem.chWorkNo;
                    entity.refundRemark = onItem.refundRemark;
                    entity.chStatus = onItem.chStatus;
                    entity.afterChStatus = onItem.afterChStatus;
                    entity.payTime = onItem.payTime;
                    entity.logName = onItem.logName;
                    entity.chargeName = onItem.chargeName;
                    entity.chRefundAttachList = onItem.chRefundAttachList;
                    entity.cleanCrystalOrderItemList = onItem.cleanCrystalOrderItemList;
                    entity.cleanCrystalNewOrderMasterList = onItem.cleanCrystalNewOrderMasterList;

                    entity.UseItemGroup = 1;
                    entity.TaxNo = "";
                    entity.Align_goods_no = "";
                    entity.transitionId = "";
                    entity.tradeTypeId = "";

                    jzRefund.Add(entity);
                }
                // Results go to the view only after the wait callback has completed, and all of
                // them are set before CommittedBill runs at the end.
                this.view.JzRefundData = jzRefund;
                this.view.vipLevel = vip;
                this.view.vip = vipNo;
                this.view.bdOrderNo = bdOrderNo;
                this.view.BillOrderData = modelOrderItem;
                this.view.registerRowList = modelRegister;
                this.view.bigRowList = modelBigItem;
                this.view.PayMethodData = payMethods;
                var firstOnLine = modelOnLine == null || modelOnLine.Count == 0 ? null : modelOnLine[0];
                // Only the first cashier history row is used, both as the cashier model and for
                // its CookeLog. An empty or null history gives null for both.
                this.view.cahierModel = modelCashier == null || modelCashier.Count == 0 ? null : modelCashier[0];
                this.view.CookeLog = modelCashier == null || modelCashier.Count == 0 ? null : modelCashier[0].CookeLog;
                this.view.OnLinePayData = modelOnLine;
                //判断是否开启联合账户虚拟点
                var moneyShow = false;
                // moneyShow decides whether the room number and pay area appear, and moneyShowTwo
                // picks between the two areas for a linked bill. No cashier code gives true and
                // false.
                var moneyShowTwo = false;
                if (this.view.cahierModel != null && false == string.IsNullOrEmpty(this.view.cahierModel.code))
                {
                    var virtuality = new PublicUtility().getMonestatus("money");
                    // Any Line other than SL sets both flags. Only the exact text SL goes on to
                    // the account lookups.
                    if (virtuality.Line != "SL")
                    {
                        moneyShow = true;
                        moneyShowTwo = true;
                    }
                    else
                    {

                        //这里判断账单号是否为虚拟账户
                        var res = await bea01Service.NewVirtualAccountAsync(this.view.cahierModel.code.Substring(0, 2));
                        // Both lookups use the first two characters of the cashier code. A
                        // virtual-account value of N hides the money parts. Otherwise they show,
                        // and for a linked bill, moneyShowTwo is true only when
                        // ConsolidatedAccountAsync returns no data.
                        if (res.data != null && res.data.value == "N")
                        {
                            moneyShow = false;
                        }
                        else
                        {
                            moneyShow = true;
                            //这里判断是否联合账户
                            if (!"N".Equals(linked))
                            {
                                //获取联合账户数据
                                var combinedResult = await bea01Service.ConsolidatedAccountAsync(this.view.cahierModel.code.Substring(0, 2));
                                if (combinedResult.data != null)
                                {
                                    moneyShowTwo = false;
                                }
                                else
                                {
                                    moneyShowTwo = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    moneyShow = true;
                }
                this.view.RoomNo = moneyShow ? cashierRoomNo : "";

                // moneyShow false hides both areas. An unlinked bill (linked exactly N) shows the
                // pay area and hides IsSumNo5. A linked bill shows one or the other according to
                // moneyShowTwo.
                if (moneyShow)
                {
                    if (!"N".Equals(linked))
                    {
                        this.view.IsPayVisible = moneyShowTwo ? "Visible" : "Hidden";
                        this.view.IsSumNo5Visible = moneyShowTwo ? "Hidden" : "Visible";
                    }
                    else
                    {
                        this.view.IsPayVisible = "Visible";
                        this.view.IsSumNo5Visible = "Hidden";
                    }
                }
                else
                {
                    this.view.IsPayVisible = "Hidden";
                    this.view.IsSumNo5Visible = "Hidden";
                }
                // Written to the field rather than TypeId, so bound controls are not notified. The
                // next list query and link check send 2.
                this.fTypeId = 2;

                // IsCommited is cleared and the contact and source fields are set before
                // CommittedBill, which comes last, so every value above is in place when it runs.
                this.view.IsCommited = false;
                this.view.contactPhone = contactPhone;
                this.view.contactName = contactName;
                this.view.contactAddress = contactAddress;
                this.view.netAddress = netAddress;
                // panelName is the first online payment's chargeName, or empty when there is none.
                this.view.panelName = firstOnLine?.chargeName ?? "";
                this.view.htlSource = sourceName;
                this.view.htlMarket = marketName;

                this.view.CommittedBill();
                return;

            });
        }


        /// <summary>
        /// The dialog is started without waiting for it to close, so callers return right after.
        /// </summary>
        private void ShowErrMsg(string msg)
        {
            MessageBoxDlg.MessageBoxDlg.ShowMsg("提示", msg);
        }
    }
}

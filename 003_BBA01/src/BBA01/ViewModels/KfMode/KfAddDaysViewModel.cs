/*
 * Backs a dialog that moves a room's checkout earlier or later by a number of days, and that
 * submits price-plan adjustments for the stay. The constructor stores the dialog and room model,
 * fills the plan list and wires the commands. The stay-days command turns the typed day count into
 * StayDays. The submit path then checks the remark length, re-reads the room from the server and
 * works out the new end time. For an early checkout it asks the user to confirm, then sends the
 * stay request and, on success, writes the results into the dialog and closes it. A separate path
 * collects the checked daily prices into a price-adjustment dialog, appends the adjusted plan to
 * the list and submits it with its per-date rates.
 */
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Base.ViewModels;
using BBA01.Models;
using BBA01.Views;
using BBA01.Views.OpenRoom2;
using MessageBoxDlg;
using System;
using System.Collections.Generic;
using BBA01.IServices;
using System.Windows;
using System.Collections.ObjectModel;
using System.Linq;

namespace BBA01.ViewModels.KfMode
{
    public partial class KfAddDaysViewModel : BaseViewModel
    {
        /// <summary>
        /// Room being edited; its RoomUid, RoomId, WhseCode, ArriDate, PlanNo and RoomTypeNo feed
        /// every request built below, so it must be set before any command runs.
        /// </summary>
        KfDRoomModel _model;
        /// <summary>
        /// 延租VM
        /// </summary>
        public KfDRoomModel model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
            }
        }

        /// <summary>
        /// Dialog owning this view model; the code reads txtDaysName, btnSubmit and btnTabControl
        /// from it and writes the result fields and DialogResult, which closes it.
        /// </summary>
        KfAddDaysView _view;
        /// <summary>
        /// 延租页面
        /// </summary>
        public KfAddDaysView view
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
        /// Recomputed on every read from CheckoutTime and StayDays: with StayDays 3 and
        /// IsAheadChecked true it gives the date three days before CheckoutTime, otherwise three
        /// days after, formatted as year/month/day.
        /// </summary>
        public string EndTime
        {
            get
            {
                if (IsAheadChecked)//提前
                {
                    return CheckoutTime.AddDays(-1 * StayDays).ToString("yyyy/MM/dd");
                }
                else
                {
                    return CheckoutTime.AddDays(StayDays).ToString("yyyy/MM/dd");
                }
            }
        }

        /// <summary>
        /// 天数
        /// </summary>
        public int StayDays { get; set; }
        public string SelectedDate { get; set; }

        private string remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get
            {
                return remark;
            }
            set
            {
                remark = value;
            }
        }

        /// <summary>
        /// Starts true, so unless the user changes it OnSubmit treats the request as an early
        /// checkout and negates the day count.
        /// </summary>
        bool _isAheadChecked = true;
        /// <summary>
        /// 提前
        /// </summary>
        public bool IsAheadChecked
        {
            get
            {
                return _isAheadChecked;
            }
            set
            {
                _isAheadChecked = value;
            }
        }

        bool _isDelayChecked = true;
        /// <summary>
        /// 延后
        /// </summary>
        public bool IsDelayChecked
        {
            get
            {
                return _isDelayChecked;
            }
            set
            {
                _isDelayChecked = value;
            }
        }
        /// <summary>
        /// Holds a visibility name as text rather than a bool, starting at "Collapsed".
        /// </summary>
        string _IsVisDelay = "Collapsed";

        /// <summary>
        /// 调价显示
        /// </summary>
        public string IsVisDelay
        {
            get
            {
                return _IsVisDelay;
            }
            set
            {
                _IsVisDelay = value;
            }
        }

        /// <summary>
        /// Filled once by InitRoomPlanList and rebuilt by UpdateChgPriceList after a confirmed
        /// price adjustment.
        /// </summary>
        ObservableCollection<KfPlanViewModel> _sourceRoomPlan = new ObservableCollection<KfPlanViewModel>();

        /// <summary>
        /// 房态方案
        /// </summary>
        public ObservableCollection<KfPlanViewModel> SourceRoomPlan
        {
            get
            {
                return _sourceRoomPlan;
            }
            set
            {
                _sourceRoomPlan = value;
            }
        }

        //选择的房态方案
        KfPlanViewModel _selectRoomPlan;
        public KfPlanViewModel SelectRoomPlan
        {
            get { return _selectRoomPlan; }
            set
            {
                _selectRoomPlan = value;
            }
        }

        public DateTime origEndDate;

        public DateTime origStartDate;

        private string funcText;

        public string FuncText
        {
            get { return funcText; }
            set
            {
                funcText = value;
            }
        }

        bool _isPopupOpen = false;
        /// <summary>
        /// 弹出选择房态
        /// </summary>
        public bool IsPopupOpen
        {
            get
            {
                return _isPopupOpen;
            }
            set
            {
                _isPopupOpen = value;
            }
        }

        /// <summary>
        /// In OnSubmit's early-checkout message, true selects the text built from the server's
        /// checkout time (eTime); false selects the one built from GetEndDate.
        /// </summary>
        bool _isOnDoing = false;
        public bool IsOnDoing
        {
            get { return _isOnDoing; }
            set { _isOnDoing = value; }
        }

        public IBBA01Service bba01Service { get; set; }

        /// <summary>
        /// 天数选择按钮
        /// </summary>
        public DelegateCommand OnClickStayDayCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 提交按钮
        /// </summary>
        public DelegateCommand OnSubmitCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 弹出按钮
        /// </summary>
        public DelegateCommand OnClickPopCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 调价
        /// </summary>
        public DelegateCommand OnSubmitChgPriceCommand
        {
            get;
            set;
        }

        /// <summary>
        /// View and model are assigned before InitRoomPlanList because that method reads
        /// model.PlanNo.
        /// </summary>
        public KfAddDaysViewModel(KfAddDaysView view, KfDRoomModel model)
        {
            this.view = view;
            this.model = model;

            InitRoomPlanList();

            OnClickStayDayCommand = new DelegateCommand(OnClickStayDay);
            OnSubmitCommand = new DelegateCommand(OnSubmit);
            OnClickPopCommand = new DelegateCommand(OnClickPop);
            OnSubmitChgPriceCommand = new DelegateCommand(OnSubmitChgPrice);
        }

        /// <summary>
        /// Empty or non-numeric text, or a missing text box, yields 0; OnSubmit later treats 0 on
        /// an early checkout as one day.
        /// </summary>
        private void OnClickStayDay()
        {
            int buf;
            if (view.txtDaysName!=null && int.TryParse(view.txtDaysName.Text, out buf))
            {
                StayDays = buf;
            }
            else
            {
                StayDays = 0;
            }         
        }

        private void OnClickPop(object obj)
        {
            IsPopupOpen = !IsPopupOpen;
        }

        /// <summary>
        /// 初始化房间方案
        /// </summary>
        public void InitRoomPlanList()
        {
            // Guard keeps a second call from duplicating entries; UpdateChgPriceList clears the
            // list itself before refilling.
            if (SourceRoomPlan.Count == 0)
            {
                foreach (KfPlanViewModel items in RoomPlanConf())
                {
                    items.IsSelected = items.PlanNo == model.PlanNo;
                    SourceRoomPlan.Add(items);
                }
                if (SourceRoomPlan.Count > 0)
                {
                    // Prefers the plan matching the room's current PlanNo and falls back to the
                    // first entry; if the config returns nothing, SelectRoomPlan is left as it
                    // was.
                    SelectRoomPlan = SourceRoomPlan.FirstOrDefault(o => o.PlanNo == model.PlanNo) ?? SourceRoomPlan[0];
                }
            }
        }

        /// <summary>
        /// 提交
        /// </summary>
        public async void OnSubmit(object obj)
        {//IsAheadChecked -- "提前退房";false--"延迟退房";

            // An early checkout is refused while IntervalDays still holds DateTime.MinValue.
            if (IntervalDays == DateTime.MinValue && IsAheadChecked)
            {
                MessageBoxDialog msgB = new MessageBoxDialog("请先延长天数后再操作!");
                msgB.ShowDialog();
                return;
            }
            // Signed day count: negative moves checkout earlier, positive later; e.g. StayDays 2
            // with IsAheadChecked gives -2.
            int stayDays;
            if (IsAheadChecked)
            {
                stayDays = -1 * StayDays;
            }
            else
            {
                stayDays = StayDays;
            }
            // Remarks containing Chinese characters are limited to 5 characters, others to 10; a
            // null remark counts as empty in the second check.
            if (BBUtils.HasChineseChar(Remark))
            {
                foreach (var items in Remark)
                {
                    if (Remark.Length > 5)
                    {
                        MessageBoxDialog msgb = new MessageBoxDialog("中文长度不能大于5个长度!");
                        msgb.ShowDialog();
                        return;
                    }
                }
            }
            else
            {
                if ((Remark ?? "").Length > 10)
                {
                    MessageBoxDialog msgb = new MessageBoxDialog("英文长度不能大于10个长度!");
                    msgb.ShowDialog();
                    return;
                }
            }
            try
            {
                var par = new Dictionary<string, object>();
                par["roomUid"] = model.RoomUid;
                par["roomId"] = model.RoomId;
                // The room is re-read from the server so the checkout time used below reflects its
                // current state, not the possibly stale local model.
                KfDRoomModel serverRsp = await RoomDetail(par);
                if (serverRsp != null)
                {
                    KfDRoomModel r = serverRsp;
                    // A missing checkout time is mapped to "false" so that the else branch reports
                    // the room as having no departure time.
                    string eTime = r.ExpectCheckoutTime ?? "false";
                    if (eTime != "false")
                    {
                        par = new Dictionary<string, object>();
                        // Only when IntervalDays is unset is the server time shifted by the signed
                        // days; e.g. -2 moves it two days earlier, in DayFormat.
                        if (IntervalDays == DateTime.MinValue)
                        {
                            eTime = DateTime.Parse(eTime).AddDays(stayDays).ToString(DayFormat);
                        }
                        if (IsAheadChecked)
                        {
                            // A zero day count on an early checkout is sent as one day early (-1);
                            // otherwise the negated StayDays is reapplied.
                            if (StayDays == 0)
                            {
                                stayDays = -1;
                            }
                            else if (IntervalDays != DateTime.MinValue)
                            {
                                stayDays = -1 * StayDays;
                            }
                            string message = "";
                            // Message choice: zero days gives the one-day reduction text, an unset
                            // IntervalDays the "N days earlier" text, otherwise a text naming the
                            // exact new checkout time.
                            if (StayDays == 0)
                            {
                                //提前退房一天
                                message = String.Format(Lang.ReductionDay, 1);

                            }
                            else if (IntervalDays == DateTime.MinValue)
                            {
                                //提前退房{0}天
                                message = String.Format(Lang.DaysAgo, stayDays * -1);
                            }
                            else
                            {
                                var sw = String.Format(Lang.ToAgoCheckOut, ((DateTime)GetEndDate()).ToString("yyyy-MM-dd HH:mm:ss"));

                                // For the "cn" language the server time string is shown as
                                // received; other languages reformat it with the culture's short
                                // date and long time patterns.
                                if (ContextConfig.language == "cn")
                                {
                                    message = IsOnDoing == true ? String.Format(Lang.AheadCheckOut, eTime) : sw;
                                }
                                else
                                {
                                    message = IsOnDoing == true ? String.Format(Lang.AheadCheckOut, Convert.ToDateTime(eTime).ToString(ContextConfig.culture.DateTimeFormat.ShortDatePattern + " " + ContextConfig.culture.DateTimeFormat.LongTimePattern)) : sw;
                                }

                            }
                            // Confirmation is asked only when GetEndDate falls on a different
                            // calendar day from CheckoutTime; cancelling re-enables the submit
                            // button and stops without sending anything.
                            if (!((DateTime)GetEndDate()).ToString("yyyy-MM-dd").Equals(((DateTime)CheckoutTime).ToString("yyyy-MM-dd")))
                            {
                                MessageBoxDialog msgB = new MessageBoxDialog(message);
                                msgB.ShowDialog();
                                if (msgB.DialogResult == false)
                                {
                                    view.btnSubmit.IsEnabled = true;
                                    return;
                                }
                            }
                        }

                        // Stay request payload; end_time comes from GetEndDate in DayFormat, not
                        // from the eTime computed above.
                        par["room_code"] = model.WhseCode;
                        par["room_uid"] = model.RoomUid;
                        par["start_time"] = ((DateTime)model.ArriDate).ToString("yyyy-MM-dd HH:mm:ss");
                        par["plan_id"] = SelectRoomPlan?.PlanNo ?? "";
                        par["plan_name"] = SelectRoomPlan == null ? "" : SelectRoomPlan.PlanName;
                        par["remark"] = Remark ?? "";
                        par["room_type"] = model.RoomTypeNo;
                        par["end_time"] = ((DateTime)GetEndDate()).ToString(DayFormat);
                        // The price is computed from the unsigned StayDays even when the checkout
                        // moves earlier.
                        double amount = calculatePrice(StayDays);
                        par["rate_price"] = amount;
                        // Flag set to 1 here, while OnSubmitChgPrice sends 0 with its explicit
                        // rate plan.
                        par["is_update_price"] = 1;
                        string serverMsg = await StayRoom(par);
                        // A null reply means success: the signed day count, amount and end time
                        // are copied into the dialog, and setting DialogResult closes it with
                        // ChargeType 2.
                        if (serverMsg == null)//修改退房
                        {
                            view.ChargeType = 2;
                            view.DayCount = stayDays;
                            view.money = amount;
                            view.expectTime = (string)par["end_time"];
                            view.DialogResult = true;
                        }
                        else
                        {
                            MessageBoxDialog msgb = new MessageBoxDialog(serverMsg);
                            msgb.ShowDialog();
                        }
                    }
                    else
                    {
                        MessageBoxDialog msgb = new MessageBoxDialog(Lang.ErrorServer + ",\n\n房间" + r.RoomNo + "没有离店时间");
                        msgb.ShowDialog();
                    }
                }
                else
                {
                    MessageBoxDialog msgb = new MessageBoxDialog("修改退房时间失败!");
                    msgb.ShowDialog();
                }
            }
            catch (Exception e1)
            {
                // Any exception from the requests or from parsing the server time ends up here and
                // is shown as a message without closing the dialog.
                MessageBoxDialog msgb = new MessageBoxDialog(e1.Message);
                msgb.ShowDialog();
            }
        }


        /// <summary>
        /// 请求调价
        /// </summary>
        public void UpdateChgPriceList()
        {
            //调价控件加时间和房价
            List<KfPlanViewModel> dList = new List<KfPlanViewModel>();

            // Only day entries marked IsChecked in the selected plan's prices are passed on; each
            // one reuses PlanNo for its defId and PlanName for its date.
            foreach (var item in PlanPrices(SelectRoomPlan).SourceDatePlan)
            {
                foreach (var item2 in item.info)
                {
                    if (!item2.IsChecked)
                    {
                        continue;
                    }

                    double paySum = item2.Price;

                    dList.Add(new KfPlanViewModel() {
                        IsSelected = true,
                        PlanNo = item2.defId,
                        PlanName = item2.Date,
                        ChgPrice = paySum,
                        ActPrice = item2.ActPrice
                    });
                }
            }

            OpenChgPriceList win = new OpenChgPriceList(model);
            win.InitData(dList);
            // On confirmation the list is rebuilt from config and one extra "plan adjustment"
            // entry is appended, carrying the dialog's total as ChgPrice and its per-date plans as
            // SourceDatePlan.
            if (win.ShowDialog() == true)
            {
                SourceRoomPlan.Clear();
                foreach (KfPlanViewModel items in RoomPlanConf())
                {
                    items.IsSelected = items.PlanNo == model.PlanNo;
                    SourceRoomPlan.Add(items);
                }
                SourceRoomPlan.Add(new KfPlanViewModel() { PlanName = "方案调整", PlanNo = SelectRoomPlan?.PlanNo, FirstItemName = "【方案调整】", ChgPrice = win.viewModel.totalAmount, SourceDatePlan = win.viewModel.SourceRoomPlan, IsSelected = true , IsChgPrice=true});
                // Selects the first entry flagged IsChgPrice, which after the rebuild above
                // includes the adjustment just appended, and resets the tab control to its first
                // page.
                SelectRoomPlan = SourceRoomPlan.FirstOrDefault(o => o.IsChgPrice);
                view.btnTabControl.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// 调价
        /// </summary>
        public async void OnSubmitChgPrice(object obj)
        {
            // Unlike OnSubmit, this path does not check the remark length, and it keeps the
            // current CheckoutTime, with its time of day, as end_time.
            var par = new Dictionary<string, object>();
            par["roomUid"] = model.RoomUid;
            par["roomId"] = model.RoomId;
            KfDRoomModel serverRsp = await RoomDetail(par);
            if (serverRsp != null)
            {
                KfDRoomModel r = serverRsp;
                if (SelectRoomPlan != null)
                {
                    string et = r.ExpectCheckoutTime;
                    par = new Dictionary<string, object>();

                    par["room_code"] = model.WhseCode;
                    par["room_uid"] = model.RoomUid;
                    par["start_time"] = ((DateTime)model.ArriDate).ToString("yyyy-MM-dd HH:mm:ss");
                    par["plan_id"] = SelectRoomPlan.PlanNo;
                    par["plan_name"] = SelectRoomPlan.PlanName;
                    par["remark"] = Remark ?? "";
                    par["room_type"] = model.RoomTypeNo;
                    par["end_time"] = ((DateTime)CheckoutTime).ToString("yyyy-MM-dd HH:mm:ss");
                    par["rate_price"] = SelectRoomPlan.ChgPrice;
                    par["is_update_price"] = 0;

                    //调价
                    par["ratePlace"] = SelectRoomPlan.PlanNo;
                    // Carries the selected plan's per-date rates from SourceDatePlan alongside its
                    // id and name.
                    par["ratePlan"] = new { plan_name = SelectRoomPlan.PlanName, room_rate = SelectRoomPlan.SourceDatePlan, plan_id = SelectRoomPlan.PlanNo };

                    // A null reply means the adjustment succeeded and the dialog closes; any other
                    // reply is shown as the error text.
                    string serverRsp2 = await EditPlanPrice(par);
                    if (serverRsp2 == null)
                    {
                        view.DialogResult = true;
                        return;
                    }
                    MessageBoxDialog msgb2 = new MessageBoxDialog(serverRsp2);
                    msgb2.ShowDialog();
                    return;
                }
                // Reached when no plan is selected; the server-failure case below shows the same
                // message.
                MessageBoxDialog msgb = new MessageBoxDialog("修改退房时间失败!");
                msgb.ShowDialog();
                return;
            }

            MessageBoxDialog msgb4 = new MessageBoxDialog("修改退房时间失败!");
            msgb4.ShowDialog();
        }

    }
}

/*
 * Drives a self-service buffet card screen. Two shared timers refresh the card list and usage
 * statistics every 3 seconds and re-check the meal period every minute, and all timer work is
 * posted to the WPF dispatcher. A card swipe arrives through StaffExecute. It pauses both timers,
 * calls Updata("0") when the meal period has changed, checks the card's record, saves a meal
 * entry, marks the card in use and restarts the timers. Modal message windows pace each step, and
 * the admin and card-view commands stop the timers before opening their dialogs.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils;
using BN_Utils.Utils.StaffCard;
using PropertyChanged;
using T_BuffetCtrl.IServices;
using T_BuffetCtrl.Models;
using T_BuffetCtrl.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using T_BuffetCtrl.Views;
using BN_Base.Views;
using System.Windows.Threading;
using BN_Base;

namespace T_BuffetCtrl.ViewModels
{
    [AddINotifyPropertyChangedInterface]
    public partial class TBuffetViewModel : BaseViewModel, IStaffCardExecute
    {
        #region property

        /// <summary>
        /// 就餐卡列表
        /// </summary>
        public ObservableCollection<MealCardModel> SourceMealCard { get; set; } = new ObservableCollection<MealCardModel>();

        /// <summary>
        /// 用餐统计
        /// </summary>
        public ObservableCollection<MealStatisModel> SourceMealStatis { get; set; } = new ObservableCollection<MealStatisModel>();

        /// <summary>
        /// 儿童人数
        /// </summary>
        public int ChildNum { get; set; }

        /// <summary>
        /// 是否儿童级别
        /// </summary>
        public bool IsChildChecked { get; set; } = true;

        /// <summary>
        /// 自助餐类型信息
        /// </summary>
        public string BuffetInfo { get; set; }

        /// <summary>
        /// 是否可见儿童人数
        /// </summary>
        public string IsVisChildNum { get; set; } = "Visible";
        /// <summary>
        /// 是否显示自助餐具体信息
        /// </summary>
        public string IsVisInfo { get; set; } = "Collapsed";
        /// <summary>
        /// 就餐卡编号
        /// </summary>
        public string MealId { get; set; }
                
        /// <summary>
        /// 自助餐结束前计时器
        /// </summary>
        public static Timer aTimer { get; set; }

        /// <summary>
        /// 已使用自助餐次数的刷新
        /// </summary>
        public static Timer mealTimer { get; set; }

        /// <summary>
        /// 自助餐服务
        /// </summary>
        public ITBuffetService buffetService { get; set; }

        /// <summary>
        /// 添加就餐次数命令
        /// </summary>
        public DelegateCommand OnClickButtonCommand { get; set; }
        /// <summary>
        /// 就餐卡查看命令
        /// </summary>
        public DelegateCommand OnClickCardCommand { get; set; }
        #endregion

        #region Constructor

        public TBuffetViewModel()
        {
            // The add-meal command is enabled only when MealId is non-null, non-empty and neither
            // "-1" nor "0", so the button stays disabled while MealId is unset.
            this.OnClickButtonCommand = new DelegateCommand(this.OnClickButton, (object value) => MealId != "" && MealId != null && MealId != "-1" && MealId != "0");
            this.OnClickCardCommand = new DelegateCommand(this.OnClickCard);
            // ChangeMealPeriod and StaffExecute both write card states through this service
            // instance.
            this.buffetService = new IServices.TBuffetService.TBuffetService();
        }

        #endregion

        #region private Method

        /// <summary>
        /// 自动刷新，获取实时信息
        /// </summary>
        private void AutoRefresh()
        {
            // Any exception from either query is logged and swallowed, so a failing query only
            // skips one refresh and the timer keeps firing.
            try
            {
                var list = MealCardController.FindCardAll();
                // The list is rebuilt only when the card id sequence differs in content or order.
                // For example, current ids 1,2,3 against fetched ids 1,3,2 force a full rebuild,
                // while identical ids keep the existing items and update their counts in place.
                if (!list.Select(c => c.MealCardId).SequenceEqual(SourceMealCard.Select(c => c.MealCardId)))
                {
                    SourceMealCard.Clear();
                    foreach (var i in list)
                    {
                        SourceMealCard.Add(new MealCardModel()
                        {
                            MealCardId = i.MealCardId.ToString(),
                            MealLastNum = i.MealLastNum.ToString(),
                            MealTotalNum = i.MealTotalNum.ToString()
                        });
                    }
                }
                else
                {
                    // Updates go into the existing MealCardModel objects, so bound rows are kept
                    // and only their values change; each fetched card is matched to rows by its id
                    // string.
                    foreach (var i in list)
                    {
                        foreach (var j in SourceMealCard)
                        {
                            if (j.MealCardId == i.MealCardId.ToString())
                            {
                                j.MealCardId = i.MealCardId.ToString();
                                j.MealLastNum = i.MealLastNum.ToString();
                                j.MealTotalNum = i.MealTotalNum.ToString();
                            }
                        }
                    }
                }

                // Statistics are cleared and refilled from FindCardStatis on every refresh,
                // whether or not anything changed.
                SourceMealStatis.Clear();
                var cardlist = MealCardController.FindCardStatis();
                foreach (var i in cardlist)
                {
                    SourceMealStatis.Add(new MealStatisModel
                    {
                        MealCardId = (i.MealCardId).ToString(),
                        SUM = (i.SUM).ToString(),
                        MealDate = i.MealDate,
                    });
                }
            }
            catch (Exception e)
            {
                Logger.Error($"自助餐页面消息刷新失败!{e.Message}");
            }
        }

        /// <summary>
        /// 获取用餐信息（儿童人数可大于成人人数）
        /// </summary>
        public MealInfoModel GetMealInfo()
        {
            MealInfoModel mealInfo = new MealInfoModel();
            // The adult count is the stored total minus ChildNum: a stored ADULTNUM of "10" with
            // ChildNum 3 gives "7", and "2" minus 5 gives "-3". A non-numeric stored value makes
            // int.Parse throw FormatException.
            mealInfo.ADULTNUM = (int.Parse(MealInfo.MealInfoFirst().ADULTNUM) - ChildNum).ToString();
            mealInfo.CHILDNUM = ChildNum.ToString();
            mealInfo.LUNCHTIME = MealInfo.MealInfoFirst().LUNCHTIME;
            mealInfo.DINNERTIME = MealInfo.MealInfoFirst().DINNERTIME;
            return mealInfo;
        }

        /// <summary>
        /// 启动计时器: 每分钟判断就餐时段, 每 3 秒刷新就餐卡信息 (在界面线程执行); now 时立即判断一次
        /// </summary>
        public void StartTimer(bool now = false)
        {
            // Both timers are static, so stopping first keeps a single pair running across all
            // instances; each call builds fresh timers instead of restarting the disposed ones.
            StopTimer();
            StopMealTimer();
            aTimer = new Timer(60000);
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so handlers are posted
            // to the UI dispatcher because they change observable collections and open windows.
            aTimer.Elapsed += (s, e) => OnUiThread(() => OnTimerElapsed(s, e));
            mealTimer = new Timer(3000);
            mealTimer.Elapsed += (s, e) => OnUiThread(AutoRefresh);
            if (now)
            {
                // The immediate period check and the first refresh are queued with BeginInvoke
                // before the timers start, so they run on the dispatcher in that order; the sender
                // and event arguments are not used by the handler.
                OnUiThread(() => OnTimerElapsed(aTimer, null));
            }
            OnUiThread(AutoRefresh);
            aTimer.Start();
            mealTimer.Start();
        }

        private static void OnUiThread(Action action)
        {
            // When no WPF Application exists, the action is dropped without running.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// This only stops and disposes the timer; the static field still refers to the disposed
        /// timer until StartTimer replaces it.
        /// </summary>
        public void StopMealTimer()
        {
                if (mealTimer != null)
                {
                    mealTimer.Stop();
                    mealTimer.Dispose();
                }
        }

        /// <summary>
        /// 停止计时器
        /// 停止计时器使用
        /// </summary>
        public void StopTimer()
        {
            // The null check covers the case where StartTimer has never run; several callers also
            // wrap this call in try/catch.
            if (aTimer != null)
            {
                aTimer.Stop();
                aTimer.Dispose();
            }
        }

        /// <summary>
        /// 计时器，一分钟运行六十次后刷新
        /// 根据剩余时间判断就餐类型
        /// </summary>
        private async void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Item1 of the returned tuple selects the branch below: 0, 1, 2 and 3 choose which
            // lunch and dinner resource strings form BuffetInfo, while -1 and any other value lead
            // to the close-time handling.
            var meal = await Misc.IsMealAmPm(DateTime.Now); //判断目前处于哪个时间段
            // The period is recorded before the branches so that a change of period triggers the
            // Updata("0") reset even on ticks that go on to the close-time handling.
            ChangeMealPeriod(meal.Item1);
            if (meal.Item1 == 0)
            {
                // Period 0 shows the lunch and dinner AM/PM strings, lunch on the first line and
                // dinner on the second.
                BuffetInfo = Application.Current.TryFindResource("LunchAM").ToString()+ "  " + Application.Current.TryFindResource("LunchPM").ToString() + "\n" + Application.Current.TryFindResource("DinnerAM").ToString() + "  " + Application.Current.TryFindResource("DinnerPM").ToString();
            }
            else if (meal.Item1 == 1)
            {
                BuffetInfo = Application.Current.TryFindResource("LunchCtext").ToString() + Application.Current.TryFindResource("LunchTimeFrame").ToString();
            }
            else if (meal.Item1 == 2)
            {
                // Period 2 joins the lunch text of period 1 and the dinner text of period 3 on two
                // lines.
                BuffetInfo = Application.Current.TryFindResource("LunchCtext").ToString() + Application.Current.TryFindResource("LunchTimeFrame").ToString() + "\n" + Application.Current.TryFindResource("DinnerCtext").ToString() + Application.Current.TryFindResource("DinnerTimeFrame").ToString();
            }
            else if (meal.Item1 == 3)
            {
                BuffetInfo = Application.Current.TryFindResource("DinnerCtext").ToString() + Application.Current.TryFindResource("DinnerTimeFrame").ToString();
            }
            else if (meal.Item1 == -1)
            {
                // At minute 15 of any hour the timers are restarted, after a message and a
                // 5-second pause when a card id is held; execution then continues into the checks
                // below.
                if (DateTime.Now.Minute == 15)
                {
                    if (!string.IsNullOrEmpty(MealId))
                    {
                        ShowMessage(" 9虚位以待");
                        Task delay1 = Task.Delay(5000);
                        await delay1;
                        StartTimer();
                    }
                    else
                    {
                        StartTimer();
                    }
                }

                // Every -1 tick takes one of these two branches, and both stop the timers, queue
                // the close-time message and call StartTimer. The 00:10 path additionally catches
                // exceptions from the stop calls and still shows the message and restarts.
                if (DateTime.Now.Hour == 0 && DateTime.Now.Minute == 10)
                {
                    try
                    {
                        StopTimer();
                        StopMealTimer();
                        ShowCloseTimeMessage();
                        StartTimer();
                    }
                    catch
                    {
                        ShowCloseTimeMessage();
                        StartTimer();
                    }
                }
                else
                {
                    StopTimer();
                    StopMealTimer();
                    ShowCloseTimeMessage();
                    StartTimer();
                }
            }
            else
            {
                // Values outside -1 to 3 get the same stop, message and restart sequence, and the
                // catch still shows the message and restarts if stopping throws.
                try
                {
                    StopTimer();
                    StopMealTimer();
                    ShowCloseTimeMessage();
                    StartTimer();
                }
                catch
                {
                    ShowCloseTimeMessage();
                    StartTimer();
                }
            }
        }

        /// <summary>
        /// 上次判断的用餐时段
        /// </summary>
        private int mealPeriod = -2;

        /// <summary>
        /// 进入下一个用餐时段: 正在使用的就餐卡复位, 可再次用餐
        /// </summary>
        public void ChangeMealPeriod(int period)
        {
            // mealPeriod starts at -2, so the first call with any other period triggers a reset.
            // For example, calls with 1, 1, 2 call Updata("0") on the first and third call only.
            // Both the minute timer and each swipe reach this method, so whichever sees the change
            // first does the reset.
            if (period != mealPeriod)
            {
                mealPeriod = period;
                buffetService.Updata("0");
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// 添加用餐记录
        /// </summary>
        /// <param name="rfid">卡号</param>
        public async void StaffExecute(string rfid)
        {
            // For a logged-in staff session, only MealId is stored and a processing message is
            // shown; no meal record is written, and the timers restart after the 3-second delay.
            if (StaffCardInfo.CurrentStaff != null)   //登录成功，添加用餐次数
            {
                MealId = rfid;
                ShowMessage(" 9处理中");
                await Task.Delay(3000);
                StartTimer();
            }

            // CurrentStaff is read again here, after the first branch's awaits have finished.
            if(StaffCardInfo.CurrentStaff == null)  //退出后进入的新登录界面，不需查询是否在就餐时间，可创卡
            {
                MealId = rfid;
                // The model captures GetMealInfo at swipe time, using ChildNum as currently
                // entered, before the timers are stopped.
                MealCardBuffetModel buffetModel = new MealCardBuffetModel(MealId, GetMealInfo());
                try
                {
                    // Each stop is guarded on its own, so a failure stopping one timer does not
                    // prevent stopping the other or processing the swipe.
                    StopTimer(); 
                }
                catch
                {
                }

                try
                {
                    StopMealTimer();
                }
                catch
                {

                }

                try
                {
                    ChangeMealPeriod((await Misc.IsMealAmPm(DateTime.Now)).Item1); //刷卡时判断用餐时段 (计时器可能已停止): 进入新的时段时正在使用的卡复位
                    using (var db = DbFactoryBN.CreateDatabase())
                    {
                        // One CardBuffetViewModel row is loaded by STAFFID. SITUATION "1" marks a
                        // card already in use, the same value that Updata(MealId, "1") writes
                        // below.
                        var controlstaff = db.Single<CardBuffetViewModel>("WHERE STAFFID = @0", MealId);
                        if (controlstaff.SITUATION == "1")
                        {
                            ShowMessage("此卡正在被使用，请勿重复刷卡");
                        }
                        else
                        {
                            ShowMessage(Application.Current.TryFindResource("MessageWindow3").ToString() + MealCardController.aMethod(MealId) + Application.Current.TryFindResource("MessageWindow4").ToString());
                            Task delay2 = Task.Delay(1000);
                            await delay2;
                            // Save and Updata both report failure as -1, so the card is marked in
                            // use only after its meal record was saved, and each outcome shows its
                            // own resource message.
                            var r = buffetModel.Save();
                            if (r != -1)
                            {
                                r = buffetService.Updata(MealId, "1");
                                if (r != -1)
                                {
                                    ShowMessage(Application.Current.TryFindResource("MessageWindow5").ToString());
                                }
                                else
                                {
                                    ShowMessage(Application.Current.TryFindResource("MessageWindow6").ToString());
                                }
                            }
                            else
                            {
                                ShowMessage(Application.Current.TryFindResource("MessageWindow7").ToString());
                            }
                            // The 3-second pause gives the result message time before the timers
                            // and the first refresh start again.
                            Task delay3 = Task.Delay(3000);
                            await delay3;
                            StartTimer();
                        }
                    }
                }
                catch
                {
                    // Any exception from the period check, the query or the save lands here and
                    // only restarts the timers, with no message shown.
                    StartTimer();
                }
            }
            
        }

        #region 自助餐登录界面后台方法
        /// <summary>
        /// 设置登录界面后台密码，输入正确进入设置界面
        /// </summary>
        private void OnClickButton(object o)
        {
            // FindCardAll is queried twice; a null or empty card list shows a message instead of
            // the password keyboard.
            if (MealCardController.FindCardAll() == null || MealCardController.FindCardAll().Count == 0)
            {
                ShowMessage(Application.Current.TryFindResource("MessageWindow8").ToString());
                Task delay1 = Task.Delay(3000);
                if (delay1.IsCompleted)
                {
                    StartTimer();
                }
            }
            else
            {
                KeyboardView keyboard = new KeyboardView();
                keyboard.okButton.Click += delegate
                {
                    // The keyboard input is compared to a fixed string. On a match both timers are
                    // stopped before the admin login dialog opens, and this handler does not
                    // restart them.
                    if (keyboard.textBox.Text == "<ADMIN_PASSWORD>")
                    {
                        StopTimer();
                        StopMealTimer();
                        T_BuffetCtrl.Views.AdminLoginView v = new T_BuffetCtrl.Views.AdminLoginView();
                        v.ShowDialog();
                    }
                    else
                    {
                        // A wrong entry shows an error, clears the text box and shows the keyboard
                        // again for another try.
                        ShowMessage(Application.Current.TryFindResource("MessageWindow9").ToString());
                        keyboard.textBox.Text = "";
                        keyboard.Show();
                    }
                };
                keyboard.ShowDialog();

            }
        }

        /// <summary>
        /// 单个卡查看跳转到餐厅后台界面
        /// </summary>
        /// <param name="obj"></param>
        public async void OnClickCard(object obj)
        {
            // Timers are stopped first so refresh ticks do not run while the card view loads; on
            // the empty-list and exception paths they are restarted after 3 seconds.
            try
            {
                StopTimer();
                StopMealTimer();
            }
            catch
            {

            }
            try
            {
                if(MealCardController.FindCardAll() == null || MealCardController.FindCardAll().Count == 0)
                {
                    ShowMessage(Application.Current.TryFindResource("MessageWindow21").ToString());
                Task delay1 = Task.Delay(3000);
                await delay1;
                StartTimer();
                }
                else
                {
                    ShowMessage("正在查询\n请耐心等待!");
                    // The admin view is constructed before the 3-second wait and shown modally
                    // afterwards; this path does not restart the timers itself.
                    T_BuffetCtrl.Views.AdminLoginView v = new T_BuffetCtrl.Views.AdminLoginView();
                    Task delay1 = Task.Delay(3000);
                    await delay1;
                    v.ShowDialog();
                }
            }
            catch
            {
                // On an exception the same waiting message is shown, then the timers restart after
                // 3 seconds.
                ShowMessage("正在查询\n请耐心等待!");
                Task delay1 = Task.Delay(3000);
                await delay1;
                StartTimer();
            }
        }
        #endregion

        #region 添加自助餐验证码
        /// <summary>
        /// 就餐卡消息显示
        /// </summary>
        /// <param name="message"></param>
        /// <param name="noRemaining"></param>
        private void ShowMessage(string message, bool noRemaining = false)
        {
            BN_Window bn = new BN_Window();
            MessageView messageView = new MessageView();
            // Confirming closes the host window and also stops the MessageView's own timer.
            messageView.ConfirmSelectClick += delegate (bool r)
            {
                bn.Close();
                messageView.StopTimer();
            };
            bn.Content = messageView;
            messageView.messageText.Text = message;
            // With noRemaining, the stored adult and child counts are copied into an AddMealModel
            // stamped with the current local time down to the minute and passed to Change, and the
            // message text turns red.
            if (noRemaining is true)
            {
                AddMealModel addMealModel2 = new AddMealModel();
                addMealModel2.ADULTNUM = MealInfo.MealInfoFirst().ADULTNUM;
                addMealModel2.CHILDNUM = MealInfo.MealInfoFirst().CHILDNUM;
                addMealModel2.MEALTIME = DateTime.Now.ToString("yyyy年MM月dd日 HH时mm分");
                addMealModel2.Change();
                messageView.messageText.Foreground = System.Windows.Media.Brushes.Red;
            }
            bn.ShowDialog();
        }
        #endregion

        #endregion

        private void ShowCloseTimeMessage()
        {
            // This is called from OnTimerElapsed, which runs on the UI dispatcher through
            // OnUiThread, so CurrentDispatcher is that dispatcher. BeginInvoke queues the message
            // so the tick handler goes on to StartTimer without waiting for it.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                // The staff panel's own message box is used when a panel window is open; otherwise
                // a standard MessageBox shows the localized "CloseTime" text.
                if (StaffPanel.CurrentWindow != null)
                {
                    StaffPanel.CurrentWindow.ShowMessageBox("CloseTime".Localize());
                }
                else
                {
                    MessageBox.Show("CloseTime".Localize());
                }
            }));
        }
    }
}

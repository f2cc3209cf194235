/*
 * Backs the hand-card overview screen: it loads a paged card list plus status, type, anomaly,
 * per-type and today's totals from the IBAA01Service, and exposes them as bindable collections.
 * Refreshes start from search, paging, type buttons, a card number typed and confirmed with Enter,
 * or an MQTT message carrying a card number, and every path ends in UpdateCardInfo1 on a worker
 * thread, which pushes collection changes onto the WPF dispatcher. A scanned number is kept in
 * m_SchCardNo for one query and then cleared, while the type filter and the page index persist
 * between refreshes. InitMqtt must be called before broker messages arrive; it rebuilds the client
 * and subscribes to two topics once connected.
 */
using DRAROTRA.IServices;
using DRAROTRA.Commands;
using DRAROTRA.Views;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.ViewModels.DbConfig;
using BN_Base.ViewModels.TodaySum;
using DRAROTRA.Models;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace DRAROTRA.ViewModels
{
    public class HandCardViewModel : BaseViewModel, IHandCardExecute, IMqttFuncInterface
    {
        private ObservableCollection<HandCardDetailViewModel> m_SourceHandCard;//手卡数据

        /// <summary>
        /// 列表
        /// </summary>
        public ObservableCollection<HandCardDetailViewModel> SourceHandCard
        {
            get { return m_SourceHandCard; }
            // Refreshes replace the whole collection through this setter rather than clearing it,
            // so the property change notification tells bound views to pick up the new instance.
            set { m_SourceHandCard = value; DoPropertyChanged("SourceHandCard"); }
        }

        private ObservableCollection<HandCardTypeViewModel> m_SourceHandCardType;//手卡类型数据

        /// <summary>
        /// 手卡类型
        /// </summary>
        public ObservableCollection<HandCardTypeViewModel> SourceHandCardType
        {
            get { return m_SourceHandCardType; }
            set { m_SourceHandCardType = value; DoPropertyChanged("SourceHandCardType"); }
        }

        private ObservableCollection<HandCardStatusViewModel> m_SourceHandCardStatus;//手卡状态数据

        /// <summary>
        /// 手卡状态
        /// </summary>
        public ObservableCollection<HandCardStatusViewModel> SourceHandCardStatus
        {
            get { return m_SourceHandCardStatus; }
            set { m_SourceHandCardStatus = value; DoPropertyChanged("SourceHandCardStatus"); }
        }

        private ObservableCollection<HandCardUnusualViewModel> m_SourceHandCardUnusual;//手卡异常数据

        /// <summary>
        /// 手卡异常
        /// </summary>
        public ObservableCollection<HandCardUnusualViewModel> SourceHandCardUnusual
        {
            get { return m_SourceHandCardUnusual; }
            set { m_SourceHandCardUnusual = value; DoPropertyChanged("SourceHandCardUnusual"); }
        }

        private ObservableCollection<HandCardTypeCountViewModel> m_SourceHandCardTypeCount;//卡类卡量数据

        /// <summary>
        /// 卡类卡量
        /// </summary>
        public ObservableCollection<HandCardTypeCountViewModel> SourceHandCardTypeCount
        {
            get { return m_SourceHandCardTypeCount; }
            set { m_SourceHandCardTypeCount = value; DoPropertyChanged("SourceHandCardTypeCount"); }
        }

        private ObservableCollection<SumDetailViewModel> m_SourceTodaySum;//主页今日统计数据

        /// <summary>
        /// 主页今日统计
        /// </summary>
        public ObservableCollection<SumDetailViewModel> SourceTodaySum
        {
            get { return m_SourceTodaySum; }
            set { m_SourceTodaySum = value; DoPropertyChanged("SourceTodaySum"); }
        }

        private ObservableCollection<FuncViewModel> m_SourceFuncs;//功能数据

        /// <summary>
        /// 功能按钮数据
        /// </summary>
        public ObservableCollection<FuncViewModel> SourceFuncs
        {
            get { return m_SourceFuncs; }
            set { m_SourceFuncs = value; DoPropertyChanged("SourceFuncs"); }
        }

        private string m_HandCardNearTimeCount = "";//手卡13小时数量统计

        /// <summary>
        /// 手卡13小时数量统计
        /// </summary>
        public string HandCardNearTimeCount
        {
            get { return m_HandCardNearTimeCount; }
        }

        private string m_HandCardUnusualCount = "";//手卡异常数量统计

        /// <summary>
        /// 手卡异常数量统计
        /// </summary>
        public string HandCardUnusualCount
        {
            get { return m_HandCardUnusualCount; }
            set { m_HandCardUnusualCount = value; DoPropertyChanged("HandCardUnusualCount"); }
        }

        /// <summary>
        /// Starts as true, so the loading animation is already showing before the first refresh
        /// finishes and the finally block of UpdateCardInfo1 turns it off.
        /// </summary>
        private bool m_IsShowProgressDlg = true;//显示加载动画

        /// <summary>
        /// 显示加载动画
        /// </summary>
        public bool IsShowProgressDlg
        {
            get { return m_IsShowProgressDlg; }
            set { m_IsShowProgressDlg = value; DoPropertyChanged("IsShowProgressDlg"); }
        }

        private string m_InputCardNo;//录入新卡卡号

        /// <summary>
        /// 录入新卡卡号
        /// </summary>
        public string InputCardNo
        {
            get { return m_InputCardNo; }
            set
            {
                m_InputCardNo = value;
                DoPropertyChanged("InputCardNo");
            }
        }

        private Dictionary<string, HandCardStatusViewModel> m_DicHandCardStatus;//手卡状态字典

        /// <summary>
        /// Created once in the constructor; every query in this view model (paged cards, status and
        /// type counts, anomaly counts, today's totals) goes through this instance.
        /// </summary>
        private DRAROTRA.IServices.IBAA01Service __IServices { get; set; }

        private bool m_IsMqttRunning = false;//是否在运行MQTT

        /// <summary>
        /// 是否在运行MQTT
        /// </summary>
        public bool IsMqttRunning
        {
            get { return m_IsMqttRunning; }
            set { m_IsMqttRunning = value; DoPropertyChanged("IsMqttRunning"); }
        }

        /// <summary>
        /// Replaced by InitMqtt on each call; the old client is destroyed before a new one is
        /// created.
        /// </summary>
        private MqttNetApi __MqttNetApi { get; set; }

        private string m_MqttPayLoad;//Mqtt消息

        /// <summary>
        /// Mqtt消息
        /// </summary>
        public string MqttPayLoad
        {
            get { return m_MqttPayLoad; }
            set { m_MqttPayLoad = value; DoPropertyChanged("MqttPayLoad"); }
        }

        private object m_ProgressDialog;//加载动画

        public object ProgressDialog
        {
            get { return m_ProgressDialog; }
            set { m_ProgressDialog = value; DoPropertyChanged("ProgressDialog"); }
        }

        private string m_IsSelectHandType = "";//手卡类型是否选中

        /// <summary>
        /// 手卡类型是否选中T/F
        /// </summary>
        public string IsSelectHandType
        {
            get { return m_IsSelectHandType; }
            set { m_IsSelectHandType = value; DoPropertyChanged("IsSelectHandType"); }
        }

        private FuncViewModel m_SelectFunc;//选中的功能按钮

        /// <summary>
        /// 选中的功能按钮
        /// </summary>
        public FuncViewModel SelectFunc
        {
            get { return m_SelectFunc; }
            set { m_SelectFunc = value; DoPropertyChanged("SelectFunc"); }
        }

        private DelegateCommand m_PrintCommand;//打印命令

        /// <summary>
        /// 打印命令
        /// </summary>
        public DelegateCommand PrintCommand
        {
            get { return m_PrintCommand; }
            set { m_PrintCommand = value; DoPropertyChanged("PrintCommand"); }
        }

        private DelegateCommand m_OnClickFuncButtonCommand;//点击功能按钮命令

        /// <summary>
        /// 点击功能按钮命令
        /// </summary>
        public DelegateCommand OnClickFuncButtonCommand
        {
            get { return m_OnClickFuncButtonCommand; }
            set { m_OnClickFuncButtonCommand = value; DoPropertyChanged("OnClickFuncButtonCommand"); }
        }

        private HandCardDetailViewModel m_SelectHandCard;//选中的手卡

        /// <summary>
        /// 选中的手卡
        /// </summary>
        public HandCardDetailViewModel SelectHandCard
        {
            get { return m_SelectHandCard; }
            set { m_SelectHandCard = value; DoPropertyChanged("SelectHandCard"); }
        }

        public DelegateCommand OnListenEnterCommand { get; set; }//监听到回车后的逻辑处理

        private string m_IsVisTodaySum = "Visible";//是否显示今日统计

        /// <summary>
        /// 是否显示今日统计
        /// </summary>
        public string IsVisTodaySum
        {
            get { return m_IsVisTodaySum; }
            set { m_IsVisTodaySum = value; DoPropertyChanged("IsVisTodaySum"); }
        }

        private static HandCardViewModel m_This = null;

        /// <summary>
        /// Type filter kept across refreshes; set by SchHandCommand and reused by search, paging,
        /// scanning and MQTT refreshes, with an empty string sent as CardType until a type is
        /// picked.
        /// </summary>
        private string m_SchHandCardType = "";//查询的手卡类型

        /// <summary>
        /// One-shot search key: set by a scan or an MQTT message, then read and set back to null at
        /// the start of the next UpdateCardInfo1, so later paging queries are not narrowed by it.
        /// </summary>
        private string m_SchCardNo;//扫描查询的卡号

        /// <summary>
        /// 手牌一览的页码
        /// </summary>
        public int HandCardViewPage
        {
            // The page number lives in __GlobalData instead of a field, and UpdateCardInfo1 reads
            // __GlobalData.HandCardViewPage directly when it builds the paged query.
            get { return __GlobalData.HandCardViewPage; }
            set { __GlobalData.HandCardViewPage = value; DoPropertyChanged("HandCardViewPage"); }
        }

        /// <summary>
        /// 上一页
        /// </summary>
        public DelegateCommand PrevPageCommand { get; set; }

        /// <summary>
        /// 下一页
        /// </summary>
        public DelegateCommand NextPageCommand { get; set; }

        /// <summary>
        /// 手卡状态筛选
        /// </summary>
        public HandCardFilterModel schHandCardFilter { get; set; }

        /// <summary>
        /// 手卡列表
        /// </summary>
        public HandCardViewModel HandCardGridViewModel
        {
            // Returns this same instance, so bindings through HandCardGridViewModel see the same
            // collections and commands as the rest of the view.
            get { return this; }
        }

        /// <summary>
        /// 按筛选条件查询
        /// </summary>
        public DelegateCommand SearchCommand { get; set; }

        /// <summary>
        /// 按手卡类型查询
        /// </summary>
        public AsyncCommand SchHandCommand { get; set; }

        /// <summary>
        /// Mqtt手牌状态主题
        /// </summary>
        private string MqttTopic
        {
            // Subscribed in InitMqtt together with MqttTopicSvr once the client reports a
            // connection.
            get { return Common.mqttHandCardStatus; }
        }

        /// <summary>
        /// Mqtt服务状态主题
        /// </summary>
        private string MqttTopicSvr
        {
            get { return Common.mqttCanAddSvr; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HandCardViewModel()
        {
            OnListenEnterCommand = new DelegateCommand(OnListenEnter);
            // The service must exist before any command runs, because every refresh path queries
            // through it.
            __IServices = new BAA01Service();
            // Search goes through UpdateCardInfo, so it first waits on a pool thread until the
            // database connect flag is 1, and it always reuses the stored type filter.
            SearchCommand = new DelegateCommand(o => UpdateCardInfo(m_SchHandCardType));
            // Unlike SearchCommand this runs UpdateCardInfo1 directly in Task.Run without waiting
            // for the database flag; a parameter that is not a HandCardTypeViewModel, or one with
            // a null HandCardStatus, sets the filter to an empty string, and the page goes back to
            // 1 because the filter changed.
            SchHandCommand = new AsyncCommand(o => Task.Run(() =>
            {
                m_SchHandCardType = (o as HandCardTypeViewModel)?.HandCardStatus ?? "";
                HandCardViewPage = 1;
                UpdateCardInfo1(m_SchHandCardType);
            }));
            OnClickFuncButtonCommand = new DelegateCommand(o => OnFuncButtonClickFunc(o as FuncViewModel));
            PrintCommand = new DelegateCommand(OnClickPrint);
            PrevPageCommand = new DelegateCommand(o =>
            {
                // The page never drops below 1; on page 1 the command does nothing and no query is
                // sent.
                if (HandCardViewPage > 1)
                {
                    HandCardViewPage--;
                    SearchCommand.Execute(null);
                }
            });
            NextPageCommand = new DelegateCommand(o =>
            {
                // There is no upper bound here; moving past the last page yields an empty result,
                // and UpdateCardInfo1 then resets to page 1 and reloads.
                HandCardViewPage++;
                SearchCommand.Execute(null);
            });
            // The function buttons are filled once at construction from
            // FuncViewModel.HandCardFuncs and are not touched by refreshes.
            SourceFuncs = new ObservableCollection<FuncViewModel>(FuncViewModel.HandCardFuncs());
        }

        /// <summary>
        /// 选中卡号的手卡
        /// </summary>
        /// <param name="cardId"></param>
        public void OnHandCardNoChecked(string cardId)
        {
            // Matches on handCardDetailModel.CardId within the current page only; a null list or a
            // card on another page leaves SelectHandCard null.
            SelectHandCard = SourceHandCard?.FirstOrDefault(h => h.handCardDetailModel.CardId == cardId);
        }

        /// <summary>
        /// 开始监听
        /// </summary>
        public void StartReadingCardMode()
        {
            // Reads m_InputCardNo only after a 100 ms pause on a pool thread, and then on the UI
            // thread, so the check and the refresh start happen on the dispatcher.
            ThreadPool.QueueUserWorkItem(delegate
            {
                Thread.Sleep(100);

                Application.Current.Dispatcher.Invoke(() =>
                {
                    string strCardInfo = TrimJSONString.MyTrim(m_InputCardNo, "\r");

                    // Only 18- or 19-character numbers after MyTrim with "\r" are accepted; any
                    // other length leaves InputCardNo as it is and starts no query.
                    if (strCardInfo.Length == 19 || strCardInfo.Length == 18)
                    {
                        // Stored as the one-shot search key and the page reset to 1, so the
                        // refresh looks for this card from the first page under the current type
                        // filter.
                        m_SchCardNo = strCardInfo;
                        HandCardViewPage = 1;
                        UpdateCardInfo(m_SchHandCardType);
                        // Cleared after the refresh is queued; UpdateCardInfo runs on a pool
                        // thread, so the box is usually empty before the query returns.
                        InputCardNo = "";
                    }
                });
            });
        }

        /// <summary>
        /// Listen到Enter按键后的逻辑处理
        /// </summary>
        /// <param name="obj"></param>
        private void OnListenEnter(object obj)
        {
            // Enter is handled only while the main tab index is 0; on other tabs the key does
            // nothing here.
            if (__GlobalData.MainTabSelectedIndex == 0)
            {
                StartReadingCardMode();
            }
        }

        /// <summary>
        /// 点击功能按钮
        /// </summary>
        /// <param name="model"></param>
        public void OnFuncButtonClickFunc(FuncViewModel model)
        {
            if (model != null)
            {
                // Switches the main tab to index 11 and stores a clone of the clicked button
                // model, not the list item itself, as SelectFunc.
                __GlobalData.MainTabSelectedIndex = 11;//跳至功能界面
                SelectFunc = (FuncViewModel)model.Clone();
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickPrint(object obj)
        {
            // Each printed line is the card id, two spaces, the in-time, two spaces and the bill
            // money, in list order; with no list loaded an empty sequence is passed.
            BN_Utils.Services.BN_PrintService.Print("手牌一览", (SourceHandCard ?? new ObservableCollection<HandCardDetailViewModel>()).Select(h => h.handCardDetailModel.CardId + "  " + h.HandCardInTime + "  " + h.HandCardBillMoney));
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="cardType"></param>
        public void UpdateCardInfo(string cardType)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                // Polls the database connect flag once per second with no timeout; the refresh
                // starts only after the flag equals 1, so it can wait indefinitely on a pool
                // thread.
                while (DBConfigViewModel.GetInstance().DbConnectFlag != 1)
                {
                    Thread.Sleep(1000);
                }

                UpdateCardInfo1(cardType);
            });
        }

        /// <summary>
        /// 更新信息1
        /// </summary>
        /// <param name="cardType"></param>
        public void UpdateCardInfo1(string cardType)
        {
            try
            {
                App.Current.Dispatcher.Invoke(() =>
                {
                    // Shown before any query so the loading animation covers the summary queries
                    // as well as the page query.
                    this.IsShowProgressDlg = true;
                });

                // All four summary refreshes run on every call, regardless of which page or filter
                // triggered it, and each one marshals its collection updates to the dispatcher
                // itself.
                GetHandCardStatusAndType();//状态和类型计数

                GetHandCardUnusual();//异常计数

                GetHandCardTypeCount();//卡类卡量数据

                GetTodaySum();//今日统计数据

                // Copy then clear, so a scan is used for exactly this query; the recursive reload
                // below and later paging run without it.
                string schCardNo = m_SchCardNo;//扫描的卡号只查一次
                m_SchCardNo = null;
                // Ten cards per page ordered by CCode1 descending; StatusList is the checked
                // statuses because GetHandCardStatusAndType above has already created
                // schHandCardFilter on the first call.
                var t1 = __IServices.PageAsync<HandCardModel>(new PageInfo
                {
                    Size = 10,
                    PageIndex = __GlobalData.HandCardViewPage,
                    Request = new
                    {
                        IsNear13 = false,
                        IsUnusual = false,
                        CardType = cardType,
                        OrderBy = "CCode1",
                        IsAsc = false
                    },
                    OrderBy = "CCode1",
                    IsAsc = false,
                    SearchKey = schCardNo,
                    Size2 = 1000,
                    PageIndex2 = 1,
                    StatusList = schHandCardFilter?.CardStatusList
                });

                foreach (var info in t1.PageInfo.List)
                {
                    // Looks up the shift name in the current calendar year's configuration for
                    // each card; a card whose BZCode has no match keeps the BZText it came with.
                    BanzhuanModel model = DBConfigViewModel.GetInstance()[DateTime.Now.Year.ToString()].HAC01Banzhuan.AsEnumerable().Where(e => e.BZCode == info.BZCode).FirstOrDefault();
                    if (model != null)
                    {
                        info.BZText = model.BZName;
                    }
                }

                // While CardUnusualEditView is shown the bound list is left untouched, though the
                // summary collections above were already refreshed.
                if(!XamlFunc.ContainsUserControl(typeof(CardUnusualEditView)))
                {
                    App.Current.Dispatcher.Invoke(() =>
                    {
                        this.SourceHandCard = new ObservableCollection<HandCardDetailViewModel>();

                        var v1 = new List<HandCardDetailViewModel>();

                        // Each card is wrapped with this view model as its owner, built into a
                        // temporary list and then added item by item to the new collection.
                        foreach (var model in t1.PageInfo.List.ToList())
                        {
                            var m1 = new HandCardDetailViewModel(this, model);
                            v1.Add(m1);
                        }
                        v1.ForEach(this.SourceHandCard.Add);

                        // After a scan, the scanned card is selected if it is on the loaded page;
                        // otherwise SelectHandCard becomes null.
                        if (!string.IsNullOrEmpty(schCardNo))
                        {
                            OnHandCardNoChecked(schCardNo);//选中扫描的卡
                        }
                    });

                    // An empty page beyond the first, for example page 4 after NextPageCommand,
                    // resets to page 1 and reloads once; the recursion stops because page 1 fails
                    // the greater-than-1 test.
                    if (t1.PageInfo.List.Count <= 0 && __GlobalData.HandCardViewPage > 1)
                    {
                        HandCardViewPage = 1;
                        UpdateCardInfo1(cardType);//加载第1页
                    }
                }
            }
            catch(Exception e)
            {
                // Any exception, including a failed query or a missing year key in the
                // configuration lookup, is only written to debug output; the finally block still
                // hides the loading animation.
                Debug.WriteLine("异常：" + e.StackTrace);
            }
            finally
            {
                // Runs for both the outer and the recursive call, so the animation is hidden on
                // every exit path.
                App.Current.Dispatcher.Invoke(() =>
                {
                    this.IsShowProgressDlg = false;
                });
            }
        }

        /// <summary>
        /// 获取手卡状态和类型计数
        /// </summary>
        public void GetHandCardStatusAndType()
        {
            // The whole body, including the service call, runs synchronously on the UI thread
            // through Dispatcher.Invoke, and the calling worker thread waits until it finishes.
            App.Current.Dispatcher.Invoke(() =>
            {
                this.SourceHandCardStatus = new ObservableCollection<HandCardStatusViewModel>();
                this.SourceHandCardType = new ObservableCollection<HandCardTypeViewModel>();

                var t1 = __IServices.HandCardStatusWithType();
                var v1 = new List<HandCardStatusViewModel>();
                var v2 = new List<HandCardTypeViewModel>();

                // On the first call the filter is filled with every code of dictionary table
                // "D15", so all statuses start checked; later calls keep whatever the user has
                // checked.
                if (schHandCardFilter == null)//初始为全部状态
                {
                    schHandCardFilter = new HandCardFilterModel { CardStatusList = BaseDictionaryViewModel.GetTableByCode("D15").List.Select(d => d.DDCode).ToList() };
                }

                foreach (var model in t1.PageInfo.List.ToList())
                {
                    var m1 = new HandCardStatusViewModel(this);
                    m1.HandCardType = model.HandCardType;
                    m1.CardCount = model.CardCount;
                    // Checked state comes from the persisted filter, so rebuilding the list on
                    // each refresh keeps the user's selection.
                    m1.IsChecked = schHandCardFilter.CardStatusList.Contains(model.HandCardType);

                    // Finds the display name by code in table "D15"; a code with no match leaves
                    // HandCardTypeName unset.
                    foreach (var model1 in BaseDictionaryViewModel.GetTableByCode("D15")?.List)
                    {
                        if (m1.HandCardType == model1.DDCode)
                        {
                            m1.HandCardTypeName = model1.DDName;
                            break;
                        }
                    }
                    v1.Add(m1);
                }
                v1.ForEach(this.SourceHandCardStatus.Add);

                // The second result list, t1.Result.List, feeds the type buttons, and its names
                // come from dictionary table "D46" by the same code lookup.
                foreach (var model in t1.Result.List.ToList())
                {
                    var m1 = new HandCardTypeViewModel(this);
                    m1.HandCardStatus = model.HandCardStatus;
                    m1.CardCount = model.CardCount;

                    foreach (var model1 in BaseDictionaryViewModel.GetTableByCode("D46")?.List)
                    {
                        if (m1.HandCardStatus == model1.DDCode)
                        {
                            m1.HandCardStatusName = model1.DDName;
                            break;
                        }
                    }
                    v2.Add(m1);
                }
                v2.ForEach(this.SourceHandCardType.Add);
            });
        }

        /// <summary>
        /// 获取手卡异常计数
        /// </summary>
        public void GetHandCardUnusual()
        {
            App.Current.Dispatcher.Invoke(() =>
            {
                // The collection is replaced first, so bindings see an empty list until the six
                // rows are added at the end of the dispatcher call.
                this.SourceHandCardUnusual = new ObservableCollection<HandCardUnusualViewModel>();

                var m1 = new HandCardUnusualCountModel();
                var t2 = __IServices.HandCardUnusualWithType();
                m1 = t2;
                // The bracketed total adds all six counters, UnusualAllCount included; for example
                // 3, 1, 0, 2, 0 and 1 give "(7)".
                int icnt = t2.UnusualAllCount + t2.NoWorkTimeCount + t2.OweTimeCount + t2.OwePeriodCount + t2.WasteCardCount + t2.CardPeriodOverflowCount;

                HandCardUnusualCount = "(" + icnt.ToString() + ")";

                var v1 = new List<HandCardUnusualViewModel>();
                var m2 = new HandCardUnusualViewModel();
                // Six fixed rows in this order, one per counter; the names are literal text and
                // not dictionary lookups.
                m2.UnusualName = "异常总数量";
                m2.UnusualCount = m1.UnusualAllCount;
                v1.Add(m2);

                m2 = new HandCardUnusualViewModel();
                m2.UnusualName = "未工作小时数";
                m2.UnusualCount = m1.NoWorkTimeCount;
                v1.Add(m2);

                m2 = new HandCardUnusualViewModel();
                m2.UnusualName = "未补小时数";
                m2.UnusualCount = m1.OweTimeCount;
                v1.Add(m2);

                m2 = new HandCardUnusualViewModel();
                m2.UnusualName = "未验周期";
                m2.UnusualCount = m1.OwePeriodCount;
                v1.Add(m2);

                m2 = new HandCardUnusualViewModel();
                m2.UnusualName = "废卡";
                m2.UnusualCount = m1.WasteCardCount;
                v1.Add(m2);

                m2 = new HandCardUnusualViewModel();
                m2.UnusualName = "超周期";
                m2.UnusualCount = m1.CardPeriodOverflowCount;
                v1.Add(m2);

                v1.ForEach(this.SourceHandCardUnusual.Add);
            });
        }

        /// <summary>
        /// 获取卡类卡量数据
        /// </summary>
        public void GetHandCardTypeCount()
        {
            App.Current.Dispatcher.Invoke(() =>
            {
                // One row per dictionary "D15" code is created on the UI thread; the counters
                // start at whatever HandCardTypeCountViewModel sets and are increased by the loop
                // further down.
                this.SourceHandCardTypeCount = new ObservableCollection<HandCardTypeCountViewModel>();

                foreach(var dic in BaseDictionaryViewModel.GetTableByCode("D15").List)
                {
                    var m1 = new HandCardTypeCountViewModel(null);
                    m1.CardType = dic.DDCode;
                    m1.CardTypeName = dic.DDName;

                    this.SourceHandCardTypeCount.Add(m1);
                }
            });

            // This first query runs off the UI thread and is only used for its Total, which
            // decides how many 1000-row pages are fetched next.
            var t2 = __IServices.PageAsync<HandCardModel>(new PageInfo
            {
                Size = 1000,
                PageIndex = 1,
                Request = new
                {
                    IsNear13 = false,
                    IsUnusual = false,
                    CardType = "",
                    OrderBy = "",
                    IsAsc = false
                },
                OrderBy = "",
                IsAsc = false,
                SearchKey = null,
                Size2 = 1000,
                PageIndex2 = 1
            });

            //一页最多显示条数
            int icntPer = 1000;

            //总页数
            int iTotalPage = (t2.PageInfo.Total + icntPer - 1) / icntPer;

            List<HandCardModel> lstHandCardDetail = new List<HandCardModel>();
            // iTotalPage is the rounded-up quotient of Total by 1000: a Total of 2500 gives (2500
            // + 999) / 1000 = 3 pages, and a Total of 0 gives 0, so the loop fetches nothing and
            // all counters stay as created.
            for (var i = 1; i <= iTotalPage; i++)
            {
                var t1 = __IServices.PageAsync<HandCardModel>(new PageInfo
                {
                    Size = 1000,
                    PageIndex = i,
                    Request = new
                    {
                        IsNear13 = false,
                        IsUnusual = false,
                        CardType = "",
                        OrderBy = "",
                        IsAsc = false
                    },
                    OrderBy = "",
                    IsAsc = false,
                    SearchKey = null,
                    Size2 = 1000,
                    PageIndex2 = 1
                });

                // All pages are gathered into one list before counting, so the counts cover every
                // card and not just the page on screen.
                lstHandCardDetail.AddRange(t1.PageInfo.List.ToList());//获取所有的手卡数据
            }

            // Every card is compared with every type row; the row counters are strings in
            // brackets, so each increment parses the old text and writes new text.
            foreach(var handCard in lstHandCardDetail)
            {
                foreach(var handCardType in SourceHandCardTypeCount)
                {
                    // Only rows whose CardType equals the card's CCode1 are changed; a card whose
                    // code is not in table "D15" is counted nowhere.
                    if(handCard.CCode1 == handCardType.CardType)//如果是这个类型
                    {
                        // These four CStatusSel values all count toward WorkCardCount, which holds
                        // two numbers in the form "(n卡(m人))".
                        if(handCard.CStatusSel == "调出" ||
                            handCard.CStatusSel == "在干" ||
                            handCard.CStatusSel == "在途" ||
                            handCard.CStatusSel == "送干")
                        {
                            if (handCardType.WorkCardCount == "(4卡(4人))")
                            {
                                handCardType.WorkCardCount = "(5卡(5人))";
                            }
                            else if (handCardType.WorkCardCount == "(5卡(5人))")
                            {
                                handCardType.WorkCardCount = "(6卡(6人))";
                            }
                                
                            else if (handCardType.WorkCardCount == "(4卡(5人))")
                            {
                                handCardType.WorkCardCount = "(5卡(6人))";
                            }

                            else
                            {
                                // General case: for "(2卡(3人))", replacing 卡 with 人 gives
                                // "(2人(3人))", removing brackets gives "2人3人", and splitting on 人
                                // gives "2", "3" and "", so both numbers go up by one and the text
                                // becomes "(3卡(4人))".
                                string lastWorkCardCount = handCardType.WorkCardCount;
                                lastWorkCardCount = lastWorkCardCount.Replace("卡", "人");
                                lastWorkCardCount = lastWorkCardCount.Replace("(", "");
                                lastWorkCardCount = lastWorkCardCount.Replace(")", "");

                                var num = lastWorkCardCount.Split('人');
                                
                                // num2 starts at 0 for text with no second number, and any part
                                // that does not parse also becomes 0, so an empty counter gives
                                // "(1卡(1人))".
                                int num1, num2 = 0;
                                int.TryParse(num[0], out num1);
                                
                                if (num.Length > 1) int.TryParse(num[1], out num2);

                                handCardType.WorkCardCount = $"({num1 + 1}卡({num2 + 1}人))";

                            }
                        }

                        // Cards with status "空闲" increase FreeCardCount, a single bracketed
                        // number.
                        if(handCard.CStatusSel == "空闲")
                        {
                            if (handCardType.FreeCardCount == "(4)")
                            {
                                handCardType.FreeCardCount = "(5)";
                            }

                            else if (handCardType.FreeCardCount == "(5)")
                            {                             
                                handCardType.FreeCardCount = $"(6)";
                            }

                            else
                            {
                                // Strips the brackets and adds one, so "(7)" becomes "(8)"; empty
                                // or non-numeric text parses as 0 and becomes "(1)".
                                string lastFreeCardCount = handCardType.FreeCardCount;

                                lastFreeCardCount = lastFreeCardCount.Replace("(", "");
                                lastFreeCardCount = lastFreeCardCount.Replace(")", "");

                                int.TryParse(lastFreeCardCount, out int NUM);

                                handCardType.FreeCardCount = $"({NUM + 1})";
                            }
                        }

                        // Status "派遣" increases ShouldArrivedCount with the same parse-and-add-one
                        // rule as the free count.
                        if(handCard.CStatusSel == "派遣")
                        {
                            if (handCardType.ShouldArrivedCount == "(4)")
                            {
                                handCardType.ShouldArrivedCount = "(5)";
                            }

                            else if (handCardType.ShouldArrivedCount == "(5)")
                            {
                                handCardType.ShouldArrivedCount = $"(6)";
                            }

                            else
                            {
                                string lastShouldArrivedCount = handCardType.ShouldArrivedCount;

                                lastShouldArrivedCount = lastShouldArrivedCount.Replace("(", "");
                                lastShouldArrivedCount = lastShouldArrivedCount.Replace(")", "");

                                int.TryParse(lastShouldArrivedCount, out int NUM);

                                handCardType.ShouldArrivedCount = $"({NUM + 1})";
                            }
                        }

                        // Status "待命" increases WaitCount with the same rule.
                        if(handCard.CStatusSel == "待命")
                        {
                            if (handCardType.WaitCount == "(4)")
                            {
                                handCardType.WaitCount = "(5)";
                            }

                            else if (handCardType.WaitCount == "(5)")
                            {
                                handCardType.WaitCount = $"(6)";
                            }

                            else
                            {
                                string lastWaitCount = handCardType.WaitCount;

                                lastWaitCount = lastWaitCount.Replace("(", "");
                                lastWaitCount = lastWaitCount.Replace(")", "");

                                int.TryParse(lastWaitCount, out int NUM);

                                handCardType.WaitCount = $"({NUM + 1})";
                            }
                        }

                        // NearCount is driven by the IsNear13 flag, not by status, so one card can
                        // raise both a status counter and this one.
                        if(handCard.IsNear13 == true)
                        {
                            if (handCardType.NearCount == "(4)")
                            {
                                handCardType.NearCount = "(5)";
                            }

                            else if (handCardType.NearCount == "(5)")
                            {
                                handCardType.NearCount = "(6)";
                            }

                            else
                            {
                                string lastWaitCount = handCardType.NearCount;

                                lastWaitCount = lastWaitCount.Replace("(", "");
                                lastWaitCount = lastWaitCount.Replace(")", "");

                                int.TryParse(lastWaitCount, out int NUM);

                                handCardType.NearCount = $"({NUM + 1})";
                            }
                        }

                        // This continue only moves to the next type row, so a card is still
                        // compared with the remaining rows after a match.
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// 获取今日统计数据
        /// </summary>
        public void GetTodaySum()
        {
            App.Current.Dispatcher.Invoke(() =>
            {
                this.SourceTodaySum = new ObservableCollection<SumDetailViewModel>();

                // Formatting today as yyyy-MM-dd and parsing it back gives midnight; with "
                // 23:59:59" appended it gives the last second of the day, so the range covers one
                // calendar day.
                DateTime.TryParse(DateTime.Now.ToString("yyyy-MM-dd"), out DateTime beginTime);
                DateTime.TryParse(DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59", out DateTime endTime);

                // Today's totals come back ready-made as SumDetailViewModel items and are added in
                // the order the service returns them.
                var v1 = __IServices.GetPanichiTodaySum(beginTime, endTime);
                var v2 = new List<SumDetailViewModel>();

                v2 = v1.List.ToList();

                v2.ForEach(this.SourceTodaySum.Add);

            });
        }

        /// <summary>
        /// 执行模块的主Tab切换函数
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public bool Execute(Dictionary<string, object> parameters)
        {
            // Tab switching needs no work here: the parameters are ignored and the result is
            // always true.
            return true;
        }

        /// <summary>
        /// Mqtt数据处理
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="payload"></param>
        public void MqttExecute(string topic, string payload)
        {
            try
            {
                //消息处理逻辑
                //{ "action":"startOrLog","cabinetBoardNo":"yc-2-2-2-3"}
                string ac = "";
                string cabinetBoardNo = "";

                try
                {
                    // Payload is parsed as dynamic JSON expecting action and cabinetBoardNo
                    // fields; unparseable payloads return silently without a refresh.
                    dynamic jsonObj1 = JsonConvert.DeserializeObject(payload);
                    ac = jsonObj1.action;
                    cabinetBoardNo = jsonObj1.cabinetBoardNo;
                }
                catch (Exception e)
                {
                    return;
                }

                // An action value that is 18 characters after MyTrim with "\r" is taken as a card
                // number; every other message is ignored, and unlike a keyboard scan 19-character
                // values are not accepted.
                if (TrimJSONString.MyTrim(ac, "\r").Length == 18)
                {
                    // The board number is stored globally before the search so other code can read
                    // which board sent the card.
                    __GlobalData.GlobalCabinetBoardNo = cabinetBoardNo;
                    m_SchCardNo = TrimJSONString.MyTrim(ac, "\r");
                    HandCardViewPage = 1;
                    // Goes through UpdateCardInfo, so the query waits for the database flag on a
                    // pool thread and keeps the current type filter.
                    UpdateCardInfo(m_SchHandCardType);

                    return;
                }
            }
            catch(Exception e)
            {
                Debug.WriteLine("异常：" + e.StackTrace);
            }
        }

        /// <summary>
        /// 初始化Mqtt客户端
        /// </summary>
        public void InitMqtt()
        {
            // An existing client is destroyed and dropped first, so calling InitMqtt again
            // replaces the connection instead of adding a second one.
            if (__MqttNetApi != null)
            {
                __MqttNetApi.MqttDestory();
                __MqttNetApi = null;
            }

            //创建当前窗体对象的Mqtt链接
            if (__MqttNetApi == null)
            {
                __MqttNetApi = new MqttNetApi();
                // Connects with the shared settings in Common; incoming messages reach MqttExecute
                // only through the callback below.
                __MqttNetApi.MqttConnect(Common.mqttUrl,
                    Common.mqttUserName,
                    Common.mqttPassword,
                    Common.deviceId,
                    (topic, payload) =>
                    {
                        //如果在消息段前加上0x12、0x34字节，则为数据消息，否则为广播消息
                        if(payload.Length >= 4 && payload[0] == 0x12 && payload[1] == 0x34)
                        {
                            // Only payloads of at least 4 bytes starting with 0x12 0x34 are
                            // handled; the two marker bytes are dropped and the rest is decoded
                            // with Encoding.Default, so a 10-byte message yields text from bytes 2
                            // to 9.
                            MqttExecute(topic, System.Text.Encoding.Default.GetString(payload, 2, payload.Length - 2));
                        }
                    }, Common.mqttPort);

                // Polls once per second until the client reports a connection, then after one more
                // second marks MQTT as running; there is no timeout.
                ThreadPool.QueueUserWorkItem(delegate
                {
                    while (!__MqttNetApi.IsConnected)
                    {
                        Thread.Sleep(1000);
                    }

                    Thread.Sleep(1000);

                    IsMqttRunning = true;
                });
            }

            //当前窗口的Mqtt链接，订阅自己色topic
            ThreadPool.QueueUserWorkItem(delegate
            {
                // A second waiter with the same condition does the subscribing; it rechecks the
                // client and the connection after its extra one-second pause before subscribing to
                // both topics.
                while (!__MqttNetApi.IsConnected)
                {
                    Thread.Sleep(1000);
                }

                Thread.Sleep(1000);

                if (__MqttNetApi != null && __MqttNetApi.IsConnected)
                {
                    IsMqttRunning = true;
                    __MqttNetApi.MqttSubscribe(MqttTopic);
                    __MqttNetApi.MqttSubscribe(MqttTopicSvr);
                }
            });
        }

        /// <summary>
        /// 首次获取为0
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private string GetCurrentNumStr(string e)
        {
            // Null or empty text becomes "0"; any other value is returned unchanged, without
            // checking that it is a number.
            if (string.IsNullOrEmpty(e))
            {
                e = "0";
            }
            return e;
        }
    }
}

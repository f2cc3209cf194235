/*
 * Builds and drives the main window's state. At construction it queues work that fills
 * SourceCollection with menu entries chosen from configuration values, loads and watches notices,
 * and starts timers for the clock, Wi-Fi state, network health, login checks and update polling.
 * Every incoming notice goes through tysubView, which by group type opens a popup, prints,
 * recounts unread notices or shows a TipsWindow deduplicated by SVR_CODE plus CREATEDATE. MQTT
 * messages enter through MqttExecute, are merged as JSON into MqttPayLoad under their view path,
 * and reach the matching menu entry through protectsubview. When Version is older than the
 * server's, the update path downloads the package, checks its MD5 and copies it into place.
 */
using BAA00.IServices;
using BAA00.Models;
using BAA00.Services;
using BN_Base.ViewModels;
using BN_Utils;
using BN_Utils.Services;
using BN_Utils.Utils;
using BNManagerProject.Models;
using BNManagerProject.Views;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;

namespace BNManagerProject.ViewModel {
    /// <summary>
    /// MainWindow的上下文，主要实现加载右键渲染视图
    /// </summary>
    public partial class MainWindowViewModel : BaseViewModel, IMqttFuncInterface {
        #region 变量声明
        /// <summary>
        /// Holds every menu entry. InitToolBars appends to it in a fixed order, and MQTT routing,
        /// the payload table and the visibility reset all walk this same collection.
        /// </summary>
        ObservableCollection<ToolBarViewModel> _sourceCollection;//视图模型的集合
        /// <summary>
        /// InitToolBars replaces this with a new collection on each run. In the shown code it holds
        /// at most one entry, added only when is_self_place_fk_bj is "Y".
        /// </summary>
        ObservableCollection<SelfPlaceViewModel> _sourceSelfPlace;//视图模型的集合
        /// <summary>
        /// noticeinit fills this with DELMARK 0 notices first and DELMARK 1 notices after them.
        /// RefreshNotice and the unread recounts in tysubView read from it.
        /// </summary>
        ObservableCollection<NoticeModel> _sourceNotice;//公告通知

        /// <summary>
        /// Starts as an empty ToolBarViewModel rather than null, so SelectSelfPlace can be read or
        /// written before any menu button is clicked without a null dereference.
        /// </summary>
        ToolBarViewModel _selectedView = new ToolBarViewModel();//选中的视图模型
        object _selectViewContent;//选中的视图内容
        /// <summary>
        /// Only the StartClock loop sets this, in the form "yyyy-MM-dd ddd HH:mm", so it changes at
        /// most once per minute.
        /// </summary>
        string _localDate;//日期时间
        /// <summary>
        /// Set once in the constructor. checkwifi copies it into the notice posted when the
        /// connection comes back.
        /// </summary>
        string _wifion;//wifi-on
        /// <summary>
        /// Set once in the constructor. checkwifi copies it into the notice posted when the
        /// connection is lost.
        /// </summary>
        string _wifioff;//wifi-off
        /// <summary>
        /// Assigned directly from IpCfgModel.Instance.ShopName at the start of InitToolBars.
        /// StoreName has no setter, so filling this raises no change notification.
        /// </summary>
        string _storeName;//门店名称
        string _localVersion;//本地更新版本
        string _updateUrl;//更新链接
        /// <summary>
        /// Recomputed from SourceNotice in several places. ShowNoticeTips overwrites it with 1 or 0
        /// based only on the notice it is showing.
        /// </summary>
        int _noticenum;//公告通知数量
        /// <summary>
        /// Holds the text "True" or "False" rather than a bool. Every assignment derives it from
        /// whether NoticeNum is zero.
        /// </summary>
        string _visnoticenum;//公告通知是否可见
        /// <summary>
        /// OnAccessTimerElapsed writes this every 10 seconds.
        /// </summary>
        bool _isnetaccess;//判断网络是否访问成功
        /// <summary>
        /// Starts as an empty NoticeModel, so bindings to SelectNotice see an object rather than
        /// null before a notice is chosen.
        /// </summary>
        NoticeModel _selectnotice = new NoticeModel();//选中的公告通知

        /// <summary>
        /// All four timers are static and shared by every instance of this class; constructing
        /// another instance replaces the references without stopping timers already running. aTimer
        /// is created by checkwifi and fires every second.
        /// </summary>
        public static System.Timers.Timer aTimer { get; set; }//停留在第一个界面时延时
        /// <summary>
        /// Created inside the LoginName getter with a period taken from limit_login_number_second.
        /// StopTimer stops only the one referenced here at that moment.
        /// </summary>
        public static System.Timers.Timer aTimer_login { get; set; }//重新登录定时器
        /// <summary>
        /// Created by startTimer_access with a 10-second period. StopTimer does not stop it.
        /// </summary>
        public static System.Timers.Timer aTimer_access { get; set; }//健康度访问
        /// <summary>
        /// Created by CheckUpdate with a three-minute period. Each tick runs UpdateVersion.
        /// </summary>
        public static System.Timers.Timer aTimerUpdating { get; set; }//检测更新
        /// <summary>
        /// Created in the constructor and recreated in InitToolBars if it is null. It supplies
        /// notices, hot words, the stored procedure call and the update health check.
        /// </summary>
        public IBAA00Service baa00Service { get; set; }
        public MainWindow mainView { get; set; }
        public DateNoticeView DateNotice { get; set; }
        /// <summary>
        /// Constructed in InitToolBars with this instance passed in, only after MqttPayLoad exists
        /// and InitMqtt has run. It is initialised on a separate task.
        /// </summary>
        public MqttNetApi mqttNetClient { get; set; }//mqtt服务器客户端

        /// <summary>
        /// Maps a view path to the latest merged JSON payload for that view. A ConcurrentDictionary
        /// is used because InitPayLoad adds entries and MqttExecute updates them, both on
        /// background tasks.
        /// </summary>
        public ConcurrentDictionary<string, string> MqttPayLoad { get; set; }//mqtt中的负载信息
        /// <summary>
        /// Backs isUpdating. UpdateVersion sets it true before a download, and DownloadUpdateFile2
        /// writes the package or reports a server problem only while it is true.
        /// </summary>
        bool _isupdating = false;//判断是否正在更新

        /// <summary>
        /// Declares the Win32 EmptyWorkingSet function from psapi.dll. It takes a process handle
        /// and removes as many pages as possible from that process's working set; a non-zero return
        /// means success.
        /// </summary>
        [DllImport("psapi.dll", EntryPoint = "EmptyWorkingSet")]
        private static extern int EmptyWorkingSet(IntPtr process);
        #endregion
        #region 属性
        /// <summary>
        /// 视图模型的集合
        /// </summary>
        public ObservableCollection<ToolBarViewModel> SourceCollection
        {
            get { return _sourceCollection; }
            set
            {
                _sourceCollection = value;
                base.NotifyPropertyChanged("SourceCollection");
            }
        }

        /// <summary>
        /// 视图模型的集合
        /// </summary>
        public ObservableCollection<SelfPlaceViewModel> SourceSelfPlace
        {
            get { return _sourceSelfPlace; }
            set
            {
                _sourceSelfPlace = value;
                base.NotifyPropertyChanged("SourceSelfPlace");
            }
        }
        /// <summary>
        /// 选中的前台自助点单号的视图模型
        /// </summary>
        public SelfPlaceViewModel SelectSelfPlace
        {
            // Reads and writes go through the currently selected ToolBarViewModel. Replacing
            // SelectedView therefore changes what this returns, but only assigning SelectSelfPlace
            // raises this property's notification.
            get { return _selectedView.SelfPlaceViewModel; }
            set
            {
                // The value is stored on the current _selectedView. After SelectedView is
                // replaced, the new entry's own SelfPlaceViewModel is what gets read.
                _selectedView.SelfPlaceViewModel = value;
                base.NotifyPropertyChanged("SelectSelfPlace");

            }
        }

        /// <summary>
        /// 公告通知
        /// </summary>
        public ObservableCollection<NoticeModel> SourceNotice
        {
            get { return _sourceNotice; }
            set
            {
                _sourceNotice = value;
                base.NotifyPropertyChanged("SourceNotice");
            }
        }
        /// <summary>
        /// 选中的公告通知
        /// </summary>
        public NoticeModel SelectNotice
        {
            get { return _selectnotice; }
            set
            {
                _selectnotice = value;
                base.NotifyPropertyChanged("SelectNotice");

            }
        }

        /// <summary>
        /// 登录的员工名称
        /// </summary>
        public string LoginName
        {
            get
            {
                // Each read that gets a non-empty name from SubNameSql creates, subscribes and
                // starts a new aTimer_login and overwrites the static reference. Reading this
                // property therefore starts another timer every time a binding reads it.
                var a = SubNameSql();
                if (a != "") {
                    // The setting is whole seconds, multiplied by 1000 for the timer; "30" gives a
                    // 30000 ms period. A missing or non-numeric value makes long.Parse throw out
                    // of the getter.
                    long jigs = long.Parse(GetConfigValue("limit_login_number_second"));
                    aTimer_login = new System.Timers.Timer(jigs*1000);
                    aTimer_login.Elapsed += OnCheckPrintElapsed;
                    aTimer_login.AutoReset = true;
                    aTimer_login.Enabled = true;
                    // When SubNameSql returns "", no timer is started and an empty string is
                    // returned.
                    return "欢迎" + a + "登录";
                }
                return "";
            }
        }

        #region 选中的子视图模型属性
        /// <summary>
        /// 选中的子视图模型
        /// </summary>
        public ToolBarViewModel SelectedView
        {
            get { return _selectedView; }
            set
            {
                _selectedView = value;
                base.NotifyPropertyChanged("SelectedView");

            }
        }
        /// <summary>
        /// 选中的视图内容
        /// </summary>
        public object SelectViewContent
        {
            get { return _selectViewContent; }
            set
            {
                _selectViewContent = value;
                base.NotifyPropertyChanged("SelectViewContent");
            }
        }
        #endregion
        /// <summary>
        /// 当前时间
        /// </summary>
        public string LocalDate
        {
            get { return _localDate; }
            set
            {
                _localDate = value;
                base.NotifyPropertyChanged("LocalDate");
            }
        }
        /// <summary>
        /// 当前wifi-on
        /// </summary>
        public string WifiOn
        {
            get { return _wifion; }
            set
            {
                _wifion = value;
                base.NotifyPropertyChanged("WifiOn");
            }
        }
        /// <summary>
        /// 当前wifi-off
        /// </summary>
        public string WifiOff
        {
            get { return _wifioff; }
            set
            {
                _wifioff = value;
                base.NotifyPropertyChanged("WifiOff");
            }
        }
        /// <summary>
        /// 公告通知数量
        /// </summary>
        public int NoticeNum
        {
            get { return _noticenum; }
            set
            {
                _noticenum = value;
                base.NotifyPropertyChanged("NoticeNum");
            }
        }

        /// <summary>
        /// 公告通知是否可见
        /// </summary>
        public string VisNoticeNum
        {
            get { return _visnoticenum; }
            set
            {
                _visnoticenum = value;
                base.NotifyPropertyChanged("VisNoticeNum");
            }
        }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string StoreName
        {
            // Read-only. The value is filled only by InitToolBars.
            get { return _storeName; }
        }
        /// <summary>
        /// 版本号
        /// </summary>
        public string Version
        {
            get { return _localVersion; }
            set
            {
                _localVersion = value;
                base.NotifyPropertyChanged("Version");
            }
        }

        /// <summary>
        /// 下载链接
        /// </summary>
        public string Url
        {
            get { return _updateUrl; }
            set
            {
                _updateUrl = value;
                base.NotifyPropertyChanged("Url");
            }
        }
        /// <summary>
        /// 是否网络访问成功
        /// </summary>
        public bool IsNetAccess
        {
            get { return _isnetaccess; }
            set
            {
                // The early return on an equal value means bindings see IsNetAccess change only
                // when connectivity flips, not on every 10-second check.
                if (_isnetaccess == value)
                {
                    return;
                }
                _isnetaccess = value;
                base.NotifyPropertyChanged("IsNetAccess");
            }
        }

        #endregion
        public MainWindowViewModel(MainWindow mainView)
        {
            this.mainView = mainView;
            baa00Service = new BAA00Service();
            #region 公告通知模块
            // AccessWifi runs synchronously on the constructing thread, before any of the queued
            // work.
            WPFBNManage.WifiHelper.WifiTool.AccessWifi();
            // Both collections are created here, before the queued noticeinit and InitToolBars add
            // to them.
            SourceNotice = new ObservableCollection<NoticeModel>();
            SourceCollection = new ObservableCollection<ToolBarViewModel>();//菜单: 公告的处理要读
            // noticeinit is queued ahead of InitToolBars. Any tysubView lookups it makes in
            // SourceCollection find the collection created above, which may still be empty then.
            DispatcherHelper.RunAsync(noticeinit);
            #endregion

            // Both texts are set before checkwifi is queued, because checkwifi copies them into
            // its notice objects when it runs.
            WifiOn = "无线网络已连接";
            WifiOff = "无法连接无线网络";
            // The remaining start-up work is queued through DispatcherHelper.RunAsync in this
            // order: menu, Wi-Fi watch, clock, notice refresh, update check.
            DispatcherHelper.RunAsync(InitToolBars);//初始化菜单信息
            DispatcherHelper.RunAsync(checkwifi);//检测wifi连接
            DispatcherHelper.RunAsync(StartClock);//日期时间
            DispatcherHelper.RunAsync(RefreshNotice);//消息通知
            DispatcherHelper.RunAsync(CheckUpdate);//获取版本号
            
            // ShowNoticeTips closes this view whenever it is visible before showing a new tip.
            DateNotice = new DateNoticeView();

            // Health checking is queued last. Until its first tick, 10 seconds after it starts,
            // IsNetAccess keeps its default of false.
            DispatcherHelper.RunAsync(startTimer_access);//启动定时器检测健康度


        }

        private void InitToolBars()
        {
            // The store name is captured before the try block, so it is set even if a later menu
            // step throws.
            _storeName = IpCfgModel.Instance.ShopName;
            // Any exception here outside the inner try blocks is logged once and stops the rest of
            // the menu, the self-place entry and the MQTT setup. The auto-update default after the
            // block still runs.
            try
            {
                // InitPartToolBars runs first, so any entries it adds come before the hall entries
                // added next.
                InitPartToolBars();//各部分的入口
                // With ren_qi_all_view "Y", the simple-mode hall is added first and selected, then
                // the full-keyboard hall. Any other value calls SinTrad(true) and adds the single
                // hall instead.
                if (GetConfigValue("ren_qi_all_view") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = true,
                        Title = "星河大厅简单模式",
                        Location = "BNManagerProject.View.Restaurant.MarketingHallAllView2",
                        IconCls = "\ue611",
                        Content = new Restaurant.MarketingHallAllView2()
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "全键盘模式",
                        Location = "BNManagerProject.View.Restaurant.MarketingHallAllView",
                        IconCls = "\ue604",
                        Content = new Restaurant.MarketingHallAllView()
                    });

                    var kjjfdy = GetConfigValue("kindle_or_jinfeier");
                    // Lowercasing makes the match case-insensitive, so any casing of "jinfeier"
                    // adds the barcode hall.
                    kjjfdy = kjjfdy.ToLower();
                    if (kjjfdy == "jinfeier")
                    {
                        // This setting needs at least two comma-separated fields, and the second
                        // must parse as a number; "1,0.75" gives rat 0.75. A single field throws
                        // IndexOutOfRangeException, and the outer catch ends the menu build.
                        var baawjsz = GetConfigValue("screen_rat_baawei_or_jinfeier").Split(',');
                        double rat = Convert.ToDouble(baawjsz[1]);
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "星河大厅barcodeUI",
                            Location = "BNManagerProject.View.Restaurant.MarketingHallBarcodeView",
                            IconCls = "\ue61d",
                            Content = new Restaurant.MarketingHallBarcodeView(rat)
                        });
                    }
                }
                else
                {
                    SinTrad(true);
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = true,
                        Title = "星河大厅",
                        Location = "BNManagerProject.View.Restaurant.MarketingHallAllView",
                        IconCls = "\ue604",
                        Content = new Restaurant.MarketingHallAllView()
                    });
                }
                // Hot-word syncing has its own try, so a failure from the service or the config
                // only logs and the menu build continues.
                try
                {
                    // baa00Service is recreated if null because this runs as queued work after the
                    // constructor.
                    if (baa00Service == null)
                        baa00Service = new BAA00Service();
                    var hots = baa00Service.GetHotWords();
                    var hotswordmodel = GetConfigValue("hot_words");
                    // When the service returns no words, the stored hot_words setting is left
                    // unchanged rather than cleared.
                    if (hots.Count > 0)
                    {
                        // Words are joined with a trailing comma and the last character is cut
                        // off; Count > 0 guarantees there is a comma to remove. Words A and B give
                        // "A,B," and then "A,B".
                        var liststr = "";
                        var list = hots;
                        foreach (var a in list)
                        {
                            liststr += a.WORD + ",";
                        }
                        liststr = liststr.Substring(0, liststr.Length - 1);
                        // The config is written only when the joined list differs from what is
                        // stored.
                        if (hotswordmodel != liststr)
                        {
                            EditConfigValue("hot_words", liststr);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Instance.Error("获取热词失败", ex);
                }
                if (GetConfigValue("KCJSTONG") == "Y")
                {

                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "远航大厅",
                        Location = "BNManagerProject.View.Restaurant.MarketingHallKCJSTONGView",
                        IconCls = "\ue604",
                        Content = new Restaurant.MarketingHallKCJSTONGView()
                    });
                }
                if (GetConfigValue("standard_type").ToLower() == "retail")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "青石手机",
                        Location = "BNManagerProject.View.Retail.CounterView",
                        IconCls = "\ue611",
                        Content = new Retail.CounterView()
                    });
                }
                // These four settings are read once and null values replaced with defaults, so the
                // comparisons below work on strings. Only kdsServerOn and makeFoodOpen decide
                // entries here.
                string kdsServerOn = this.GetConfigValue("kdsServerOn");
                string beBillOn = this.GetConfigValue("beBillOn");
                string printPointCut = this.GetConfigValue("printPointCut");
                string makeFoodOpen = this.GetConfigValue("makeFoodOpen");
                if (kdsServerOn == null)
                {
                    kdsServerOn = "N";
                }
                if (beBillOn == null)
                {
                    beBillOn = "N";
                }
                if (printPointCut == null)
                {
                    printPointCut = "Print";
                }
                if (makeFoodOpen == null)
                {
                    makeFoodOpen = "N";
                }
                // With kdsServerOn "Y" and makeFoodOpen "N", the make list and the meal pickup
                // board are added. With both "N", the two print boards are added instead. If
                // makeFoodOpen is anything other than "N", none of the four appear.
                if (kdsServerOn == "Y" && makeFoodOpen == "N")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "制作列表",
                        Location = "BNManagerProject.View.Board.MakeFoodBoardView",
                        IconCls = "\ue612",
                        Content = new Board.MakeFoodBoardView()
                    });
                }
                // Table management is always added, placed between the make list and the print
                // boards.
                SourceCollection.Add(new ToolBarViewModel()
                {
                    IsSelected = false,
                    Title = "餐台管理",
                    Location = "BNManagerProject.View.Restaurant.BoardCustomerView",
                    IconCls = "\ue60b",
                    Content = new Restaurant.BoardCustomerView()
                });

                if (kdsServerOn == "N" && makeFoodOpen == "N")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "出品大屏",
                        Location = "BNManagerProject.View.Board.PrintHandleBoardView",
                        IconCls = "\ue606",
                        Content = new Board.PrintHandleBoardView()
                    });
                }
                if (kdsServerOn == "N" && makeFoodOpen == "N")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "出菜小屏",
                        Location = "BNManagerProject.View.Board.PrintHandleBoardView2",
                        IconCls = "\ue606",
                        Content = new Board.PrintHandleBoardView2()
                    });
                }
                if (kdsServerOn == "Y" && makeFoodOpen == "N")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "取餐大屏",
                        Location = "BNManagerProject.View.Board.FetchMealView",
                        IconCls = "\ue607",
                        Content = new Board.FetchMealView()
                    });
                }
                // co_sx "Y" adds five entries. Each Location is the prefix returned by
                // AfterRootNodeStr plus a fixed view path.
                if (GetConfigValue("co_sx") == "Y")
                {
                    string otherVersionPath = AfterRootNodeStr("GxViews.DXMNBCX.DXMNBCX");
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "定性快速",
                        Location = otherVersionPath + "Views.DXMNBCX.DXMNBCX",
                        IconCls = "\uE64B",
                        Content = new CoSx.DXMNBCX.DXMNBCX()
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "定性备餐",
                        Location = otherVersionPath + "Views.DXMNBCX.DXMNBCX_1",
                        IconCls = "\uE626",
                        Content = new CoSx.DXMNBCX.DXMNBCX_1()
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "定性相应-仅打印",
                        Location = otherVersionPath + "Views.DXMNBCX.DXMNBCX_2",
                        IconCls = "\uE626",
                        Content = new CoSx.DXMNBCX.DXMNBCX_2()
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "短信服务",
                        Location = otherVersionPath + "Views.DXMNBCX.DXBJQD",
                        IconCls = "\uE626",
                        Content = new CoSx.DXMNBCX.DXBJQD()
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "下单小票",
                        Location = otherVersionPath + "Views.DXMNBCX.DXXDXP",
                        IconCls = "\uE626",
                        Content = new CoSx.DXMNBCX.DXXDXP()
                    });
                }
                // ajq and several later keys are lowercased before comparison, so a null from
                // GetConfigValue for such a key throws and the outer catch stops the menu build.
                if (GetConfigValue("ajq").ToLower() == "y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "订单提醒",
                        Location = "AQJ.AQJView",
                        IconCls = "\ue615",
                        Content = new AQJ.AQJView()
                    });
                }
                // The face-check retail entries need both is_rxt_open "y" and the retail standard
                // type. They are skipped entirely when RXTFSZFView is "RXTFSZFView2".
                if (GetConfigValue("is_rxt_open").ToLower() == "y" &&
                    GetConfigValue("standard_type").ToLower() == "retail")
                {
                    if(GetConfigValue("RXTFSZFView") != "RXTFSZFView2")
                    {
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "脸谱签到",
                            Location = "BNManagerProject.View.Retail.RXTCheckInView",
                            IconCls = "\ue618",
                            Content = new Retail.RXTCheckInView()
                        });
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "人证零售",
                            Location = "BNManagerProject.View.Retail.RXTRetailView",
                            IconCls = "\uE665",
                            Content = new Retail.RXTRetailView()
                        });
                        // Inside this block RXTFSZFView is not "RXTFSZFView2". Read with the
                        // default argument "RXTFSZFView1", a match picks RXTFSZF, and any other
                        // value picks RXTFSZF2.
                        if (GetConfigValue("RXTFSZFView", "RXTFSZFView1") == "RXTFSZFView1")
                        {
                            SourceCollection.Add(new ToolBarViewModel()
                            {
                                IsSelected = false,
                                Title = "人证付款",
                                Location = "BNManagerProject.View.Retail.RXTFSZF",
                                IconCls = "\uE60E",
                                Content = new Retail.RXTFSZF()
                            });
                        }
                        else
                        {
                            SourceCollection.Add(new ToolBarViewModel()
                            {
                                IsSelected = false,
                                Title = "人证付款",
                                Location = "BNManagerProject.View.Retail.RXTFSZF2",
                                IconCls = "\uE60E",
                                Content = new Retail.RXTFSZF2()
                            });
                        }

                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "订单管理",
                            Location = "MyOrder.MyOrderManagerView",
                            IconCls = "\uE635",
                            Content = new MyOrder.MyOrderManagerView()
                        });
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "支付订单",
                            Location = "BNManagerProject.View.Takeaway.PayOrderView",
                            IconCls = "\uE635",
                            Content = new Takeaway.PayOrderView()
                        });
                        // This report entry depends on TakeAwayReport/IsShow being "Y" in
                        // Config\ShopInit.xml, a relative path resolved against the working
                        // directory.
                        if (Xml_Util.GetItemValue(".\\Config\\ShopInit.xml", "TakeAwayReport/IsShow", "Key") == "Y")
                        {
                            SourceCollection.Add(new ToolBarViewModel()
                            {
                                IsSelected = false,
                                Title = "门店经营",
                                Location = "BNManagerProject.View.Report.TakeAwayReportView",
                                IconCls = "\uE60F",
                                Content = new Report.TakeAwayReportView()
                            });
                        }
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "现金收银",
                            Location = "BNManagerProject.View.Takeaway.SettlementView",
                            IconCls = "\uE644",
                            Content = new Takeaway.SettlementView()
                        });
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "复核词",
                            Location = "BNManagerProject.View.Retail.FUHEGJCS",
                            IconCls = "\uE619",
                            Content = new Retail.FUHEGJCS()
                        });
                    }
                }
                // The dailydinershop check-in entry needs is_JFY_open "y" and both standard_type
                // and cc_standard_type equal to "dailydinershop".
                if (GetConfigValue("is_JFY_open").ToLower() == "y" &&
                    GetConfigValue("standard_type").ToLower() == "dailydinershop" &&
                    GetConfigValue("cc_standard_type").ToLower() == "dailydinershop")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "脸谱签到",
                        Location = "BNManagerProject.View.Dailydinershop.RXTCheckInView",
                        IconCls = "\uE618",
                        Content = new Dailydinershop.RXTCheckInView()
                    });
                }
                string jfy_fllx = GetConfigValue("jfy_fllx");
                // Entered only when jfy_fllx is exactly "jfy_until" and the dailydinershop
                // settings match. The entry added then depends on standard_type.
                if (GetConfigValue("is_JFY_open").ToLower() == "y" &&
                    (GetConfigValue("standard_type").ToLower() == "dailydinershop" || GetConfigValue("standard_type").ToLower() == "dailydinershop") &&
                    jfy_fllx == "jfy_until" &&
                    GetConfigValue("cc_standard_type").ToLower() == "dailydinershop")
                {
                    if (GetConfigValue("standard_type").ToLower() == "dailydinershop")
                    {
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "人证兼付",
                            Location = "BNManagerProject.View.Dailydinershop.RXTJFY",
                            IconCls = "\uE665",
                            Content = new Dailydinershop.RXTJFY()
                        });
                    }
                    if (GetConfigValue("standard_type").ToLower() == "retail")
                    {
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "人证兼付",
                            Location = "BNManagerProject.View.Retail.RXTJFY",
                            IconCls = "\uE665",
                            Content = new Retail.RXTJFY()
                        });
                    }
                }
                // When is_JFY_open and cc_standard_type match, standard_type chooses between the
                // three dailydinershop entries and the five retail entries.
                if (GetConfigValue("is_JFY_open").ToLower() == "y" &&
                    (GetConfigValue("standard_type").ToLower() == "dailydinershop" || GetConfigValue("standard_type").ToLower() == "retail") &&
                    GetConfigValue("cc_standard_type").ToLower() == "dailydinershop")
                {
                    if (GetConfigValue("standard_type").ToLower() == "dailydinershop")
                    {
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "付款模块",
                            Location = "BNManagerProject.View.Dailydinershop.FKMK",
                            IconCls = "\uE60E",
                            Content = new Dailydinershop.FKMK()
                        });
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "新人证签到",
                            Location = "BNManagerProject.View.Dailydinershop.RXZQDView",
                            IconCls = "\uE618",
                            Content = new Dailydinershop.RXZQDView()
                        });
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "新人证兼付",
                            Location = "BNManagerProject.View.Dailydinershop.RXZJFView",
                            IconCls = "\uE665",
                            Content = new Dailydinershop.RXZJFView()
                        });
                    }
                    if (GetConfigValue("standard_type").ToLower() == "retail")
                    {
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "付款模块",
                            Location = "BNManagerProject.View.Retail.FKMK",
                            IconCls = "\uE60E",
                            Content = new Retail.FKMK()
                        });
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "新人证签到",
                            Location = "BNManagerProject.View.Retail.RXZQDView",
                            IconCls = "\uE618",
                            Content = new Retail.RXZQDView()
                        });
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "新人证零售",
                            Location = "BNManagerProject.View.Retail.RXZLSView",
                            IconCls = "\uE635",
                            Content = new Retail.RXZLSView()
                        });
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "新人证兼付",
                            Location = "BNManagerProject.View.Retail.RXZJFView",
                            IconCls = "\uE665",
                            Content = new Retail.RXZJFView()
                        });
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "人证兼付",
                            Location = "BNManagerProject.View.Retail.RXTJFY",
                            IconCls = "\uE665",
                            Content = new Retail.RXTJFY()
                        });
                    }
                }
                // MakeFoodDeleteServersOpen from the XML configuration adds the order and cash
                // entries for either standard type.
                if (XmlConfigModel.Instance.ShopView.MakeFoodDeleteServersOpen &&
                    (GetConfigValue("standard_type").ToLower() == "dailydinershop" ||
                    GetConfigValue("standard_type").ToLower() == "retail"))
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "下单模块",
                        Location = "BNManagerProject.View.Retail.RXZLSKDS",
                        IconCls = "\uE6A5",
                        Content = new Retail.RXZLSKDS()
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "现金收银",
                        Location = "BNManagerProject.View.Retail.RXZLSXJSY",
                        IconCls = "\ue636",
                        Content = new Retail.RXZLSXJSY()
                    });
                }
                // isRelationshipPaid must be "yes" in any case. A null value throws on ToLower.
                string isRelationshipPaid = this.GetConfigValue("isRelationshipPaid");
                if (isRelationshipPaid.ToLower() == "yes")
                {
                    this.SourceCollection.Add(new ToolBarViewModel
                    {
                        IsSelected = false,
                        Title = "共享付款",
                        Location = "BNManagerProject.View.Board.TableIpControlView",
                        IconCls = "\ue612",
                        Content = new Board.TableIpControlView()
                    });
                }
                // HJKGHGL holds entries separated by ";" with fields separated by ",". Each entry
                // becomes an item titled by its first field, with the whole entry as Code:
                // "A,1;B,2" adds items A and B with codes "A,1" and "B,2". An empty value adds
                // nothing, and a trailing ";" adds an item with an empty title.
                var hjkghyz = GetConfigValue("HJKGHGL");
                if (hjkghyz != "")
                {
                    var xuanxiangs = hjkghyz.Split(';');
                    foreach (var aa in xuanxiangs)
                    {
                        var hjkghcode = aa.Split(',');
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = hjkghcode[0],
                            IconCls = "\ue640",
                            Content = new HJKGHGL.PanelForm_Template() { Code = aa }
                        });
                    }
                }

                // The team-leader settings entry is always added.
                SourceCollection.Add(new ToolBarViewModel()
                {
                    IsSelected = false,
                    Title = "领队设置",
                    Location = "BNManagerProject.View.Restaurant.CaptainSetView",
                    IconCls = "\ue612",
                    Content = new Restaurant.CaptainSetView()
                });
                if (GetConfigValue("common_version") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "本地点餐",
                        Location = "BNManagerProject.View.Order.OrderControllerView",
                        IconCls = "\ue60c",
                        Content = new Order.OrderControllerView()
                    });
                }
                if (GetConfigValue("hotel_ia_barcode") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "房间点单",
                        Location = "BNManagerProject.View.Restaurant.RoomsControllerView",
                        IconCls = "\ue60c",
                        Content = new Restaurant.RoomsControllerView()
                    });
                }
                if (GetConfigValue("takeout") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "速点服务",
                        Location = "BNManagerProject.View.TakeOut.TakeOutControllerView",
                        IconCls = "\ue602",
                        Content = new TakeOut.TakeOutControllerView()
                    });
                }
                if (GetConfigValue("wines") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "点酒宝",
                        Location = "BNManagerProject.View.Wines.WinesView",
                        IconCls = "\ue60d",
                        Content = new Wines.WinesView()
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "酒单库存",
                        Location = "BNManagerProject.View.Report.WineListGoodsStandbyReportView",
                        IconCls = "\ue60f",
                        Content = new Report.WineListGoodsStandbyReportView()
                    });

                }
                // One ManagementReportView is created up front and reused by whichever branch
                // runs. With is_change_storeview_position "Y" after Trim, it comes before the
                // front-desk query; otherwise it comes after.
                Report.ManagementReportView ManagementReportObj = new Report.ManagementReportView();

                if (GetConfigValue("is_change_storeview_position").Trim() == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "门店经营",
                        Location = "BNManagerProject.View.Report.ManagementReportView",
                        IconCls = "\ue60f",
                        Content = ManagementReportObj
                    });
                    Report.StoreView _StoreViewObj = new Report.StoreView();
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "前台查询",
                        Location = "BNManagerProject.View.Report.StoreView",
                        IconCls = "\ue60f",
                        Content = _StoreViewObj
                    });
                }
                else
                {
                    Report.StoreView _StoreViewObj = new Report.StoreView();
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "前台查询",
                        Location = "BNManagerProject.View.Report.StoreView",
                        IconCls = "\ue60f",
                        Content = _StoreViewObj
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "门店经营",
                        Location = "BNManagerProject.View.Report.ManagementReportView",
                        IconCls = "\ue60f",
                        Content = ManagementReportObj
                    });

                }

                #region 商品报表2
                if (GetConfigValue("product_report_version") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "商品报表",
                        Location = "BNManagerProject.View.Report.GoodStatementView",
                        IconCls = "\ue60f",
                        Content = new Report.GoodStatementView()
                    });
                }
                #endregion

                // With wines exactly "N", the wine stock report is added here. With "Y" it was
                // already added beside the wine entry, and any other value adds it nowhere.
                if (GetConfigValue("wines") == "N")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "酒单库存",
                        Location = "BNManagerProject.View.Report.WineListGoodsStandbyReportView",
                        IconCls = "\ue60f",
                        Content = new Report.WineListGoodsStandbyReportView()
                    });
                }
                // ThehandoverReportType picks one of three handover reports: "original",
                // "proportion", or any other non-null value. A null value adds none.
                string ThehandoverReportType = XmlConfigModel.Instance.ShopView.ThehandoverReportType;
                if (ThehandoverReportType != null)
                {
                    if (ThehandoverReportType == "original")
                    {
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "交班统计",
                            Location = "BNManagerProject.View.Report.ShopReportView",
                            IconCls = "\ue605",
                            Content = new Report.ShopReportView()
                        });
                    }
                    else if (ThehandoverReportType == "proportion")
                    {
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "交班统计",
                            Location = "BNManagerProject.View.Report.ShopReport3View",
                            IconCls = "\ue605",
                            Content = new Report.ShopReport3View()
                        });
                    }
                    else
                    {
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "交班统计",
                            Location = "BNManagerProject.View.Report.ShopReport2View",
                            IconCls = "\ue605",
                            Content = new Report.ShopReport2View() {  }
                        });

                        
                    }

                }

                if (GetConfigValue("is_DrinkStat") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "饮品统计",
                        Location = "BNManagerProject.View.Report.DrinkStatView",
                        IconCls = "\ue60f",
                        Content = new Report.DrinkStatView()
                    });
                }
                SourceCollection.Add(new ToolBarViewModel()
                {
                    IsSelected = false,
                    Title = "餐台统计",
                    Location = "BNManagerProject.View.Report.OnPlatStatView",
                    IconCls = "\ue60f",
                    Content = new Report.OnPlatStatView()
                });

                SourceCollection.Add(new ToolBarViewModel()
                {
                    IsSelected = false,
                    Title = "销售统计",
                    Location = "BNManagerProject.View.Takeaway.ForSuccOrderView",
                    IconCls = "\ue605",
                    Content = new Takeaway.ForSuccOrderView()
                });

                SourceCollection.Add(new ToolBarViewModel()
                {
                    IsSelected = false,
                    Title = "餐厅经营",
                    Location = "BNManagerProject.View.Report.OperateStatisticsView",
                    IconCls = "\ue60f",
                    Content = new Report.OperateStatisticsView()
                });
                SourceCollection.Add(new ToolBarViewModel()
                {
                    IsSelected = false,
                    Title = "营业明细",
                    Location = "BNManagerProject.View.Report.OperationReport_DetaView",
                    IconCls = "\ue605",
                    Content = new Report.OperationReport_DetaView()
                });
                if (GetConfigValue("common_version") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "必点菜品",
                        Location = "BNManagerProject.View.Report.GoodsBidBillView",
                        IconCls = "\ue60f",
                        Content = new Report.GoodsBidBillView()
                    });
                }

                SourceCollection.Add(new ToolBarViewModel()
                {
                    IsSelected = false,
                    Title = "现金出入",
                    Location = "BNManagerProject.View.Report.FundsFlowView",
                    IconCls = "\ue605",
                    Content = new Report.FundsFlowView()
                });
                SourceCollection.Add(new ToolBarViewModel()
                {
                    IsSelected = false,
                    Title = "报表统计",
                    Location = "BNManagerProject.View.Report.ReportView",
                    IconCls = "\ue60f",
                    Content = new Report.ReportView()
                });
                // The arrival-time report has its own try, so a failure here only logs. Under
                // SHICHAO_MODEL "Y" it needs picknewkindle_fycategory "Y"; otherwise
                // store_sales_method_selection must be "turnover" in any case.
                try
                {
                    if (GetConfigValue("SHICHAO_MODEL") == "Y")
                    {
                        if (GetConfigValue("picknewkindle_fycategory") == "Y")
                        {
                            SourceCollection.Add(new ToolBarViewModel()
                            {
                                IsSelected = false,
                                Title = "到店时间",
                                Location = "BNManagerProject.View.Report.WorkOnDarenAccountDetailReportView",
                                IconCls = "\ue60f",
                                Content = new Report.WorkOnDarenAccountDetailReportView()
                            });
                        }
                    }
                    else
                    {
                        var ffdy = GetConfigValue("store_sales_method_selection");
                        if (ffdy.ToLower() == "turnover")
                        {
                            SourceCollection.Add(new ToolBarViewModel()
                            {
                                IsSelected = false,
                                Title = "到店时间",
                                Location = "BNManagerProject.View.Report.WorkOnDarenAccountDetailReportView",
                                IconCls = "\ue60f",
                                Content = new Report.WorkOnDarenAccountDetailReportView()
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Instance.Error("MainWindow加载[到店时间]出错", ex);
                }

                // Any StopWorkTime that is neither null nor empty adds the data analysis entry.
                if (GetConfigValue("StopWorkTime") != "" && GetConfigValue("StopWorkTime") != null)
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "数据分析",
                        Location = "BNManagerProject.View.Restaurant.DataAnalyseView",
                        IconCls = "\uE646",
                        Content = new Restaurant.DataAnalyseView()
                    });
                }
                #region 客户画像
                if (GetConfigValue("IS_CUSTOMERPORTRAIT") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "客户画像",
                        Location = "BNManagerProject.View.Restaurant.CustomerPortraitView",
                        IconCls = "\uE6F6",
                        Content = new Restaurant.CustomerPortraitView()
                    });
                }
                #endregion
                // With ShopDayOpenClose "Y" in the view section, one opening/closing entry is
                // added according to SHICHAO_MODEL. Under SHICHAO_MODEL "Y", up to three more
                // follow, gated on the shop section's own ShopDayOpenClose and on scrnetcarddyk1.
                if (XmlConfigModel.Instance.ShopView.ShopDayOpenClose == "Y")
                {
                    if (GetConfigValue("SHICHAO_MODEL") == "Y")
                    {
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "超市开业收档",
                            Location = "BNManagerProject.View.Retail.ShopDayOpenClose",
                            IconCls = "\ue624",
                            Content = new Retail.ShopDayOpenClose()
                        });

                    }
                    else
                    {
                        SourceCollection.Add(new ToolBarViewModel()
                        {
                            IsSelected = false,
                            Title = "门店经营",
                            Location = "BNManagerProject.View.Restaurant.ShopOpeningClosingView",
                            IconCls = "\ue624",
                            Content = new Restaurant.ShopOpeningClosingView()
                        });
                    }

                    if (GetConfigValue("SHICHAO_MODEL") == "Y")
                    {
                        if (XmlConfigModel.Instance.Shop.ShopDayOpenClose == "Y")
                        {
                            SourceCollection.Add(new ToolBarViewModel()
                            {
                                IsSelected = false,
                                Title = "门店交接",
                                Location = "BNManagerProject.View.Retail.SCRetailShopDayOpenClose",
                                IconCls = "\ue624",
                                Content = new Retail.SCRetailShopDayOpenClose()
                            });
                        }
                        if (GetConfigValue("scrnetcarddyk1") == "Y")
                        {
                            SourceCollection.Add(new ToolBarViewModel()
                            {
                                IsSelected = false,
                                Title = "门店交接提醒",
                                Location = "BNManagerProject.View.Report.JJTX",
                                IconCls = "\ue624",
                                Content = new Report.JJTX()
                            });
                        }
                        if (GetConfigValue("scrnetcarddyk1") == "Y")
                        {
                            SourceCollection.Add(new ToolBarViewModel()
                            {
                                IsSelected = false,
                                Title = "扫码记录",
                                Location = "BNManagerProject.View.Report.SMTX",
                                IconCls = "\ue624",
                                Content = new Report.SMTX()
                            });
                        }
                    }

                }
                string branm = XmlConfigModel.Instance.ShopView.ShopDayOpenCloseTheendClerkOperation;
                // The extra handover statistics entry needs this XML value to be "on" in any case.
                // A null value adds nothing.
                if (branm != null && branm.ToLower() == "on")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "交班统计",
                        Location = "BNManagerProject.View.Restaurant.OpeningClosingStatistics",
                        IconCls = "\ue647",
                        Content = new Restaurant.OpeningClosingStatistics()
                    });
                }
                if (GetConfigValue("ydownough") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "营业统计",
                        Location = "BNManagerProject.View.Restaurant.YStatistics",
                        IconCls = "\uE648",
                        Content = new Restaurant.YStatistics()
                    });
                }
                if (GetConfigValue("all_order_system_switch") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "推送大厅",
                        Location = "BNManagerProject.View.PushOrder.PushOrderManagerView",
                        IconCls = "\ue611",
                        Content = new PushOrder.PushOrderManagerView()
                    });
                }
                if (GetConfigValue("pushorderisopen") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "订单中心",
                        Location = "BNManagerProject.View.PushOrder.OrderCenterView",
                        IconCls = "\ue611",
                        Content = new PushOrder.OrderCenterView()
                    });
                }
                if (GetConfigValue("WWD") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "外卖订单",
                        Location = "BNManagerProject.View.Restaurant.WWDWZView",
                        IconCls = "\uE612",
                        Content = new Restaurant.WWDWZView()
                    });
                }
                if (GetConfigValue("common_version") == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "我的订单",
                        Location = "BNManagerProject.View.MyOrder.MyOrderManagerView",
                        IconCls = "\ue611",
                        Content = new MyOrder.MyOrderManagerView()
                    });
                }
                // Unlike the string flags, this is compared as an integer. Only the value 1 adds
                // the two payment-channel entries.
                if (XmlConfigModel.Instance.ShopView.PaystatementConfigurationDesktop == 1)
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "支付通道桌台",
                        Location = "BNManagerProject.View.Restaurant.DeskSetView",
                        IconCls = "\ue641",
                        Content = new Restaurant.DeskSetView()
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "支付通道营业状态修改",
                        Location = "BNManagerProject.View.Restaurant.PaymentCannelView",
                        IconCls = "\ue642",
                        Content = new Restaurant.PaymentCannelView()
                    });
                }
                // Retail adds five entries, with member management after checkout, goods query and
                // monitoring. Any other type adds only member management and monitoring, in the
                // reverse order.
                if (GetConfigValue("standard_type").ToLower() == "retail")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "收银点单",
                        Location = "BNManagerProject.View.Takeaway.CheckoutView",
                        IconCls = "\ue60c",
                        Content = new Takeaway.CheckoutView()
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "商品查询",
                        Location = "BNManagerProject.View.Takeaway.GoodsView",
                        IconCls = "\ue64C",
                        Content = new Takeaway.GoodsView()
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "运行监控",
                        Location = "BNManagerProject.View.Restaurant.YXJKView",
                        IconCls = "\ue645",
                        Content = new Restaurant.YXJKView()
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "成员管理",
                        Location = "BNManagerProject.View.Member.MemberManagerView",
                        IconCls = "\uE645",
                        Content = new Member.MemberManagerView()
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "便利店信息",
                        Location = "BNManagerProject.View.Retail.RetailInformationView",
                        IconCls = "\uE64B",
                        Content = new Retail.RetailInformationView()
                    });
                }
                else
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "成员管理",
                        Location = "BNManagerProject.View.Member.MemberManagerView",
                        IconCls = "\ue645",
                        Content = new Member.MemberManagerView()
                    });
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "运行监控",
                        Location = "BNManagerProject.View.Restaurant.YXJKView",
                        IconCls = "\ue645",
                        Content = new Restaurant.YXJKView()
                    });
                }
                string standardstype = XmlConfigModel.Instance.ShopView.StandardsView;
                // StandardsView "A", "B" or "C" each picks a different review-word view under the
                // same title. Any other value adds none.
                if (standardstype != null && standardstype == "A") 
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "复核词",
                        Location = "BNManagerProject.View.Takeaway.BasisForReview",
                        IconCls = "\ue619",
                        Content = new Takeaway.BasisForReview()
                    });
                }
                else if (standardstype != null && standardstype == "B")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "复核词",
                        Location = "BNManagerProject.View.Takeaway.RepeatTheWord",
                        IconCls = "\ue619",
                        Content = new Takeaway.RepeatTheWord()
                    });
                }
                else if (standardstype != null && standardstype == "C")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "复核词",
                        Location = "BNManagerProject.View.Takeaway.CheckWord",
                        IconCls = "\ue619",
                        Content = new Takeaway.CheckWord()
                    });
                }
                // Background management, basic settings and parameter settings are always added,
                // near the end of the fixed entries.
                SourceCollection.Add(new ToolBarViewModel()
                {
                    IsSelected = false,
                    Title = "后台管理",
                    Location = "BNManagerProject.View.Takeaway.BackgroundMgrView",
                    IconCls = "\ue619",
                    Content = new Takeaway.BackgroundMgrView()
                });
                if (XmlConfigModel.Instance.ShopView.BusinessNoticeswitch == "Y")
                {
                    SourceCollection.Add(new ToolBarViewModel()
                    {
                        IsSelected = false,
                        Title = "商户通知",
                        Location = "BNManagerProject.View.Restaurant.MerchantsWarningView",
                        IconCls = "\ue63e",
                        Content = new Restaurant.MerchantsWarningView()
                    });
                }
                SourceCollection.Add(new ToolBarViewModel()
                {
                    IsSelected = false,
                    Title = "基本设置",
                    Location = "BNManagerProject.View.Restaurant.BasicSetView",
                    IconCls = "\ue639",
                    Content = new Restaurant.BasicSetView()
                });
                SourceCollection.Add(new ToolBarViewModel()
                {
                    IsSelected = false,
                    Title = "参数设置",
                    Location = "BNManagerProject.View.Restaurant.ParameterSetView",
                    IconCls = "\ue63c",
                    Content = new Restaurant.ParameterSetView()
                });

                // A new SourceSelfPlace replaces the old one on each run. With is_self_place_fk_bj
                // "Y", a single entry is added and assigned to SelectSelfPlace, which stores it on
                // the currently selected menu entry.
                SourceSelfPlace = new ObservableCollection<SelfPlaceViewModel>();
                if (GetConfigValue("is_self_place_fk_bj") == "Y")
                {
                    SelfPlaceViewModel pp = new SelfPlaceViewModel()
                    {
                        IsSelected = true,
                        Name = "888888",
                        No = GetConfigValue("self_place_fk_bj"),
                        Icon = PackIconKind.AccountBoxOutline
                    };
                    SourceSelfPlace.Add(pp);
                    SelectSelfPlace = pp;

                }
                // Function controls are filtered by the view-code constant on
                // MarketingHallAllView. If any exist, an enabled control with code "c039e029"
                // picks simple mode through SinTrad(false); otherwise SinTrad(true) and the plain
                // hall are used.
                List<Models.FunctionControlModel> list_fun_controls_MarketingHallAllView = XmlConfigModel.Instance.FunCtrlList.Where(d => d.ViewCode == Views.RestaurantView.MarketingHallAllView.AF63E1C0EF00399Fb76C5D525B7E274A).ToList();
                if (list_fun_controls_MarketingHallAllView.Count > 0)
                {
                    if (list_fun_controls_MarketingHallAllView.Where(d => d.ControlCode == "c039e029" && d.IsUse).FirstOrDefault() != null)
                    {
                        // When no entry has the searched title, the `??` fallback sets IsSelected
                        // on a new object outside the collection, so no entry is selected.
                        SinTrad(false);
                        (this.SourceCollection.Where(story => story.Title == "星河大厅简单模式").FirstOrDefault() ?? new ToolBarViewModel()).IsSelected = true;
                    }
                    else
                    {
                        SinTrad(true);
                        (this.SourceCollection.Where(story => story.Title == "星河大厅").FirstOrDefault() ?? new ToolBarViewModel()).IsSelected = true;
                    }
                }
                else
                {
                    (this.SourceCollection.Where(story => story.Title == "4321星河大厅").FirstOrDefault() ?? new ToolBarViewModel()).IsSelected = true;
                }
                // gty_ordering_open "y" adds one entry per configured GtyOrders model, in list
                // order, each sized by the model's Width and Height.
                if (GetConfigValue("gty_ordering_open").ToLower() == "y")
                {
                    var gtyOrderingModels = XmlConfigModel.Instance.GtyOrders;
                    if (gtyOrderingModels.Count > 0)
                    {
                        foreach (var gtyOrderingModel in gtyOrderingModels)
                        {
                            // Location is derived from ShowAddress by text replacement:
                            // "BNManagerProject/View/Gty/Order.DLL" becomes
                            // "BNManagerProject/View.Gty/Order.DLL", then
                            // "BNManagerProject/View.Gty/Order", then
                            // "BNManagerProject.View.Gty.Order". The replacements are
                            // case-sensitive, so a lowercase ".dll" suffix stays.
                            SourceCollection.Add(new ToolBarViewModel()
                            {
                                IsSelected = false,
                                Title = gtyOrderingModel.Title,
                                Location = gtyOrderingModel.ShowAddress.Replace("View/", "View.").Replace(".DLL", "").Replace("/", "."),
                                IconCls = "\ue604",
                                BackgroundColor = gtyOrderingModel.BackgroundColor,
                                BackgroundColor2 = gtyOrderingModel.BackgroundColor2,
                                BorderColor = gtyOrderingModel.BorderColor,
                                Content = new Restaurant.GtyOrderingView(gtyOrderingModel)
                                {
                                    Width = gtyOrderingModel.Width,
                                    Height = gtyOrderingModel.Height
                                }
                            });
                        }
                    }
                }
                // When no entry is titled "星河大厅", the simple-mode entry is selected. That lookup
                // has no fallback, so the simple-mode entry must exist in that case.
                if ((from story in this.SourceCollection where story.Title == "星河大厅" select story).FirstOrDefault<ToolBarViewModel>() == null)
                {
                    this.SourceCollection.Where(story => story.Title == "星河大厅简单模式").FirstOrDefault().IsSelected = true;
                }
                LogHelper.Instance.Info(string.Format("消息模块界面发送 {0}", "消息模块界面发送"));

                #region mqtt通信
                // MQTT setup has its own try, so a synchronous failure posts a notice through
                // tysubView instead of reaching the outer catch.
                try
                {
                    // Order matters here. MqttPayLoad must exist before InitMqtt, whose queued
                    // InitPayLoad adds a key for each menu entry, and the menu must already be
                    // complete so every entry gets a key.
                    MqttPayLoad = new ConcurrentDictionary<string, string>();//负载初始化
                    InitMqtt();
                    mqttNetClient = new MqttNetApi(this);
                    // init runs on a task created and started explicitly, so the menu build does
                    // not wait for it. The "initialising" notice is queued only after init
                    // returns. An exception from init is raised on that task and does not reach
                    // the catch below.
                    var task1 = new Task(() =>
                    {
                        mqttNetClient.init();

                        DispatcherHelper.RunAsync(() =>
                        {
                            tysubView(new NoticeModel()
                            {
                                SVR_CODE = "cso",
                                TITLE = "【数据同步通知】",
                                CONTENT = "正在初始化MQTT",
                                CREATEDATE = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                IMGSRCS = new ObservableCollection<string>() { },
                                LINKURLS = new ObservableCollection<string>() { }
                            });
                        }, TimeSpan.Zero);
                    });
                    task1.Start();
                }
                catch (Exception execption)
                {
                    // The failure notice uses SVR_CODE "cso" and a CREATEDATE to the second, the
                    // two parts of the tips dedupe key.
                    LogHelper.Instance.Error(execption.StackTrace, execption);
                    tysubView(new NoticeModel()
                    {
                        SVR_CODE = "cso",
                        TITLE = "【数据同步通知】",
                        CONTENT = "连接mqtt失败.请检查网络是否能连接上mqtt服务器",
                        CREATEDATE = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        IMGSRCS = new ObservableCollection<string>() {},
                        LINKURLS = new ObservableCollection<string>() { }
                    });
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Instance.Error(ex.StackTrace, ex);
            }

            #region 自动更新
            // Appending "" turns null into "", so a missing or empty IS_AUTO_UPDATE is written as
            // "Y". This runs even if the menu build failed.
            if (GetConfigValue("IS_AUTO_UPDATE") +"" == "")
            {

                try
                {
                    EditZbConfig("IS_AUTO_UPDATE", "Y");
                }
                catch (Exception ex)
                {
                    LogHelper.Instance.Error(ex.StackTrace, ex);
                }
            }
            #endregion
        }
        #region 切换菜单全部隐藏后再显示
        void ShowAllToolBars()
        {
            // The reset runs on a worker task after a 100 ms pause and sets every entry visible,
            // iterating SourceCollection as it is at that moment.
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(100);
                foreach (var so in SourceCollection)
                {
                    so.IsVisible = Visibility.Visible;
                }
            });
        }
        #endregion
        /// <summary>
        /// 方法功能描述：初始化同步信息到界面表
        /// </summary>
        private void InitPayLoad()
        {
            // Adds an empty payload for each Location not already present. Existing payloads are
            // kept, so running this again does not wipe merged state, and TryAdd tolerates a key
            // added concurrently.
            foreach (var so in SourceCollection)
            {
                if (!PayLoadIsContainsKey(so.Location))
                    MqttPayLoad.TryAdd(so.Location, "");
            }
        }


        public void OnBtnClickeds(object parameter)
        {

            // Null parameters, and anything that is not a ToolBarViewModel, are ignored. Otherwise
            // SelectedView is set before OnChaged receives the same entry.
            if (parameter != null)
            {
                ToolBarViewModel item = parameter as ToolBarViewModel;
                if (item != null)
                {
                    this.SelectedView = item;
                    this.OnChaged(item);
                }
            }
        }

        /// <summary>
        /// 处理打印机
        /// </summary>
        public void InitPrint()
        {
            // SyXt is read with the default "SyXt2" and compared in lowercase. "syxt1" always runs
            // the printer setup flow; "syxt2" runs its own flow only when no local printer is
            // listed; any other value does nothing.
            var syxt = GetConfigValue("SyXt", "SyXt2");
            if (syxt.ToLower() == "syxt1")
            {
                BN_Utils.Services.BN_PrintService.BN_PrintHttpService p1 = new BN_Utils.Services.BN_PrintService.BN_PrintHttpService();
                p1.初始化打印机流程();
            }
            else if (syxt.ToLower() == "syxt2")
            {
                BN_WFO.BN_PrintService.BN_PrintHttpServiceWFO p2 = new BN_WFO.BN_PrintService.BN_PrintHttpServiceWFO();
                if (p2.Get本地打印机列表().Count == 0)
                {
                    p2.初始化打印机流程();
                }
            }
        }

        /// <summary>
        /// 初始化公告
        /// </summary>
        void noticeinit()
        {
            // DELMARK 0 notices are added first, in service order, then DELMARK 1 notices sorted
            // by DELDATE. Notices with any other DELMARK are skipped, and each added notice also
            // goes to tysubView.
            var notices = baa00Service.GetTodyNotice();
            var dys = notices.Where(d => d.DELMARK == 0).ToList();
            var yds = notices.Where(d => d.DELMARK == 1).OrderBy(d => d.DELDATE).ToList();
            dys.ForEach(d =>
            {
                SourceNotice.Add(d);
                tysubView(d);
            });
            yds.ForEach(d =>
            {
                // With ST set to DELDATE, RefreshNotice's ST == CREATEDATE test no longer marks
                // such a notice unread when the two dates differ.
                d.ST = d.DELDATE;
                SourceNotice.Add(d);
                tysubView(d);
            });
        }

        /// <summary>
        /// 检测wifi的连接
        /// </summary>
        void checkwifi()
        {
            // Both notice objects are built once and reused on every transition, so ST and
            // CREATEDATE keep the time checkwifi ran. Each repeat of the same transition therefore
            // produces the same tips key.
            NoticeModel notice = new NoticeModel()
            {
                CONTENT = WifiOff,
                TITLE = "网络异常",
                ST = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                CREATEDATE = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                IMGSRCS = new ObservableCollection<string>() { },
                LINKURLS = new ObservableCollection<string>() { }
            };
            NoticeModel notice2 = new NoticeModel()
            {
                CONTENT = WifiOn,
                TITLE = "网络异常",
                ST = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                CREATEDATE = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                IMGSRCS = new ObservableCollection<string>() { },
                LINKURLS = new ObservableCollection<string>() { }
            };
            // isopen starts true, so a connected machine posts nothing at start. Only the first
            // change to disconnected posts a notice.
            bool isopen = true;
            // The Elapsed handler of a System.Timers.Timer runs on a thread-pool thread every 1000
            // ms. The notice is queued through DispatcherHelper.RunAsync from there.
            aTimer = new System.Timers.Timer(1000);
            // Hook up the Elapsed event for the timer. 
            aTimer.Elapsed += (d, e) =>
            {
                bool isok = IsFirstDetectionConnected();
                // XOR detects a change. isok false with isopen true posts the offline notice,
                // false with false posts nothing, and true after false posts the online notice;
                // isopen then records the latest result.
                if (isok ^ isopen)
                {
                    DispatcherHelper.RunAsync(() =>
                    {
                        tysubView(isok ? notice2 : notice);
                    });
                }

                isopen = isok;
            };
            aTimer.AutoReset = true;
            aTimer.Enabled = true;

        }

        public void ShowErrMsg(string msg)
        {
            // Posts msg as a data-sync notice with SVR_CODE "cso". Two messages in the same second
            // share a CREATEDATE, and so a tips key, so only the first opens a window.
            DispatcherHelper.RunAsync(() =>
            {
                tysubView(new NoticeModel()
                {
                    SVR_CODE = "cso",
                    TITLE = "【数据同步通知】",
                    CONTENT = msg,
                    CREATEDATE = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    IMGSRCS = new ObservableCollection<string>() { },
                    LINKURLS = new ObservableCollection<string>() { }
                });
            });
        }

        public void StopTimer()
        {
            // Only the Wi-Fi timer and the current login timer are stopped. The health and update
            // timers, the clock loop and the notice refresh keep running, and login timers
            // replaced by later LoginName reads are not reachable from here.
            if (aTimer != null)
                aTimer.Stop();
            if (aTimer_login != null)
                aTimer_login.Stop();
        }

        /// <summary>
        /// 检测更新
        /// </summary>
        void CheckUpdate()
        {
            // GetVersion(false) runs once first, then UpdateVersion every 1000 × 60 × 3 = 180000
            // ms.
            GetVersion(false);
            aTimerUpdating = new System.Timers.Timer(1000 * 60 * 3);//3分钟
            aTimerUpdating.Elapsed += OnUpdatingTimerElapsed;
            aTimerUpdating.AutoReset = true;
            aTimerUpdating.Enabled = true;
        }
        /// <summary>
        /// 检测网络健康度
        /// </summary>
        void startTimer_access()
        {
            // 1000 × 10 = 10000 ms between health checks.
            aTimer_access = new System.Timers.Timer(1000 * 10);//10秒
            aTimer_access.Elapsed += OnAccessTimerElapsed;
            aTimer_access.AutoReset = true;
            aTimer_access.Enabled = true;
        }

        private void OnAccessTimerElapsed(object d, ElapsedEventArgs e)
        {
            // IsConnected runs on the timer's thread. The setter raises a change only when the
            // result differs.
            IsNetAccess = IsConnected();

        }

        private void OnCheckPrintElapsed(object d, ElapsedEventArgs e)
        {

            // Each login timer created by LoginName calls this, so several live timers can each
            // call CheckPrint at their own period.
            CheckPrint();
        }

        private void OnUpdatingTimerElapsed(object d, ElapsedEventArgs e)
        {
            // Every tick starts a new version check, even if a download from an earlier tick is
            // still running.
            UpdateVersion();
        }

        #region 时间切换 公告切换

        void StartClock()
        {
            // The clock is an endless loop on a Task.Run task with a one-second sleep. h is fixed
            // at start, so an update is queued on every pass except those that land on the same
            // second-of-minute as the start.
            Task.Run(() =>
            {
                DateTime h = DateTime.Now;
                var mm = "";
                while (true)
                {
                    if (DateTime.Now.Second != h.Second)
                    {
                        DispatcherHelper.RunAsync(() =>
                        {
                            // The time is formatted to the minute and compared with the last
                            // value, so LocalDate is assigned only when the minute part changes,
                            // for example from 10:14 to 10:15. The other ticks leave it alone.
                            var m = DateTime.Now.ToString("yyyy-MM-dd ddd HH:mm");
                            if (mm != m)
                            {
                                mm = m;
                                LocalDate = mm;
                            }
                        });
                    }

                    Thread.Sleep(1000);

                }

            });

        }

        void RefreshNotice()
        {
            // Each run queues one evaluation, sleeps 60 seconds on its task, then calls
            // RefreshNotice again, which starts a fresh Task.Run. The repetition adds one task per
            // minute instead of growing a stack.
            Task.Run(() =>
            {

                DispatcherHelper.RunAsync(() =>
                {
                    // The inner query does not use n. If any notice has PUSHSTATE 2, a is empty
                    // and the counts reset to zero; otherwise a holds every notice.
                    var a = SourceNotice.Where(n => (from story in SourceNotice where story.PUSHSTATE == 2 select story).FirstOrDefault<NoticeModel>() == null);
                    if (a.Count() > 0)
                    {
                        // Notices are ordered by parsing ST, so an ST that is null or not a date
                        // makes DateTime.Parse throw inside the queued work. The earliest notice
                        // is marked unread while its ST still equals CREATEDATE.
                        var ze = a.OrderBy(k => DateTime.Parse(k.ST)).ToArray();
                        var q = ze.FirstOrDefault();
                        if (q != null && q.ST == q.CREATEDATE && q.StateText != "未读")
                        {
                            q.StateText = "未读";
                        }
                        // NoticeNum counts unread notices across the sorted list, and VisNoticeNum
                        // follows it.
                        NoticeNum = ze.Where(d => d.StateText == "未读").Count();
                        VisNoticeNum = NoticeNum == 0 ? "False" : "True";
                        // The earliest notice is shown as a tip only if queryHourW finds it was
                        // created at least six minutes ago.
                        if(queryHourW(q.CREATEDATE))
                            ShowNoticeTips(new Tuple<NoticeModel, List<NoticeModel>, List<NoticeModel>>(q, ze.ToList(), null));
                    }
                    else
                    {
                        NoticeNum = 0;
                        VisNoticeNum = "False";
                    }
                });

                Thread.Sleep(60000);
                RefreshNotice();

            });
        }

        private bool queryHourW(string createdate) {
            // Parses createdate and returns true once six or more minutes have passed. A notice
            // created at 10:00 and checked at 10:07 gives 7 and true; checked at 10:05 it gives 5
            // and false. An unparseable createdate throws.
            var timer = DateTime.Parse(createdate);
            var s = DateTime.Now - timer;
            return s.TotalMinutes >= 6;
        }


        /// <summary>
        /// Remembers the last tenant-online content, so a popup needs a change from the previous
        /// message. "A, A" pops once, while "A, B, A" can pop three times.
        /// </summary>
        string _lastTenantContent = "";
        void tysubView(NoticeModel model)
        {
            // isxinxi true means the notice opens no TipsWindow at the end. Group types that only
            // print or count set it.
            bool isxinxi = false;
            // "待点订单" and "门店客诉" skip all group handling and go straight to the deduplicated
            // TipsWindow in the else branch.
            if (model.GROUPTYPE != "待点订单" && model.GROUPTYPE != "门店客诉")
            {
                // This location is the popup location for several group types. Its menu entry, if
                // present, supplies the IsOpreationing flag checked below.
                string location = AfterRootNodeStr("BNManager.View.Restaurant.VariousPrompt");

                // These first group types leave isxinxi false, so after their own popup they also
                // reach the TipsWindow step.
                if (model.GROUPTYPE == "到店时间")
                {
                    OpenNewWindow(model.SVR_CODE, model.CONTENT);
                }
                else if (model.GROUPTYPE == "推送大厅提醒")
                {
                    try
                    {
                        // The content must contain "-". The part before the first dash is the
                        // popup title and the next part goes to PushWarnView, so "T-5" gives title
                        // "T" and argument "5". Content without a dash throws
                        // IndexOutOfRangeException, which the empty catch swallows.
                        var aassnnqqmm = model.CONTENT.Split('-');
                        string location2 = AfterRootNodeStr("BNManager.View.PushOrder.PushWarnView");

                        PopupOpenNewWindow(location2, aassnnqqmm[0], new PushOrder.PushWarnView(aassnnqqmm[1]));
                    }
                    catch (Exception)
                    {


                    }
                }
                else if (model.GROUPTYPE == "租户在线信息")
                {
                    if (_lastTenantContent != model.CONTENT)
                    {
                        _lastTenantContent = model.CONTENT;
                        // The popup opens only when customerTipsPopups is "Y"; the content is
                        // remembered either way.
                        if ("Y" == GetConfigValue("customerTipsPopups"))
                            PopupOpenNewWindow(location, "营销消息", new Restaurant.VariousPrompt(model.TITLE, model.CONTENT, ""));
                    }
                }
                else if (model.GROUPTYPE == "预约提醒")
                {
                    // QJXJDTS is read with the default "0". A non-zero value opens a popup and
                    // passes that value to VariousPrompt; "0" prints the content instead.
                    var yytx = GetConfigValue("QJXJDTS", "0");
                    if (yytx != "0")
                    {
                        PopupOpenNewWindow(location, model.TITLE, new Restaurant.VariousPrompt(model.TITLE, model.CONTENT, yytx));
                    }
                    else
                    {
                        BN_Utils.Services.BN_PrintService.BN_PrintHttpService _printtool = new BN_Utils.Services.BN_PrintService.BN_PrintHttpService();
                        _printtool.打印出品(IpCfgModel.Instance.ShopName, model.CONTENT, new Dictionary<string, string>(), "预约提醒");
                    }
                }
                else if (!(model.GROUPTYPE == "会员消息"))
                {
                    // Every group type except "会员消息" lands here. "会员消息" sets isxinxi in the final
                    // else and never opens a window.
                    if (model.GROUPTYPE == "会员开卡")
                    {
                        // The member branches share one rule. new_varietyrompt_show "1" or "4"
                        // suppresses the TipsWindow; otherwise the unread count is refreshed when
                        // the prompt entry exists and is not operating. false == null is false, so
                        // a missing entry skips the recount and still lets the window open.
                        if (GetConfigValue("new_varietyrompt_show", "0") == "1" || GetConfigValue("new_varietyrompt_show", "0") == "4")
                        {
                            isxinxi = true;
                        }
                        else if (false == SourceCollection.Where(story => story.Location == location)
                            .FirstOrDefault()?.IsOpreationing)
                        {
                            NoticeNum = SourceNotice.Where(n => n.StateText == "未读").Count();
                            VisNoticeNum = NoticeNum == 0 ? "False" : "True";
                        }
                        // kdtxxs is read with the default "1". A value of "2" or "4" also prints
                        // the content under a group-specific ticket title, independent of the
                        // window decision.
                        if (GetConfigValue("kdtxxs", "1") == "2" || GetConfigValue("kdtxxs", "1") == "4")
                        {
                            BN_Utils.Services.BN_PrintService.BN_PrintHttpService _printtool = new BN_Utils.Services.BN_PrintService.BN_PrintHttpService();
                            _printtool.打印出品(IpCfgModel.Instance.ShopName, model.CONTENT, new Dictionary<string, string>(), "新会员开卡提醒");//打印会员开卡提醒
                        }
                    }
                    else if (model.GROUPTYPE == "会员状态变更")
                    {
                        // Uses the same show and print rules as the card-opening branch; only the
                        // print title differs.
                        if (GetConfigValue("new_varietyrompt_show", "0") == "1" || GetConfigValue("new_varietyrompt_show", "0") == "4")
                        {
                            isxinxi = true;
                        }
                        else if (false == SourceCollection.Where(story => story.Location == location).FirstOrDefault()
                            ?.IsOpreationing)
                        {
                            NoticeNum = SourceNotice.Where(n => n.StateText == "未读").Count();
                            VisNoticeNum = NoticeNum == 0 ? "False" : "True";
                        }
                        if (GetConfigValue("kdtxxs", "1") == "2" || GetConfigValue("kdtxxs", "1") == "4")
                        {
                            BN_Utils.Services.BN_PrintService.BN_PrintHttpService _printtool = new BN_Utils.Services.BN_PrintService.BN_PrintHttpService();
                            _printtool.打印出品(IpCfgModel.Instance.ShopName, model.CONTENT, new Dictionary<string, string>(), "会员状态更变推送");//打印会员联名卡
                        }
                    }
                    else if (model.GROUPTYPE == "会员领优惠券")
                    {
                        if (GetConfigValue("new_varietyrompt_show", "0") == "1" || GetConfigValue("new_varietyrompt_show", "0") == "4")
                        {
                            isxinxi = true;
                        }
                        else if (false == SourceCollection.Where(story => story.Location == location).FirstOrDefault()?.IsOpreationing)
                        {
                            NoticeNum = SourceNotice.Where(n => n.StateText == "未读").Count();
                            VisNoticeNum = NoticeNum == 0 ? "False" : "True";
                        }
                        if (GetConfigValue("kdtxxs", "1") == "2" || GetConfigValue("kdtxxs", "1") == "4")
                        {
                            BN_Utils.Services.BN_PrintService.BN_PrintHttpService _printtool = new BN_Utils.Services.BN_PrintService.BN_PrintHttpService();
                            _printtool.打印出品(IpCfgModel.Instance.ShopName, model.CONTENT, new Dictionary<string, string>(), "会员领取优惠券推送"); //打印会员用券提醒
                        }
                    }
                    else if (model.GROUPTYPE == "会员绑定解绑")
                    {
                        if (GetConfigValue("new_varietyrompt_show", "0") == "1" || GetConfigValue("new_varietyrompt_show", "0") == "4")
                        {
                            isxinxi = true;
                        }
                        else if (false == SourceCollection.Where(story => story.Location == location).FirstOrDefault()?.IsOpreationing)
                        {
                            NoticeNum = SourceNotice.Where(n => n.StateText == "未读").Count();
                            VisNoticeNum = NoticeNum == 0 ? "False" : "True";
                        }
                        if (GetConfigValue("kdtxxs", "1") == "2" || GetConfigValue("kdtxxs", "1") == "4")
                        {
                            BN_Utils.Services.BN_PrintService.BN_PrintHttpService _printtool = new BN_Utils.Services.BN_PrintService.BN_PrintHttpService();
                            _printtool.打印出品(IpCfgModel.Instance.ShopName, model.CONTENT, new Dictionary<string, string>(), "会员绑定解绑推送"); //打印会员用券提醒

                        }
                    }
                    else if (model.GROUPTYPE == "会员充值提醒")
                    {
                        if (GetConfigValue("new_varietyrompt_show", "0") == "1" || GetConfigValue("new_varietyrompt_show", "0") == "4")
                        {
                            isxinxi = true;
                        }
                        else if (false == SourceCollection.Where(story => story.Location == location).FirstOrDefault()?.IsOpreationing)
                        {
                            NoticeNum = SourceNotice.Where(n => n.StateText == "未读").Count();
                            VisNoticeNum = NoticeNum == 0 ? "False" : "True";
                        }
                        if (GetConfigValue("kdtxxs", "1") == "2" || GetConfigValue("kdtxxs", "1") == "4")
                        {
                            BN_Utils.Services.BN_PrintService.BN_PrintHttpService _printtool = new BN_Utils.Services.BN_PrintService.BN_PrintHttpService();
                            _printtool.打印出品(IpCfgModel.Instance.ShopName, model.CONTENT, new Dictionary<string, string>(), "会员充值提醒"); //打印会员用券提醒
                        }
                    }
                    else if (model.GROUPTYPE == "店小蜜电话推送" || model.GROUPTYPE == "呼叫中心电话")
                    {
                        // The phone-push branches block the calling thread for one second, then
                        // check the health endpoint from dxmdzoldurl. Only a 200 together with
                        // phoneflag "right" opens a popup titled by IMGSRCS[0] and sends ST to
                        // DaoJDTZ, so IMGSRCS must then have an element.
                        string backdxmd_zoldurl = GetConfigValue("dxmdzoldurl");
                        Thread.Sleep(1000);
                        int apihealth = BN_Utils.Utils.HttpHelpers.Health(backdxmd_zoldurl);
                        if (apihealth == 200)
                        {
                            if (GetConfigValue("phoneflag") == "right")
                            {

                                PopupOpenNewWindow(location, model.IMGSRCS[0], new Restaurant.VariousPrompt(model.ST, model.IMGSRCS[0], ""));
                                Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
                                keyValuePairs.Add("storeefffectkey", model.ST);
                                PrintService.DaoJDTZ(keyValuePairs);
                            }
                        };
                    }
                    else if (model.GROUPTYPE == "店小蜜回复推送-提醒新消息")
                    {

                        try
                        {
                            // user_id comes from LINKURLS[0], and order_id from backendOrderId in
                            // the JSON CONTENT when that key exists. Bad JSON or an empty LINKURLS
                            // lands in the catch and is logged.
                            IDictionary<string, string> a = new Dictionary<string, string>();
                            a.Add("user_id", model.LINKURLS[0]);
                            var v = JObject.Parse(model.CONTENT);
                            v.TryGetValue("backendOrderId", out JToken so);
                            if (so != null)
                                a.Add("order_id", so.Value<string>());
                            BN_PrintService.DoRestaurantMsgTips(a);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Instance.Error("macId出错", ex);
                        }
                    }
                    else if (model.GROUPTYPE == "求购酒单推送")
                    {
                        string backdxmd_zoldurl = GetConfigValue("dxmdzoldurl");
                        Thread.Sleep(1000);
                        int apihealth = BN_Utils.Utils.HttpHelpers.Health(backdxmd_zoldurl);
                        if (apihealth == 200)
                        {
                            try
                            {
                                Dictionary<string, string> hh = new Dictionary<string, string>();
                                // CONTENT must be valid JSON, or the catch logs and FS316 is not
                                // called. The dictionary sent carries only the fixed
                                // persistentTask entry.
                                var v = JObject.Parse(model.CONTENT);
                                hh.Add("persistentTask", "正在进行的求购");
                                PrintService.FS316(hh);
                            }
                            catch (Exception rex)
                            {
                                LogHelper.Instance.Error("求购酒单推送macId出错", rex);
                            }

                        };
                    }
                    else if (model.GROUPTYPE != "上下班提醒")
                    {
                        // All remaining types except "上下班提醒" refresh the unread count. "上下班提醒"
                        // goes straight to the TipsWindow step.
                        NoticeNum = SourceNotice.Where(n => n.StateText == "未读").Count();
                        VisNoticeNum = NoticeNum == 0 ? "False" : "True";
                        // These seven types suppress the TipsWindow.
                        if (model.GROUPTYPE == "营业通知" || model.GROUPTYPE == "叫号通知" || model.GROUPTYPE == "购物车订单提醒" || model.GROUPTYPE == "精准营销" || model.GROUPTYPE == "评论通知" || model.GROUPTYPE == "有新外卖订单" || model.GROUPTYPE == "外卖延时提醒")
                        {
                            isxinxi = true;
                        }
                        else if (model.GROUPTYPE == "会议助手" )
                        {
                            // "会议助手" opens the window only when new_varietyrompt_show is "2" or
                            // "3". Any other value, including the default "0", suppresses it.
                            if (GetConfigValue("new_varietyrompt_show", "0") == "2" || GetConfigValue("new_varietyrompt_show", "0") == "3")
                            {
                                isxinxi = false;
                            }
                            else
                            {
                                isxinxi = true;
                            }
                        }
                        else
                        {
                            // For every other type, a separate page tip with a fresh "cso" notice
                            // is shown when the prompt entry exists and is not operating, or when
                            // the type is one of the four listed. The TipsWindow still opens
                            // afterwards, because isxinxi stays false.
                            if (false == SourceCollection.Where(story => story.Location == location).FirstOrDefault()
                                ?.IsOpreationing
                                || model.GROUPTYPE == "到店时间" || model.GROUPTYPE == "当前时间" || model.GROUPTYPE == "账户取消" || model.GROUPTYPE == "当前外卖准备订单统计")
                            {
                                ShowNoticeTips(new Tuple<NoticeModel, List<NoticeModel>, List<NoticeModel>>(new NoticeModel()
                                {
                                    SVR_CODE = "cso",
                                    TITLE = "【蓝湾app通知】",
                                    CONTENT = model.CONTENT,
                                    CREATEDATE = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                    IMGSRCS = new ObservableCollection<string>() { },
                                    LINKURLS = new ObservableCollection<string>() { }
                                }, null, null));
                            }
                        }
                    }
                }
                else
                {
                    isxinxi = true;
                }
                if (!isxinxi)
                {
                    DispatcherHelper.RunAsync(() =>
                    {
                        // The tips key is SVR_CODE followed by CREATEDATE, looked up in
                        // BaseViewModel.TipsDictionary, which every instance shares. A missing key
                        // yields a default DictionaryEntry whose Key is null, so the model is
                        // stored and the window opens.
                        if ((from DictionaryEntry story in BaseViewModel.TipsDictionary where story.Key == model.SVR_CODE + model.CREATEDATE select story).FirstOrDefault<DictionaryEntry>().Key == null)
                        {
                            BaseViewModel.TipsDictionary.Add(model.SVR_CODE + model.CREATEDATE, model);
                            TipsWindow tipsView = new TipsWindow(model);
                            tipsView.ShowInTaskbar = false;
                            tipsView.AISYnOIPa1();
                        }
                        else
                        {
                            // An existing key with a null value is refilled and opens a window. An
                            // existing key holding a model keeps the window closed, which is how
                            // repeated notices are dropped.
                            bool flag5 = (from DictionaryEntry story in BaseViewModel.TipsDictionary where story.Key == model.SVR_CODE + model.CREATEDATE select story).FirstOrDefault<DictionaryEntry>().Value == null;
                            if (flag5)
                            {
                                BaseViewModel.TipsDictionary[model.SVR_CODE + model.CREATEDATE] = model;
                                TipsWindow tipsView = new TipsWindow(model);
                                tipsView.ShowInTaskbar = false;
                                tipsView.AISYnOIPa1();
                                LogHelper.Instance.Info("页面" + model.SVR_CODE + model.CREATEDATE + "---" + model.CONTENT);
                            }
                        }
                    });
                }
            }
            else
            {
                DispatcherHelper.RunAsync(() =>
                {
                    // Same dedupe lookup as above; only the log text differs.
                    if ((from DictionaryEntry story in BaseViewModel.TipsDictionary where story.Key == model.SVR_CODE + model.CREATEDATE select story).FirstOrDefault<DictionaryEntry>().Key == null)
                    {
                        BaseViewModel.TipsDictionary.Add(model.SVR_CODE + model.CREATEDATE, model);
                        TipsWindow tipsView = new TipsWindow(model);
                        tipsView.ShowInTaskbar = false;
                        tipsView.AISYnOIPa1();
                    }
                    else
                    {
                        bool flag5 = (from DictionaryEntry story in BaseViewModel.TipsDictionary where story.Key == model.SVR_CODE + model.CREATEDATE select story).FirstOrDefault<DictionaryEntry>().Value == null;
                        if (flag5)
                        {
                            BaseViewModel.TipsDictionary[model.SVR_CODE + model.CREATEDATE] = model;
                            TipsWindow tipsView = new TipsWindow(model);
                            tipsView.ShowInTaskbar = false;
                            tipsView.AISYnOIPa1();
                            LogHelper.Instance.Info("页面" + model.SVR_CODE + model.CREATEDATE + "---" + model.CONTENT + "22");
                        }
                    }
                });
            }

        }


        #endregion

        #region 切换其他视图
        /// <summary>
        /// 页面提示信息通知
        /// </summary>
        /// <param name="values"></param>
        void ShowNoticeTips(Tuple<NoticeModel, List<NoticeModel>, List<NoticeModel>> values)
        {
            DispatcherHelper.RunAsync(() =>
            {
                // Only Item1 is read. Any visible DateNotice is closed first.
                if (DateNotice != null && DateNotice.IsVisible)
                    DateNotice.Close();
                //推送消息通知账户id
                try
                {
                    Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
                    keyValuePairs.Add("smarkname", values.Item1.CONTENT);
                    PrintService.Putmessage(keyValuePairs);
                }
                catch (Exception hh)
                {
                    LogHelper.Instance.Error("推送消息Id出错", hh);
                }
                // NoticeNum becomes 1 or 0 from this single notice's state, replacing any count
                // computed from SourceNotice until the next recount.
                this.NoticeNum = values.Item1.StateText == "未读" ? 1 : 0;
                this.VisNoticeNum = NoticeNum == 0 ? "False" : "True";


                // The TipsView is owned by the application's main window and kept out of the
                // taskbar.
                TipsView t = new TipsView(values.Item1, TipsTypes.P2O3, MaterialDesignThemes.Wpf.PackIconKind.ArtistOutline, 0);
                t.Owner = Application.Current.MainWindow;
                t.ShowInTaskbar = false;
                t.Show();
            });
        }


        #endregion
        #region mqtt通信相关

        public void InitMqtt()
        {
            try
            {

                // When qitapinmb contains "math", it is split on "-" and fields 1 to 3 go to
                // sp_init_pin as persionid, shopid and graphid. It therefore needs at least four
                // fields: "math-p1-s1-g1" passes p1, s1 and g1. The stored value is then rewritten
                // with "math" replaced by "math2".
                var save = GetConfigValue("qitapinmb");
                if (save.Contains("math"))
                {
                    var apid = save.Split('-');
                    baa00Service.ExecStoreProduce(new Dictionary<string, Tuple<object, System.Data.DbType>>() { { "persionid", new Tuple<object, System.Data.DbType>(apid[1], System.Data.DbType.String) },
                                { "shopid", new Tuple<object, System.Data.DbType>(apid[2], System.Data.DbType.String) },
                                { "graphid", new Tuple<object, System.Data.DbType>(apid[3], System.Data.DbType.String) } }, "sp_init_pin");
                    var savd = save.Replace("math", "math2");
                    EditZbConfig("qitapinmb", savd);
                }
            }
            catch (Exception jh)
            {
                // Errors from the stored procedure or the config write are logged, and the payload
                // table is still initialised below.
                LogHelper.Instance.Error(jh.StackTrace, jh);
            }
            // InitPayLoad runs on a background task through taskrun, so some keys may not exist
            // yet when the first MQTT messages arrive.
            taskrun(() =>
            {
                InitPayLoad();
            });
        }



        /// <summary>
        /// 处理mqtt消息
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="payload"></param>
        public void MqttExecute(string topic, string payload)
        {
            // Runs on a background task. lx is the topic from "BNManagerProject/View" onward, so
            // "x/y/BNManagerProject/View/Board/FetchMealView" gives
            // "BNManagerProject/View/Board/FetchMealView"; a topic without that text makes
            // Substring throw on that task.
            taskrun(() =>
            {
                string lx = topic.Substring(topic.IndexOf("BNManagerProject/View"));
                var gid = GetConfigValue("qitapinmb");
                if (gid.Contains("math"))
                {
                    // With a "math" setting, the part from its first "-" must appear in the topic,
                    // so "math2-p1-s1-g1" needs "-p1-s1-g1". A matching init topic is stored and
                    // pushed without the menu, key and check tests below.
                    if (topic.Contains(gid.Substring(gid.IndexOf("-"))))
                    {
                        if (topic.Contains("init/BNManagerProject/View"))
                        {
                            UpdateMqttPayLoadAndSyncUI(lx, payload);
                            return;
                        }
                    }
                }

                // Otherwise the slash path becomes a dotted Location, and a topic with no matching
                // menu entry is dropped.
                var viewLocation = lx.Replace("/", ".");
                if (SourceCollection.Where(d => d.Location == viewLocation).ToList().Count == 0)
                {
                    return;
                }
                // The payload is applied only when lx is already a key in MqttPayLoad and
                // MqttUDordtcheck with "Update" approves it.
                if (PayLoadIsContainsKey(lx) && MqttUDordtcheck("Update", lx, payload))
                {
                    LogHelper.Instance.Info("消息模块匹配 " + topic + " " + payload);
                    UpdateMqttPayLoadAndSyncUI(lx, payload);


                }



            });
        }

        /// <summary>
        /// 更新mqtt中的消息并且通知到前台相应视图
        /// </summary>
        /// <param name="keyViewPath"></param>
        /// <param name="payload"></param>
        void UpdateMqttPayLoadAndSyncUI(string keyViewPath, string payload)
        {
            var viewLocation = keyViewPath.Replace("/", ".");
            // Every entry with the matching Location is processed, so duplicate Locations each
            // trigger a merge and a refresh.
            foreach (var value in SourceCollection)
            {
                if (value.Location == viewLocation)
                {

                    // A stored non-empty payload is merged key by key with the new one. Stored
                    // {"a":1,"b":2} plus new {"b":3,"c":4} gives {"a":1,"b":3,"c":4}, keeping keys
                    // the new payload omits. Both must be JSON objects, or JObject.Parse throws.
                    if (MqttPayLoad.ContainsKey(keyViewPath) && !string.IsNullOrEmpty(MqttPayLoad[keyViewPath]))
                    {
                        JObject newPayload = JObject.Parse(payload);
                        JObject storedPayload = JObject.Parse(MqttPayLoad[keyViewPath]);

                        foreach (var a in newPayload)
                        {
                            if (storedPayload.ContainsKey(a.Key))
                            {
                                storedPayload[a.Key] = a.Value;
                            }
                            else
                                storedPayload.Add(a.Key, a.Value);
                        }

                        MqttPayLoad[keyViewPath] = JsonConvert.SerializeObject(storedPayload);

                    }
                    else
                    {
                        // With no stored value, the raw payload is stored as is; the indexer adds
                        // the key if it is missing.
                        MqttPayLoad[keyViewPath] = payload;
                    }


                    // MqttUDordtcheck receives "UReturn" and the incoming payload, not the merged
                    // one, before the view is refreshed.
                    MqttUDordtcheck("UReturn", keyViewPath, payload);
                    protectsubview(value);
                }
            }
        }
        #endregion

        #region 页面的方法
        /// <summary>
        /// 目标视图刷新
        /// 视图不是当前视图时，不刷新。目标视图打印时，不刷新
        /// </summary>
        /// <param name="value"></param>
        void protectsubview(ToolBarViewModel value)
        {
            // Entries without a SecondaryViewModel are neither refreshed nor flagged.
            if (value.SecondaryViewModel != null)
            {
                // A selected entry that is not operating is refreshed at once, along with the
                // current self-place. Otherwise IsMqttUpdate is set and the refresh is left
                // pending.
                if (value.IsSelected && !value.IsOpreationing)
                {
                    DispatcherHelper.RunAsync(() =>
                    {
                        value.SecondaryViewModel.WangLuoTongYiYanzheng(value, value.SecondaryViewModel);
                        // SelectSelfPlace reads from the currently selected menu entry, so it must
                        // be non-null when this runs.
                        SelectSelfPlace.MQttUpdateSelfPlace();
                    });

                }
                else
                {
                    value.IsMqttUpdate = true;
                }

            }
        }
        #endregion
        #region Mqtt方法

        /// <summary>
        /// 判断需求的topic是否存储在MqttPayLoad中
        /// </summary>
        /// <param name="topic"></param>
        /// <returns></returns>
        bool PayLoadIsContainsKey(string topic)
        {
            return MqttPayLoad.ContainsKey(topic);
        }
        #endregion

        #region 自动更新
        /// <summary>
        /// 软件自动更新
        /// </summary>
        /// <param name="verModel"></param>
        public void DownloadUpdateFile(VersionModel verModel)
        {
            // Starts the same check-and-download sequence the three-minute timer runs.
            UpdateVersion();
        }

        void UpdateVersion()
        {
            // The version lookup runs on a background task. The continuation reads Result and
            // reports a failure when the model is null or msg is "访问失败".
            var task = taskrun<VersionModel>(() =>
            {
                return BNVersionHelper.OnCheckAppVersion();
            });
            task.ContinueWith((data) =>
            {
                var verModel = data.Result;
                if (verModel == null || verModel.msg == "访问失败")
                {
                    UpdateStatus = "获取版本信息失败";
                    return;
                }
                // A model without a version stops without changing the status.
                if (verModel == null || verModel.version == null) return;
                // Only a Compare result of 1 starts an update; any other result leaves the status
                // untouched.
                var V_can = Compare(verModel.version, Version);
                if (V_can == 1)
                {
                    // isUpdating is set before the download so DownloadUpdateFile2 writes the
                    // file. The version fields are copied into a new VersionModel.
                    isUpdating = true;
                    UpdateStatus = "有更新版本，请耐心等待，切勿进行其他操作";
                    VersionModel verModelz = new VersionModel();
                    verModelz.version = verModel.version;
                    verModelz.msg = verModel.msg;
                    verModelz.msgdetaile = verModel.msgdetaile;
                    verModelz.oldexe = verModel.oldexe;
                    verModelz.exefile = verModel.exefile;
                    verModelz.exefilemd5 = verModel.exefilemd5;
                    DownloadUpdateFile2(verModelz);
                }
            });

        }
        /// <summary>
        /// 软件自动更新
        /// </summary>
        /// <param name="verModel"></param>
        public async void DownloadUpdateFile2(VersionModel verModel)
        {

            // As an async void method, callers cannot await it. An exception after the first await
            // is raised on the synchronization context rather than returned to UpdateVersion.
            var zoldMeg = ShopCommonController.ys;
            var updatepath = $"SAAS/File/Update";
            var dom = new FormUrlEncodedContent(new Dictionary<string, string>() { { "path", updatepath } });
            // The service health check must return 200 before anything is created or downloaded.
            // On any other result, a server message is shown only while isUpdating is true.
            int apihealth = await baa00Service.UKisuseable();
            if (apihealth == 200)
            {
                // CreateDirectory returns the existing "tempupdatefile" directory if there is one,
                // relative to the working directory.
                var disripth = Directory.CreateDirectory("tempupdatefile");
                // The package is requested by a form post carrying path. A non-200 Code sets the
                // download failure status.
                var resjson = await HttpHelpers.HttpPostToObject($"{zoldMeg}:8090/GetFileUpdate2", dom, time: 60000);
                if (resjson.Code == 200)
                {
                    if (isUpdating)
                    {
                        using (var stream = await resjson.Content.ReadAsStreamAsync())
                        {
                            // The file name is the last "/" segment of exefile, so "pkg/v/app.exe"
                            // gives "app.exe". FileMode.Create overwrites an earlier copy.
                            using (var streamfile = new FileStream(disripth.FullName + "\\" + verModel.exefile.Split('/').LastOrDefault(), FileMode.Create))
                            {
                                // 8 × 1024 × 1024 = 8,388,608 bytes per read. Each pass writes
                                // exactly h0 bytes, and the loop stops when ReadAsync returns 0 at
                                // the end of the stream.
                                var buffer = new byte[8 * 1024 * 1024];//8MB一段
                                int h0 = 0;
                                while (true)
                                {

                                    h0 = await stream.ReadAsync(buffer, 0, buffer.Length);
                                    if (h0 == 0)
                                        break;
                                    streamfile.Write(buffer, 0, h0);
                                }
                            }
                        }
                        string h2 = AfterRootNodeStr(disripth.FullName + "\\" + verModel.exefile.Split('/').LastOrDefault());
                        string r2 = WFileHelper.Md5Hash(h2);
                        // The MD5 of the written file is compared with exefilemd5 as strings, so
                        // the case must match. On a match it overwrites "wfo.exe" in the working
                        // directory; otherwise both hashes and the path go into the status.
                        if (r2 == verModel.exefilemd5)
                        {
                            File.Copy(AfterRootNodeStr(disripth.FullName + "\\" + verModel.exefile.Split('/').LastOrDefault()), "wfo.exe", true);
                            UpdateStatus = "更新完成，请点击忽略本次更新或立即更新";
                        }
                        else
                        {
                            UpdateStatus = "更新失败，更新包签名为" + r2 + "  " + h2 + "更新签名为" + verModel.exefilemd5;
                        }
                    }
                }
                else
                {
                    UpdateStatus = "更新下载失败";
                }
            }
            else
            {
                if (isUpdating)
                    UpdateStatus = "请检查服务器连接";
            }
        }
        #endregion
        public bool isUpdating
        {
            get { return _isupdating; }
            // Unlike IsNetAccess, every set raises a notification, even when the value is
            // unchanged.
            set
            {
                _isupdating = value;
                base.NotifyPropertyChanged("isUpdating");
            }
        }
    }
}

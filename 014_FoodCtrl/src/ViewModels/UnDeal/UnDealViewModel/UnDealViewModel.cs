/*
 * Keeps two bound lists of unhandled items, table orders and service calls, and reloads them from
 * IFoodCtrlService whenever an MQTT message arrives or a bulk action finishes. MqttExecute parses
 * each payload on the order topic as XML and reads its inner topic. For "my_order" or "coss_call"
 * it stores the raw payload and passes DataVoiceList to OrderCallProcessHelper, then reloads both
 * lists. The bulk-complete commands send one completion request per listed item and reload once
 * all have answered. InitMqtt creates, recreates or disconnects the MQTT connection from
 * configuration, and on first success starts a one-second timer that copies MasterViewModel's
 * IsRefresh into LoadIsFinish.
 */
using BN_Base.Commands;
using FoodCtrl.Utils;
using BN_Base.ViewModels;
using FoodCtrl.IServices;
using FoodCtrl.ViewModels.UnDeal;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using MaterialDesignThemes.Wpf;
using BN_Utils.Utils;
using System.Collections.ObjectModel;
using System.Windows;
using System.Xml;
using System.Timers;

namespace FoodCtrl.ViewModels.UnDeal
{
    //新点餐列表viewmodel
    public class UnDealViewModel : BaseViewModel, IMqttFuncInterface
    {
        #region ==================属性=====================
        /// <summary>
        /// 隐藏按钮text
        /// </summary>
        private string _IsShowGoods;
        /// <summary>
        /// The setter raises no change notification, so a bound view sees a new value only when it
        /// reads the property again.
        /// </summary>
        public string IsShowGoods
        {
            get { return _IsShowGoods; }
            set
            {
                _IsShowGoods = value;
            }
        }

        /// <summary>
        /// 隐藏按钮text
        /// </summary>
        private string _IsShowSerivces;
        public string IsShowSerivces
        {
            get { return _IsShowSerivces; }
            set
            {
                _IsShowSerivces = value;
            }
        }


        /// <summary>
        /// 呼叫按钮是否显示
        /// </summary>
        private string _IsVisCall;
        public string IsVisCall
        {
            get { return _IsVisCall; }
            set
            {
                _IsVisCall = value;
            }
        }

        /// <summary>
        /// 餐桌按钮是否显示
        /// </summary>
        private string _IsVisOrder;
        public string IsVisOrder
        {
            get { return _IsVisOrder; }
            set
            {
                _IsVisOrder = value;
            }
        }


        /// <summary>
        /// 餐桌区域是否选中
        /// </summary>
        private bool _IsCheckedOrder = true;
        /// <summary>
        /// Starts as true and raises change notification on every set; OnClickHiddingOrder flips it
        /// to show or hide the table area.
        /// </summary>
        public bool IsCheckedOrder
        {
            get { return _IsCheckedOrder; }
            set {  _IsCheckedOrder = value; RaisePropertyChanged(); }
        }


        /// <summary>
        /// 呼叫区域是否选中
        /// </summary>
        private bool _IsCheckedCall = true;
        /// <summary>
        /// Starts as true and is flipped by OnClickHiddingCall; each set raises change notification
        /// for the call area.
        /// </summary>
        public bool IsCheckedCall
        {
            get { return _IsCheckedCall; }
            set {  _IsCheckedCall = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// 就餐区域未出餐列表
        /// </summary>
        private ObservableCollection<RoomOrderViewModel> sourceRoomOrderList;
        /// <summary>
        /// UpdateUnDealOrderList replaces the whole collection rather than editing it, so the
        /// setter's notification is what makes the view rebind to the new list.
        /// </summary>
        public ObservableCollection<RoomOrderViewModel> SourceRoomOrderList
        {
            get { return sourceRoomOrderList; }
            set
            {
                sourceRoomOrderList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 就餐区域未处理的呼叫列表
        /// </summary>
        private ObservableCollection<RoomCallViewModel> sourceRoomCallList;
        /// <summary>
        /// Replaced as a whole by UpdateUnDealCallList; OnFinishAllCall reads its Count and items
        /// to build the completion requests.
        /// </summary>
        public ObservableCollection<RoomCallViewModel> SourceRoomCallList
        {
            get { return sourceRoomCallList; }
            set
            {
                sourceRoomCallList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 刷新状态定时器
        /// </summary>
        private static Timer _aTimer;
        /// <summary>
        /// Static, so one timer slot is shared by every instance; StartUpDateTimer assigns a new
        /// timer and StopTimer stops and clears it.
        /// </summary>
        public static Timer aTimer
        {
            get { return _aTimer; }
            set { _aTimer = value; }
        }

        /// <summary>
        /// 订单类别
        /// </summary>
        private string _MqttPayLoadOrder;
        /// <summary>
        /// Holds the raw XML of the last message whose inner topic was "my_order"; MqttExecute sets
        /// it before calling OrderCallProcessHelper.OrderProcess.
        /// </summary>
        public string MqttPayLoadOrder
        {
            get { return _MqttPayLoadOrder; }
            set { _MqttPayLoadOrder = value; }
        }

        /// <summary>
        /// 呼叫类别
        /// </summary>
        private string _MqttPayLoadCall;
        /// <summary>
        /// Holds the raw XML of the last "coss_call" message; it is set just before
        /// OrderCallProcessHelper.CallProcess runs.
        /// </summary>
        public string MqttPayLoadCall
        {
            get { return _MqttPayLoadCall; }
            set { _MqttPayLoadCall = value; }
        }


        /// <summary>
        /// 是否在等待数据返回
        /// </summary>
        private bool _IsMqttRunning = true;
        public bool IsMqttRunning
        {
            get { return _IsMqttRunning; }
            set { _IsMqttRunning = value; }
        }

        /// <summary>
        /// MQTT相关
        /// </summary>
        private MqttNetApi _MqttInstance;
        /// <summary>
        /// InitMqtt passes the backing field _MqttInstance as the out argument to
        /// MqttNetApi.CreateInstance, because a property cannot be passed by out.
        /// </summary>
        private MqttNetApi MqttInstance
        {
            get { return _MqttInstance; }
            set { _MqttInstance = value; }
        }



        /// <summary>
        /// 消息队列
        /// </summary>
        private ConcurrentQueue<System.Collections.Generic.Dictionary<string, object>> _DataVoiceList;
        /// <summary>
        /// A ConcurrentQueue, so items can be enqueued and dequeued from different threads without
        /// extra locking; MqttExecute hands it to OrderCallProcessHelper.
        /// </summary>
        public ConcurrentQueue<System.Collections.Generic.Dictionary<string, object>> DataVoiceList
        {
            get { return _DataVoiceList; }
            set { _DataVoiceList = value; }
        }

        /// <summary>
        /// 依赖注入服务
        /// </summary>
        public IFoodCtrlService foodCtrlService { get; set; }

        /// <summary>
        /// 相关命令
        /// </summary>
        public DelegateCommand OnClickHiddingOrderCommand { get; set; }
        public DelegateCommand OnClickHiddingCallCommand { get; set; }
        public DelegateCommand OnFinishAllOrderCommand { get; set; }
        public DelegateCommand OnFinishAllCallCommand { get; set; }


        /// <summary>
        /// 静态属性以供调用
        /// </summary>
        internal static UnDealViewModel instance;

        /// <summary>
        /// 最近一次取得的未处理数据
        /// </summary>
        public Models.UnDealModel model { get; } = new Models.UnDealModel();

        /// <summary>
        /// 提示消息
        /// </summary>
        private SnackbarMessageQueue messageQueue;
        /// <summary>
        /// Created on first access and reused afterwards; DealServe posts its result message here.
        /// </summary>
        public SnackbarMessageQueue MessageQueue => messageQueue ?? (messageQueue = new SnackbarMessageQueue());

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public UnDealViewModel()
        {
            // Each command runs the matching handler method below.
            OnClickHiddingOrderCommand = new DelegateCommand(OnClickHiddingOrder);
            OnClickHiddingCallCommand = new DelegateCommand(OnClickHiddingCall);
            OnFinishAllOrderCommand = new DelegateCommand(OnFinishAllOrder);
            OnFinishAllCallCommand = new DelegateCommand(OnFinishAllCall);
            // Every construction overwrites the static instance, so it refers to the most recently
            // created view model.
            instance = this;
            // The service is created here, replacing any value assigned to foodCtrlService
            // earlier.
            foodCtrlService = new IServices.FoodCtrlService.FoodCtrlService();
            DataVoiceList = new ConcurrentQueue<Dictionary<string, object>>();
        }

        #region =================== 命令 ======================

        /// <summary>
        /// 隐藏餐桌区域
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickHiddingOrder(object obj)
        {
            //试图修改强行刷新界面
            IsCheckedOrder = !IsCheckedOrder;
        }

        /// <summary>
        /// 隐藏呼叫区域
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickHiddingCall(object obj)
        {
            //试图修改强行刷新界面
            IsCheckedCall = !IsCheckedCall;
        }

        /// <summary>
        /// 全部完成
        /// </summary>
        /// <param name="obj"></param>
        public async void OnFinishAllOrder(object obj)
        {
            // Counts items as they are visited so that only the last request is sent with state
            // "1".
            int countOrder = 0;
            var DialogResult = MessageBox.Show("确定完成全部餐桌吗", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question);
            //点击确认执行
            if (DialogResult == MessageBoxResult.OK)
            {
                List<Task<Dictionary<string, object>>> listTask = new List<Task<Dictionary<string, object>>>();
                foreach (var item in SourceRoomOrderList)
                {
                    countOrder++;
                    // With three orders the states sent are "0", "0", "1".
                    string state = countOrder < SourceRoomOrderList.Count ? "0" : "1";
                    // Each request is started without being awaited, so all of them run at the
                    // same time.
                    listTask.Add(foodCtrlService.CompleteOrder(item.ModelOrderInfo.Id, state, false));
                }
                // The list is reloaded only after every completion request has answered.
                await Task.WhenAll(listTask);
                // The reload runs on a thread-pool thread, so the SourceRoomOrderList setter
                // raises its notification from that thread.
                await Task.Run(() => { UpdateUnDealOrderList(); });
            }
        }

        /// <summary>
        /// 全部完成
        /// </summary>
        /// <param name="obj"></param>
        public async void OnFinishAllCall(object obj)
        {
            int countCall = 0;
            var DialogResult = MessageBox.Show("确定完成全部呼叫吗", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question);
            //点击确认执行
            if (DialogResult == MessageBoxResult.OK)
            {
                List<Task<Dictionary<string, object>>> listTask = new List<Task<Dictionary<string, object>>>();
                foreach (var item in SourceRoomCallList)
                {
                    countCall++;
                    // Same numbering as for orders: with two calls the states are "0" then "1".
                    string state = countCall < SourceRoomCallList.Count ? "0" : "1";
                    listTask.Add(foodCtrlService.CompleteCall(item.Id, state, false));
                }
                await Task.WhenAll(listTask);
                // Reloads the call list on a thread-pool thread once all completion requests have
                // finished.
                await Task.Run(() => { UpdateUnDealCallList(); });
            }

        }

        /// <summary>
        /// 更新餐桌
        /// </summary>
        public void UpdateUnDealOrderList()
        {
            ObservableCollection<RoomOrderViewModel> list = new ObservableCollection<RoomOrderViewModel>();
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic = this.foodCtrlService.GetRoomOrderListUnCompleted();
            // Any state other than "200" leaves list as the empty collection created above, so a
            // failed fetch clears the displayed orders.
            if (dic["state"].Equals("200"))
            {
                // On success the service's "data" entry must be an
                // ObservableCollection<RoomOrderViewModel>; otherwise this cast throws
                // InvalidCastException.
                list = (ObservableCollection<RoomOrderViewModel>)dic["data"];
            }
            SourceRoomOrderList = list;
        }
        /// <summary>
        /// 更新呼叫
        /// </summary>
        public void UpdateUnDealCallList()
        {
            ObservableCollection<RoomCallViewModel> list = new ObservableCollection<RoomCallViewModel>();
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic = this.foodCtrlService.GetRoomCallListUnCompleted();
            // Same rule as for orders: any state other than "200" shows an empty call list.
            if (dic["state"].Equals("200"))
            {
                list = (ObservableCollection<RoomCallViewModel>)dic["data"];
            }

            SourceRoomCallList = list;
        }

        /// <summary>
        /// 菜上齐功能
        /// </summary>
        /// <param name="orderList"></param>
        public async Task DealServe(List<Object> orderList)
        {

            //重新检索新的对象
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // Fetches the current uncompleted orders so that only orders still present on the
            // server are completed, not stale copies from the caller.
            dic = this.foodCtrlService.GetRoomOrderListUnCompleted();

            if (dic["state"].Equals("200"))
            {
                ObservableCollection<RoomOrderViewModel> orderList2 = (ObservableCollection<RoomOrderViewModel>)dic["data"];
                if (orderList2 != null)
                {
                    List<Task<Dictionary<string, object>>> listTask = new List<Task<Dictionary<string, object>>>();
                    //巡查是否存在于最新的list
                    foreach (var item2 in orderList2)
                    {
                        // Only fresh orders whose State is "0" are considered; orders with a null
                        // or other State are skipped.
                        if (item2.State != null && item2.State.Equals("0"))
                        {
                            // Each element of orderList is cast to RoomOrderViewModel by the
                            // foreach, so any other element type throws InvalidCastException.
                            foreach (RoomOrderViewModel item in orderList)
                            {
                                if (item2.Id.Equals(item.Id))
                                {
                                    // The state sent follows the freshly fetched IsAllReady: "1"
                                    // when every dish is ready, otherwise "0".
                                    string state = item2.IsAllReady ? "1" : "0";
                                    listTask.Add(this.foodCtrlService.CompleteOrder(item.Id, state, false));
                                }
                            }
                        }
                    }
                    //送餐请求答复后刷新餐桌列表
                    await Task.WhenAll(listTask);
                    // This reload runs only when the fetch succeeded; the snackbar message below
                    // is queued in every case.
                    UpdateUnDealOrderList();
                }
            }


            //提示处理结果
            this.MessageQueue.Enqueue("菜上齐已处理");
        }

        /// <summary>
        /// mqtt的执行
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="payload"></param>
        public void MqttExecute(string topic, string payload)
        {
            //解析xml
            if (topic.Equals(MqttInstance.TopicOrderPub))
            {
                // Only payloads on TopicOrderPub are handled; messages on any other topic are
                // ignored.
                string xmlDocumentStr = payload;
                XmlDocument xmlDocument = new XmlDocument();
                // With a null resolver, DTDs and external entities named in the payload are not
                // fetched.
                xmlDocument.XmlResolver = null;
                // A malformed payload makes LoadXml throw XmlException, and nothing in this method
                // catches it.
                xmlDocument.LoadXml(xmlDocumentStr);
                MqttXmlDocumentHelper helper = new MqttXmlDocumentHelper(xmlDocument);
                Dictionary<string, object> eventDictionary = helper.GetEventDictionary();
                string xml_topic = helper.GetElementInnerText("topic", eventDictionary);
                // A payload without an inner topic changes nothing. Any other inner topic still
                // reloads both lists below.
                if (xml_topic != null)
                {
                    if (xml_topic.Equals("my_order"))
                    {
                        MqttPayLoadOrder = xmlDocumentStr;//!!重要
                        OrderCallProcessHelper.OrderProcess(this.DataVoiceList);
                    }
                    else if (xml_topic.Equals("coss_call"))
                    {
                        MqttPayLoadCall = xmlDocumentStr;//!!重要
                        OrderCallProcessHelper.CallProcess(this.DataVoiceList);
                    }
                    // When a dispatcher exists, the reload is queued to the UI thread and this
                    // method returns at once. Otherwise both lists are reloaded synchronously on
                    // the calling thread.
                    if (Application.Current.Dispatcher != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            UpdateUnDealOrderList();
                            UpdateUnDealCallList();
                        }));
                    }
                    else
                    {
                        UpdateUnDealOrderList();
                        UpdateUnDealCallList();
                    }
                }
            }
        }

        /// <summary>
        /// 检查时间用于判断网络请求超时
        /// </summary>
        private void StartUpDateTimer()
        {
            // A new timer is created on every call. Its Elapsed event runs on a thread-pool
            // thread, since no SynchronizingObject is set.
            aTimer = new Timer();
            aTimer.Elapsed += OnTimedEvent;
            //1s走一次
            aTimer.Interval = 1000;
            // Enabling starts the timer, and because AutoReset defaults to true it fires every
            // 1000 ms until stopped.
            aTimer.Enabled = true;

        }
        public void StopTimer()
        {
            if (aTimer != null)
            {
                // Stopped and then set to null, so a later StartUpDateTimer call builds a fresh
                // timer.
                aTimer.Stop();
                aTimer = null;
            }
        }


        /// <summary>
        /// 因为数据库满足不了而采用定时器
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            // Each tick writes LoadIsFinish as "1" when IsRefresh is true and "0" when it is
            // false; nothing happens while _MasterVM is null.
            if (MasterViewModel._MasterVM != null)
            {
                if (MasterViewModel._MasterVM.IsRefresh == true)
                {
                    MasterViewModel._MasterVM.LoadIsFinish = "1";
                }

                if (MasterViewModel._MasterVM.IsRefresh == false)
                {
                    MasterViewModel._MasterVM.LoadIsFinish = "0";
                }
            }

        }


        /// <summary>
        /// 初始化mqtt
        /// </summary>
        /// <param name="message"></param>
        private void InitMqttExecuted(string message, bool isQuit = false)
        {
            // Shows the connection error as a modal warning, which blocks the calling thread until
            // it is dismissed.
            MessageBox.Show("联机失败\n" + message, "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// mqtt初始化控制
        /// </summary>
        public void InitMqtt()
        {
            // A config value of "1" enables MQTT; any other value goes to the else branch, which
            // disconnects.
            if (ConfigHelper.GetIsTxOrder().Equals("1"))
            {
                IsMqttRunning = true;
                if (MqttInstance == null)
                {
                    // CreateInstance returns an error text, empty on success. The timer is started
                    // only after this first successful creation.
                    string error = MqttNetApi.CreateInstance(this, out _MqttInstance);
                    if (!string.IsNullOrEmpty(error))
                    {
                        InitMqttExecuted(error);
                    }
                    else
                    {
                        StartUpDateTimer();
                    }
                    return;
                }

                string ip;
                int port;

                ip = WriteLogHelper.GetIPConfig();
                // An empty User_NetworkPlanA gives port 0, and "1883" gives 1883. A non-numeric
                // value makes Int32.Parse throw FormatException, which is not caught here.
                port = !foodCtrlService.User_NetworkPlanA.Equals("") ? Int32.Parse(foodCtrlService.User_NetworkPlanA) : 0;
                // If the primary address differs, the new address is saved, the old connection is
                // dropped and a new instance is created; the IPB check below is then skipped.
                if (MqttInstance.IP != ip || MqttInstance.Port != port)
                {
                    try
                    {
                        WriteLogHelper.WriteIPConfig(ip, port);
                        MqttInstance.Disconnect();
                        string error = MqttNetApi.CreateInstance(this, out _MqttInstance);
                        if (!string.IsNullOrEmpty(error))
                        {
                            InitMqttExecuted(error);
                        }
                    }
                    catch (Exception ex)
                    {
                        InitMqttExecuted(ex.Message.ToString());
                    }
                    return;
                }

                // Compared against the second address pair; a mismatch recreates the connection
                // without saving the config.
                if (MqttInstance.IPB != ip || MqttInstance.PortB != port)
                {
                    try
                    {
                        MqttInstance.Disconnect();
                        string error = MqttNetApi.CreateInstance(this, out _MqttInstance);
                        if (!string.IsNullOrEmpty(error))
                        {
                            InitMqttExecuted(error);
                        }
                    }
                    catch (Exception ex)
                    {
                        InitMqttExecuted(ex.Message.ToString());
                    }
                }
            }
            else
            {
                try
                {
                    // When MqttInstance is null or Disconnect fails, the empty catch swallows the
                    // exception.
                    MqttInstance.Disconnect();
                }
                catch
                {

                }
            }
        }

        #endregion
    }
}

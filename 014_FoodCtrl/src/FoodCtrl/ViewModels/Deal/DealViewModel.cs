/*
 * Drives the deal panel: it asks the food-control service for orders in the NewAdd state, groups
 * them by room number into RoomDealOrderViewModel items, each holding one OrderDetailViewModel per
 * order, and exposes a count string. It also keeps a collapsible panel width and listens on a
 * shared MQTT client, appending every received payload to a text log and mirroring the
 * subscription status into IsMqttRunning.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils;
using FoodCtrl.IServices;
using FoodCtrl.Models;

namespace FoodCtrl.ViewModels.Deal
{
    public class DealViewModel : BaseViewModel, IMqttFuncInterface
    {
        private int _width;

        public int Width
        {
            get { return _width; }
            set { _width = value; RaisePropertyChanged(); }
        }


        private ObservableCollection<RoomDealOrderViewModel> _sourceRoomDealList;

        public ObservableCollection<RoomDealOrderViewModel> SourceRoomDealList
        {
            get { return _sourceRoomDealList; }
            set { _sourceRoomDealList = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Width restored by the hide command; as a plain field, changing it raises no
        /// notification.
        /// </summary>
        public int DefaultWidth = 240;

        private string _TotalCount;
        public string TotalCount
        {
            get { return _TotalCount; }
            set
            {
                _TotalCount = value;
                RaisePropertyChanged();
            }
        }

        private string _mqttPayLoad;

        /// <summary>
        /// Mqtt播报数据
        /// </summary>
        public string MqttPayLoad
        {
            get { return _mqttPayLoad; }
            set
            {
                _mqttPayLoad = value;
                RaisePropertyChanged();
            }
        }

        private bool _isMqttRunning = true;

        /// <summary>
        /// Mqtt连接是否有效
        /// </summary>
        public bool IsMqttRunning
        {
            get { return _isMqttRunning; }
            set
            {
                _isMqttRunning = value;
                RaisePropertyChanged();
            }
        }

        private MqttNetApi _mqttNetClient;

        private MqttNetApi MqttNetClient
        {
            get { return _mqttNetClient; }
            set { _mqttNetClient = value; }
        }

        private IFoodCtrlService _FoodCtrlService;

        public IFoodCtrlService foodCtrlService
        {
            get { return _FoodCtrlService; }
            set { _FoodCtrlService = value; }
        }

        private DelegateCommand _OnClickHiddingDealCommand;

        public DelegateCommand OnClickHiddingDealCommand
        {
            get
            {
                if (_OnClickHiddingDealCommand == null)
                {
                    // A width of 0 becomes DefaultWidth (240), and any other width, e.g. 240 or
                    // 180, becomes 0.
                    _OnClickHiddingDealCommand = new DelegateCommand(o => Width = Width == 0 ? DefaultWidth : 0);
                }
                return _OnClickHiddingDealCommand;
            }
            set { _OnClickHiddingDealCommand = value; }
        }

        public DealViewModel()
        {
            foodCtrlService = new IServices.FoodCtrlService.FoodCtrlService();
            InitMqtt();
        }

        public void GetDealCount()
        {
            // Queries only the count, so SourceRoomDealList is left untouched.
            TotalCount = foodCtrlService.GetDataCountByState(Models.OrderState.NewAdd).ToString();
        }


        /// <summary>
        /// 更新Deal页面List
        /// </summary>
        public async Task UpdateDealList()
        {
            var orderList = await foodCtrlService.GetOrdersByState(Models.OrderState.NewAdd);
            // Counts orders, not rooms; details are then filled one order at a time, each awaited
            // before the next.
            TotalCount = orderList.Count.ToString();

            foreach (var item in orderList)
            {
                await foodCtrlService.FillOrderWithDetail(item);
            }

            //按房间号分组返回的组合集合Enumerable.Grouping<string, DealOrderModel>
            var groupingList = orderList.GroupBy(o => o.RoomNo);

            List<RoomDealOrderViewModel> roomDealList = new List<RoomDealOrderViewModel>();

            //遍历每一组数据
            foreach (var groupOrderList in groupingList)
            {
                //每个房间的订单
                RoomDealOrderViewModel room = new RoomDealOrderViewModel();

                room.SourceOrderList = new ObservableCollection<OrderDetailViewModel>();                    

                //遍历一个房间的数据
                foreach (var order in groupOrderList.ToList())
                {
                    var vm = new OrderDetailViewModel(order);

                    room.RoomNo = groupOrderList.Key;

                    // Overwritten for every order in the group, so the room ends with the
                    // ServeTime of the group's last order.
                    room.ServeTime = order.ServeTime;

                    room.SourceOrderList.Add(vm);

                }

                roomDealList.Add(room);
            }


            // The existing collection is cleared and refilled rather than replaced, so bound views
            // keep the same instance; only the first call assigns through the property, which also
            // sets the field used below.
            if (_sourceRoomDealList == null)
            {
                SourceRoomDealList = new ObservableCollection<RoomDealOrderViewModel>();
            }
            else
            {
                _sourceRoomDealList.Clear();
            }

            //添加数据
            foreach (var roomDeal in roomDealList)
            {
                _sourceRoomDealList.Add(roomDeal);
            }
        }

        #region Mqtt Function

        public void MqttExecute(string topic, string payload)
        {
            // Appends each payload plus a line break in arrival order, raising two change
            // notifications per message; a null starting value concatenates as empty.
            MqttPayLoad += payload;

            MqttPayLoad += Environment.NewLine;
        }

        public void InitMqtt()
        {
            // Uses the client exposed by BeagleMqttClient and hands it this object before
            // subscribing.
            _mqttNetClient = BeagleMqttClient.MqttNetClient;
            _mqttNetClient.SetFuncInterface(this);
            var Topic = MqttNetApi.DefaultTopic;

            // The callback's boolean is written into IsMqttRunning for the view.
            _mqttNetClient.Subscribe(Topic, p => IsMqttRunning = p);


        }

        #endregion
    }
}

/*
 * Adapts IFoodCtrlService calls into the dictionary-shaped results the kitchen view models
 * consume. The two room list methods build RoomOrderViewModel and RoomCallViewModel objects tied
 * to UnDealViewModel.instance, and the call list method also stores every fetched call on that
 * instance's model. The serve methods and the completed-list query run on a thread-pool task. A
 * BnException from the service is logged and turned into a state "500" result; the completed-list
 * methods do not catch it here.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BN_Base.Comm;
using BN_Utils;
using FoodCtrl.Dto;
using FoodCtrl.Models;
using FoodCtrl.ViewModels.UnDeal;

namespace FoodCtrl.IServices
{
    /// <summary>
    /// 视图模型的调用写法 => IFoodCtrlService 的方法; 列表结果为 {"state": "200", "data": ...}, 出错时 state 为 "500", msg 为原因
    /// </summary>
    public static class FoodCtrlServiceExtensions
    {
        /// <summary>
        /// Success wrapper: state is the string "200", not a number, and data may be null, as it is
        /// in Serve.
        /// </summary>
        private static Dictionary<string, object> Result(object data)
        {
            return new Dictionary<string, object> { { "state", "200" }, { "data", data } };
        }

        /// <summary>
        /// Logs the failure and returns state "500" with the exception message under msg and no
        /// data key.
        /// </summary>
        private static Dictionary<string, object> Error(BnException ex)
        {
            LogHelper.Error("厨房屏请求失败", ex);
            return new Dictionary<string, object> { { "state", "500" }, { "msg", ex.Message } };
        }

        /// <summary>
        /// 未出餐的包间 (GetUnDealOrderList)
        /// </summary>
        public static Dictionary<string, object> GetRoomOrderListUnCompleted(this IFoodCtrlService service)
        {
            try
            {
                UnDealOrderRes res = service.GetUnDealOrderList(new Dictionary<string, object>());
                ObservableCollection<RoomOrderViewModel> list = new ObservableCollection<RoomOrderViewModel>();
                // A null response or a null roomList yields an empty list rather than an error, so
                // callers still get state "200".
                foreach (UnDealOrderRoom room in res?.roomList ?? new List<UnDealOrderRoom>())
                {
                    // Each room view model gets the shared UnDealViewModel.instance as its parent.
                    RoomOrderViewModel vm = new RoomOrderViewModel(UnDealViewModel.instance)
                    {
                        RoomNo = room.roomNo,
                        ModelOrderInfo = room,
                        OrderSourceOrderList = new ObservableCollection<UnDealOrderModel>(room.orderList ?? new List<UnDealOrderModel>())
                    };
                    // SourceOrderList is built after the initializer because each
                    // OrderDetailViewModel needs the finished vm and its OrderSourceOrderList; a
                    // room with three orders gives three detail view models.
                    vm.SourceOrderList = new ObservableCollection<OrderDetailViewModel>(vm.OrderSourceOrderList.Select(o => new OrderDetailViewModel(vm, o)));
                    list.Add(vm);
                }
                return Result(list);
            }
            catch (BnException ex)
            {
                return Error(ex);
            }
        }

        /// <summary>
        /// 有未处理呼叫的包间 (GetUnDealCallList); 全部呼叫记入 UnDealViewModel.model
        /// </summary>
        public static Dictionary<string, object> GetRoomCallListUnCompleted(this IFoodCtrlService service)
        {
            try
            {
                UnDealCallRes res = service.GetUnDealCallList(new Dictionary<string, object>());
                ObservableCollection<RoomCallViewModel> list = new ObservableCollection<RoomCallViewModel>();
                List<UnDealCallModel> calls = new List<UnDealCallModel>();
                foreach (UnDealCallRoom room in res?.roomList ?? new List<UnDealCallRoom>())
                {
                    // A room whose orderList is null still appears, with an empty call list.
                    RoomCallViewModel vm = new RoomCallViewModel(UnDealViewModel.instance) { RoomNo = room.roomNo };
                    vm.SourceCallList = new ObservableCollection<CallDetailViewModel>((room.orderList ?? new List<UnDealCallModel>()).Select(c => new CallDetailViewModel(vm, c)));
                    // Calls from all rooms are gathered into one flat list; two rooms with 2 and 3
                    // calls give 5 entries.
                    calls.AddRange(room.orderList ?? new List<UnDealCallModel>());
                    list.Add(vm);
                }
                // The flat list replaces the model's UnDealCallList only when the instance exists;
                // otherwise it is dropped.
                if (UnDealViewModel.instance != null)
                {
                    UnDealViewModel.instance.model.UnDealCallList = calls;
                }
                return Result(list);
            }
            catch (BnException ex)
            {
                return Error(ex);
            }
        }

        /// <summary>
        /// 完成包间的送餐 (ServeDishes, type 1)
        /// </summary>
        public static Task<Dictionary<string, object>> CompleteOrder(this IFoodCtrlService service, string id, string state, bool flag)
        {
            return Serve(service, id, state, flag, 1);
        }

        /// <summary>
        /// 完成包间的呼叫 (ServeDishes, type 2)
        /// </summary>
        public static Task<Dictionary<string, object>> CompleteCall(this IFoodCtrlService service, string id, string state, bool flag)
        {
            return Serve(service, id, state, flag, 2);
        }

        /// <summary>
        /// Shared by CompleteOrder (type 1) and CompleteCall (type 2). The id, state, flag and type
        /// go to ServeDishes as one parameter dictionary, and the task resolves to Result(null) or
        /// to the error dictionary instead of faulting on a BnException.
        /// </summary>
        private static Task<Dictionary<string, object>> Serve(IFoodCtrlService service, string id, string state, bool flag, int type)
        {
            return Task.Run(() =>
            {
                try
                {
                    service.ServeDishes(new Dictionary<string, object> { { "id", id }, { "state", state }, { "flag", flag }, { "type", type } });
                    return Result(null);
                }
                catch (BnException ex)
                {
                    return Error(ex);
                }
            });
        }

        /// <summary>
        /// 已送达的菜品 (GetCompletedList), 每道菜带其包间号和送达时间
        /// </summary>
        public static Task<List<DealOrderModel>> GetOrdersByState(this IFoodCtrlService service, OrderState state)
        {
            return Task.Run(() =>
            {
                // The enum name, not its number, is sent as the state parameter.
                DealOrderRes res = service.GetCompletedList(new Dictionary<string, object> { { "state", state.ToString() } });
                List<DealOrderModel> list = new List<DealOrderModel>();
                foreach (DealRoom room in res?.list ?? new List<DealRoom>())
                {
                    foreach (DealOrderModel order in room.orderList ?? new List<DealOrderModel>())
                    {
                        // Values already on the dish take precedence, and only a null roomNo or
                        // serveTime is filled from the room; e.g. a dish with no roomNo in room
                        // "A1" gets "A1".
                        order.roomNo = order.roomNo ?? room.roomNo;
                        order.serveTime = order.serveTime ?? room.serveTime;
                        list.Add(order);
                    }
                }
                return list;
            });
        }

        /// <summary>
        /// GetCompletedList 的菜品已带明细
        /// </summary>
        public static Task FillOrderWithDetail(this IFoodCtrlService service, DealOrderModel order)
        {
            // Completes at once without calling the service, because dishes from GetCompletedList
            // already carry their details.
            return Task.FromResult(order);
        }

        /// <summary>
        /// 已送达的菜品数
        /// </summary>
        public static int GetDataCountByState(this IFoodCtrlService service, OrderState state)
        {
            // Blocks the calling thread until the task finishes, then counts the flattened dishes;
            // any exception surfaces wrapped in an AggregateException.
            return service.GetOrdersByState(state).Result.Count;
        }
    }
}

/*
 * Wraps the food-control server calls: each method posts its request to a foodctrl/ endpoint
 * through NetUtil.httpRequest and hands the typed response back to the caller. Callers build the
 * request shape themselves, since req is dynamic. GetStatusList sends no body, and ServeDishes
 * returns nothing.
 */
using System.Collections.Generic;
using BN_Base.Net;
using BN_Utils.Utils;
using FoodCtrl.Models;
using FoodCtrl.Dto;

namespace FoodCtrl.IServices.FoodCtrlService
{
    public class FoodCtrlService : IFoodCtrlService
    {
        /// <summary>
        /// 获取未执行餐的列表
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public UnDealOrderRes GetUnDealOrderList(dynamic req)
        {
            // Casting req to object keeps this call statically bound; passing the dynamic value
            // directly would make the whole call, including the choice of generic overload,
            // resolve at run time.
            return NetUtil.httpRequest<UnDealOrderRes>("foodctrl/getundealorderlist", HttpType.Post, (object)req);
        }

        /// <summary>
        /// 获取未执行呼叫的列表
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public UnDealCallRes GetUnDealCallList(dynamic req)
        {
            return NetUtil.httpRequest<UnDealCallRes>("foodctrl/getundealcalllist", HttpType.Post, (object)req);
        }
        /// <summary>
        /// 获取包间列表
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<RoomInfoModel> GetRoomList(dynamic req)
        {
            return NetUtil.httpRequest<List<RoomInfoModel>>("foodctrl/getroomlist", HttpType.Post, (object)req);
        }
        /// <summary>
        /// 送餐操作
        /// </summary>
        /// <param name="req"></param>

        public void ServeDishes(dynamic req)
        {
            // Uses the non-generic overload, so any response body is ignored and the caller gets
            // no result.
            NetUtil.httpRequest("foodctrl/servedishes", HttpType.Post, (object)req);
        }
        /// <summary>
        /// 获取已送达的餐的列表
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public DealOrderRes GetCompletedList(dynamic req)
        {
            return NetUtil.httpRequest<DealOrderRes>("foodctrl/getcompletedlist", HttpType.Post, (object)req);
        }
        /// <summary>
        /// 获取标题文字（警示文字，提示文字等）
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public Dictionary<string, object> GetJsVoiceText(dynamic req)
        {
            return NetUtil.httpRequest<Dictionary<string, object>>("foodctrl/getjsvoicetext", HttpType.Post, (object)req);
        }
        /// <summary>
        /// 返回判断，获取状态位
        /// </summary>
        /// <returns></returns>
        public List<StatusModel> GetStatusList()
        {
            // This endpoint takes no request, so null is passed in place of a body.
            return NetUtil.httpRequest<List<StatusModel>>("foodctrl/getstatuslist", HttpType.Post, null);
        }

        /// <summary>
        /// 推送服务器 (MQTT) 的端口
        /// </summary>
        public string User_NetworkPlanA
        {
            // Read from MqttNetApi.DefaultPort and formatted on every get, so callers always see
            // the current port as a string.
            get { return MqttNetApi.DefaultPort.ToString(); }
        }
    }
}

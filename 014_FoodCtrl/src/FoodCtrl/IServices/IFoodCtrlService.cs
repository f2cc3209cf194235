using System.Collections.Generic;
using FoodCtrl.Dto;
using FoodCtrl.Models;

namespace FoodCtrl.IServices
{
    /// <summary>
    /// Each query takes a dynamic request, so the names and types of its fields are checked only at
    /// run time, not when compiling. User_NetworkPlanA is a string, so the port is read as text.
    /// </summary>
    public interface IFoodCtrlService
    {
        /// <summary>
        /// 查询未处理订单
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        UnDealOrderRes GetUnDealOrderList(dynamic req);

        /// <summary>
        /// 查询未处理呼单
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        UnDealCallRes GetUnDealCallList(dynamic req);

        /// <summary>
        /// 获取房台和台号
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        List<RoomInfoModel> GetRoomList(dynamic req);

        /// <summary>
        /// 操作上桌
        /// </summary>
        /// <param name="req"></param>
        void ServeDishes(dynamic req);

        /// <summary>
        /// 获取已完成菜单
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        DealOrderRes GetCompletedList(dynamic req);

        /// <summary>
        /// 获取语音提示文本
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        Dictionary<string, object> GetJsVoiceText(dynamic req);

        /// <summary>
        /// 获取菜单状态
        /// </summary>
        /// <returns></returns>
        List<StatusModel> GetStatusList();

        /// <summary>
        /// 推送服务器 (MQTT) 的端口
        /// </summary>
        string User_NetworkPlanA { get; }

    }
}

using System.Collections.Generic;

using FoodCtrl.IServices.FoodCtrlService;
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
            return null;
        }

        /// <summary>
        /// 获取未执行呼叫的列表
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public UnDealCallRes GetUnDealCallList(dynamic req)
        {
            return null;
        }
        /// <summary>
        /// 获取包间列表
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<RoomInfoModel> GetRoomList(dynamic req)
        {
            return null;
        }
        /// <summary>
        /// 送餐操作
        /// </summary>
        /// <param name="req"></param>

        public void ServeDishes(dynamic req)
        {
            
        }
        /// <summary>
        /// 获取已送达的餐的列表
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public DealOrderRes GetCompletedList(dynamic req)
        {
            return null;
        }
        /// <summary>
        /// 获取标题文字（警示文字，提示文字等）
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public Dictionary<string, object> GetJsVoiceText(dynamic req)
        {
            return null;
        }
        /// <summary>
        /// 返回判断，获取状态位
        /// </summary>
        /// <returns></returns>
        public List<StatusModel> GetStatusList()
        {
            return null;
        }
    }
}

using System.Collections.Generic;

using System.Security;
using T_BuffetCtrl.Models;

namespace T_BuffetCtrl.IServices.TBuffetService
{
    /// <summary>
     /// 自助餐系统服务类
     /// </summary>
    public class TBuffetService : ITBuffetService
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public TBuffetService()
        {
        }

        /// <summary>
        /// 获取用餐时段信息
        /// </summary>  
        public MealInfoModel GetMealTimesInfo()
        {
            return null;
        }

        /// <summary>
        /// 添加储值卡餐次
        /// </summary>  
        public AddMealModel AddCardMealTimes(object req)
        {
            return null;
        }

        /// <summary>
        /// 根据查询条件获取储值卡确认录入窗口
        /// </summary>  
        public List<MealCardModel> GetMealCards(object req)
        {
            return null;
        }

        /// <summary>
        /// 获取每类用餐人数统计
        /// </summary>  
        public List<MealStatisModel> GetMealTimesStatistics(object req)
        {
            return null;
        }
    }
}

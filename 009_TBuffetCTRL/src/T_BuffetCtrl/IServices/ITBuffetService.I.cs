using System.Collections.Generic;
using T_BuffetCtrl.Models;

namespace T_BuffetCtrl.IServices
{
    /// <summary>
    /// 自助餐系统服务
    /// </summary>
    public interface ITBuffetService
    {
        /// <summary>
        /// In TBuffetService the first four calls post to the server and the two Updata overloads
        /// write the local database.
        /// </summary>
        MealInfoModel GetMealTimesInfo();

        AddMealModel AddCardMealTimes(object req);

        List<MealCardModel> GetMealCards(object req);

        List<MealStatisModel> GetMealTimesStatistics(object req);

        /// <summary>
        /// 更新就餐卡的使用状态, 卡不存在时返回 -1
        /// </summary>
        int Updata(string cardId, string situation);

        /// <summary>
        /// 更新全部就餐卡的使用状态
        /// </summary>
        int Updata(string situation);
    }
}

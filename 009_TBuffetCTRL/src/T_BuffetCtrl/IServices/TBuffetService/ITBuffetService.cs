/*
 * Supplies the buffet client's data calls: four methods post to tbuffet/ server endpoints through
 * NetUtil.httpRequest and return the reply as the requested model type, while two Updata overloads
 * write the SITUATION column of the local MealCard table, either for one card or for every row.
 */
using System.Collections.Generic;
using BN_Base.Net;
using T_BuffetCtrl.Models;
using T_BuffetCtrl.Services;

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
            // No request body is needed for this endpoint, so null is passed as the payload.
            return NetUtil.httpRequest<MealInfoModel>("tbuffet/getmealtimesinfo", HttpType.Post, null);
        }

        /// <summary>
        /// 添加储值卡餐次
        /// </summary>  
        public AddMealModel AddCardMealTimes(object req)
        {
            return NetUtil.httpRequest<AddMealModel>("tbuffet/addcardmealtimes", HttpType.Post, req);
        }

        /// <summary>
        /// 根据查询条件获取储值卡确认录入窗口
        /// </summary>  
        public List<MealCardModel> GetMealCards(object req)
        {
            return NetUtil.httpRequest<List<MealCardModel>>("tbuffet/getmealcards", HttpType.Post, req);
        }

        /// <summary>
        /// 获取每类用餐人数统计
        /// </summary>  
        public List<MealStatisModel> GetMealTimesStatistics(object req)
        {
            return NetUtil.httpRequest<List<MealStatisModel>>("tbuffet/getmealtimesstatistics", HttpType.Post, req);
        }

        /// <summary>
        /// 更新就餐卡的使用状态 (本地数据库)
        /// </summary>
        public int Updata(string cardId, string situation)
        {
            using (var db = DbFactoryBN.CreateDatabase())
            {
                // Positional parameters bind situation to @0 and cardId to @1, so the card is
                // matched against the STAFFID column.
                int r = db.Execute("UPDATE MealCard SET SITUATION = @0 WHERE STAFFID = @1", situation, cardId);
                // Zero affected rows becomes -1, so a caller gets -1 when no card has that id,
                // while one updated row returns 1.
                return r > 0 ? r : -1;
            }
        }

        /// <summary>
        /// 更新全部就餐卡的使用状态 (本地数据库)
        /// </summary>
        public int Updata(string situation)
        {
            using (var db = DbFactoryBN.CreateDatabase())
            {
                // Unlike the single-card overload, this returns the raw count, so an empty table
                // gives 0 rather than -1.
                return db.Execute("UPDATE MealCard SET SITUATION = @0", situation);
            }
        }
    }
}

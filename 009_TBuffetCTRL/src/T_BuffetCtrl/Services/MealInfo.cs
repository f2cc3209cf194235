using System.Linq;
using T_BuffetCtrl.Models;

namespace T_BuffetCtrl.Services
{
    /// <summary>
    /// 用餐设置 (本地数据库的一行)
    /// </summary>
    public static class MealInfo
    {
        public static MealInfoModel MealInfoFirst()
        {
            using (var db = DbFactoryBN.CreateDatabase())
            {
                // First() throws when MealInfo is empty. Only one row is ever read.
                return db.Query<MealInfoModel>("SELECT * FROM MealInfo LIMIT 1").First();
            }
        }

        /// <summary>
        /// 保存用餐人数及修改时间
        /// </summary>
        public static int Change(AddMealModel model)
        {
            using (var db = DbFactoryBN.CreateDatabase())
            {
                // There is no WHERE, so every row is updated.
                return db.Execute("UPDATE MealInfo SET ADULTNUM = @0, CHILDNUM = @1, MEALTIME = @2", model.ADULTNUM, model.CHILDNUM, model.MEALTIME);
            }
        }
    }
}

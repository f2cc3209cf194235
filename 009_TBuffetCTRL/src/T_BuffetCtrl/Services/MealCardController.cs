using System.Collections.Generic;
using System.Linq;
using T_BuffetCtrl.Models;

namespace T_BuffetCtrl.Services
{
    /// <summary>
    /// 就餐卡 (本地数据库)
    /// </summary>
    public static class MealCardController
    {
        /// <summary>
        /// 全部就餐卡及其剩余/总次数
        /// </summary>
        public static List<MealCardModel> FindCardAll()
        {
            using (var db = DbFactoryBN.CreateDatabase())
            {
                // The aliases rename columns to MealCardModel property names so Query can fill
                // them. Ordering by STAFFID lets AutoRefresh compare lists in sequence.
                return db.Query<MealCardModel>("SELECT STAFFID AS MealCardId, MEALLASTNUM AS MealLastNum, MEALTOTALNUM AS MealTotalNum FROM MealCard ORDER BY STAFFID");
            }
        }

        /// <summary>
        /// 每张卡每天的用餐人数合计, 新的日期在前
        /// </summary>
        public static List<MealStatisModel> FindCardStatis()
        {
            using (var db = DbFactoryBN.CreateDatabase())
            {
                // One row per card per date. For example, meals of 2+1 and 1+0 on one day give SUM
                // 4.
                return db.Query<MealStatisModel>("SELECT MEALCARDID AS MealCardId, SUM(ADULTNUM + CHILDNUM) AS SUM, MEALDATE AS MealDate FROM MealRecord GROUP BY MEALCARDID, MEALDATE ORDER BY MEALDATE DESC, MEALCARDID");
            }
        }

        /// <summary>
        /// 就餐卡的剩余次数
        /// </summary>
        public static string aMethod(string mealCardId)
        {
            // An unknown card gives "0".
            return FindCardAll().FirstOrDefault(c => c.MealCardId == mealCardId)?.MealLastNum ?? "0";
        }
    }
}

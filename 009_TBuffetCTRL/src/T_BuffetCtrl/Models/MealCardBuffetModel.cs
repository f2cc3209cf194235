using System;
using T_BuffetCtrl.Services;

namespace T_BuffetCtrl.Models
{
    /// <summary>
    /// 一次用餐 (刷一次就餐卡)
    /// </summary>
    public class MealCardBuffetModel
    {
        public string MEALCARDID { get; set; }

        public int ADULTNUM { get; set; }

        public int CHILDNUM { get; set; }

        public MealCardBuffetModel(string mealCardId, MealInfoModel mealInfo)
        {
            this.MEALCARDID = mealCardId;
            // int.Parse throws on null or non-numeric counts, so both counts in mealInfo must be
            // numbers.
            this.ADULTNUM = int.Parse(mealInfo.ADULTNUM);
            this.CHILDNUM = int.Parse(mealInfo.CHILDNUM);
        }

        /// <summary>
        /// 扣减一次剩余次数并记录用餐; 卡不存在或没有剩余次数时返回 -1
        /// </summary>
        public int Save()
        {
            using (var db = DbFactoryBN.CreateDatabase())
            {
                // The check and the decrement run in one statement, so the count never goes below
                // zero. Zero rows means an unknown card or none left.
                if (db.Execute("UPDATE MealCard SET MEALLASTNUM = MEALLASTNUM - 1 WHERE STAFFID = @0 AND MEALLASTNUM > 0", this.MEALCARDID) == 0)
                {
                    return -1;
                }
                DateTime now = DateTime.Now;
                // Date and time go into separate text columns; FindCardStatis groups by the date
                // text.
                return db.Execute("INSERT INTO MealRecord (MEALCARDID, MEALDATE, MEALTIME, ADULTNUM, CHILDNUM) VALUES (@0, @1, @2, @3, @4)",
                    this.MEALCARDID, now.ToString("yyyy-MM-dd"), now.ToString("HH:mm:ss"), this.ADULTNUM, this.CHILDNUM);
            }
        }
    }
}

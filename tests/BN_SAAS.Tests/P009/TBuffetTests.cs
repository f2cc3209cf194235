/*
 * Runs the buffet meal-card services against a throwaway SQLite file. The constructor points
 * DbFactoryBN.DbFile at a fresh temp path, each test seeds rows with raw SQL, drives the services
 * and reads the tables back, and Dispose removes the file. The tests cover a swipe counting down
 * meals and marking the card, the in-use flag clearing on a new meal period, refusal of an
 * exhausted or unknown card, the time-to-period mapping, and per-card daily sums.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using T_BuffetCtrl.IServices.TBuffetService;
using T_BuffetCtrl.Models;
using T_BuffetCtrl.Services;
using T_BuffetCtrl.ViewModels;
using Xunit;

namespace BN_SAAS.Tests.P009
{
    public class TBuffetTests : IDisposable
    {
        /// <summary>
        /// A random name per test instance keeps runs from sharing one database.
        /// </summary>
        private readonly string dbFile = Path.Combine(Path.GetTempPath(), "tbuffet_" + Path.GetRandomFileName() + ".db");

        public TBuffetTests()
        {
            // DbFactoryBN.DbFile is static, so it must be set before the test's first
            // CreateDatabase call.
            DbFactoryBN.DbFile = dbFile;
        }

        public void Dispose()
        {
            // Pooled SQLite connections can keep the file open, and without clearing them
            // File.Delete can fail.
            SqliteConnection.ClearAllPools();
            File.Delete(dbFile);
        }

        /// <summary>
        /// Opens a database for one statement and disposes it, passing args to Execute alongside
        /// the SQL.
        /// </summary>
        private static void Execute(string sql, params object[] args)
        {
            using (var db = DbFactoryBN.CreateDatabase())
            {
                db.Execute(sql, args);
            }
        }

        [Fact]
        public void A_swipe_records_the_meal_counts_it_down_and_marks_the_card_in_use()
        {
            Execute("INSERT INTO MealCard (STAFFID, MEALTOTALNUM, MEALLASTNUM) VALUES ('S01', 10, 2)");
            Execute("UPDATE MealInfo SET ADULTNUM = '3'");
            TBuffetViewModel vm = new TBuffetViewModel { ChildNum = 1 };

            // Card S01 has 2 of 10 meals left. aMethod is expected to return "2", one save and one
            // Updata each affect a row, and SITUATION becomes "1". Afterwards the card has 1 meal
            // left of 10 and today's statistic reads 3.
            Assert.Equal("2", MealCardController.aMethod("S01"));
            Assert.Equal(1, new MealCardBuffetModel("S01", vm.GetMealInfo()).Save());
            Assert.Equal(1, new TBuffetService().Updata("S01", "1"));

            using (var db = DbFactoryBN.CreateDatabase())
            {
                Assert.Equal("1", db.Single<CardBuffetViewModel>("WHERE STAFFID = @0", "S01").SITUATION);
            }
            MealCardModel card = Assert.Single(MealCardController.FindCardAll());
            Assert.Equal(("S01", "1", "10"), (card.MealCardId, card.MealLastNum, card.MealTotalNum));
            MealStatisModel statis = Assert.Single(MealCardController.FindCardStatis());
            Assert.Equal(("S01", "3", DateTime.Now.ToString("yyyy-MM-dd")), (statis.MealCardId, statis.SUM, statis.MealDate));
        }

        [Fact]
        public void A_card_in_use_eats_again_only_in_the_next_meal_period()
        {
            Execute("INSERT INTO MealCard (STAFFID, MEALTOTALNUM, MEALLASTNUM) VALUES ('S01', 10, 2)");
            TBuffetViewModel vm = new TBuffetViewModel();
            // Period 1 is set before the swipe, and setting 1 again keeps SITUATION "1". Moving to
            // period 2 is expected to reset it to "0" so the card can eat again.
            vm.ChangeMealPeriod(1);
            new TBuffetService().Updata("S01", "1");

            vm.ChangeMealPeriod(1);
            using (var db = DbFactoryBN.CreateDatabase())
            {
                Assert.Equal("1", db.Single<CardBuffetViewModel>("WHERE STAFFID = @0", "S01").SITUATION);
            }
            vm.ChangeMealPeriod(2);
            using (var db = DbFactoryBN.CreateDatabase())
            {
                Assert.Equal("0", db.Single<CardBuffetViewModel>("WHERE STAFFID = @0", "S01").SITUATION);
            }
        }

        [Fact]
        public void A_card_without_meals_left_or_unknown_is_refused()
        {
            Execute("INSERT INTO MealCard (STAFFID, MEALTOTALNUM, MEALLASTNUM) VALUES ('S02', 1, 0)");
            MealInfoModel info = MealInfo.MealInfoFirst();

            // S02 has no meals left and NONE has no row, so both saves and the Updata on NONE
            // return -1.
            Assert.Equal(-1, new MealCardBuffetModel("S02", info).Save());
            Assert.Equal(-1, new MealCardBuffetModel("NONE", info).Save());
            Assert.Equal(-1, new TBuffetService().Updata("NONE", "1"));
            using (var db = DbFactoryBN.CreateDatabase())
            {
                // The assertion relies on Single throwing when no row matches, which proves no row
                // was added for NONE.
                Assert.Throws<InvalidOperationException>(() => db.Single<CardBuffetViewModel>("WHERE STAFFID = @0", "NONE"));
            }
            // A refused card must also leave no statistic behind.
            Assert.Empty(MealCardController.FindCardStatis());
        }

        /// <summary>
        /// Before 11:00 gives period 0, 11:00 gives 1, 14:30 gives 2, 20:59 is still 3 and 21:00
        /// gives -1; only Item1 of the result is checked.
        /// </summary>
        [Theory]
        [InlineData("10:59", 0)]
        [InlineData("11:00", 1)]
        [InlineData("14:30", 2)]
        [InlineData("20:59", 3)]
        [InlineData("21:00", -1)]
        public async Task The_meal_period_follows_the_lunch_and_dinner_times(string time, int period)
        {
            Assert.Equal(period, (await Misc.IsMealAmPm(DateTime.Parse("2024-05-01 " + time))).Item1);
        }

        [Fact]
        public void Statistics_sum_the_diners_per_card_and_day_newest_first()
        {
            // The SUM adds the last two numbers of each row per card and day. S01 on 05-01 is
            // 2+1+1+0 = 4, S01 on 05-02 is 1+1 = 2 and S02 is 1+0 = 1, listed newest date first.
            Execute("INSERT INTO MealRecord VALUES ('S01', '2024-05-01', '12:00:00', 2, 1), ('S01', '2024-05-01', '18:00:00', 1, 0), ('S02', '2024-05-01', '12:00:00', 1, 0), ('S01', '2024-05-02', '12:00:00', 1, 1)");

            var list = MealCardController.FindCardStatis();

            Assert.Equal(new[] { "2024-05-02 S01 2", "2024-05-01 S01 4", "2024-05-01 S02 1" },
                list.ConvertAll(s => s.MealDate + " " + s.MealCardId + " " + s.SUM));
        }
    }
}

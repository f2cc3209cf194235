/*
 * Tests queue-ticket numbering, the loading of authority codes and login checks against a SQLite
 * database file at a random temp path. The constructor points the static DbHandler.DbFile at that
 * file. Dispose clears the SQLite connection pools before deleting it, so no pooled connection
 * still holds the file. The FuncMethodViewModel tests run on an instance whose constructor never
 * ran.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Microsoft.Data.Sqlite;
using PrideTro.Model;
using PrideTro.Utils;
using PrideTro.ViewModel;
using Xunit;

namespace BN_SAAS.Tests.P015
{
    public class PrideTroTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own database
        /// file.
        /// </summary>
        private readonly string dbFile = Path.Combine(Path.GetTempPath(), "pridetro_" + Path.GetRandomFileName() + ".db");

        public PrideTroTests()
        {
            DbHandler.DbFile = dbFile;
        }

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            File.Delete(dbFile);
        }

        // FuncMethodViewModel's constructor binds its WPF dialog; the data methods need none of it.
        private static FuncMethodViewModel FuncMethod()
        {
            return (FuncMethodViewModel)FormatterServices.GetUninitializedObject(typeof(FuncMethodViewModel));
        }

        [Fact]
        public void Queue_numbers_start_at_1_each_day_and_count_up()
        {
            DbHandler db = DbHandler.GetInstance();
            // A ticket numbered 7 from an earlier day shows that numbering starts again each date
            // rather than carrying on from 7.
            db.Execute("insert into QS_QueueTicket (QueueNo, PersonNum, QueueDate, CreateTime) values (7, 2, '2000-01-01', '2000-01-01 10:00:00')");

            // The second call passes a null card number, and it still gets the next number, 2.
            Assert.Equal(1, QS_DataModel.AddQueueTicket(3, "A01"));
            Assert.Equal(2, QS_DataModel.AddQueueTicket(1, null));

            var row = db.Query("select PersonNum, CardNo from QS_QueueTicket where QueueNo = 1").Tables[0].Rows[0];
            Assert.Equal(3L, row["PersonNum"]);
            Assert.Equal("A01", row["CardNo"]);
        }

        [Fact]
        public void Authority_codes_are_loaded_once_per_trimmed_name()
        {
            // Two descriptions trim to the same name; the map keeps the first code, 22518. The
            // code ' 22525' is trimmed to 22525.
            DbHandler.GetInstance().Execute("insert into MethodRight (Descp, RightCode) values ('叫号 ', '22518'), ('叫号', '22599'), ('重打', ' 22525')");
            FuncMethodViewModel vm = FuncMethod();

            vm.InitAuthCodeMap();

            Assert.Equal(new Dictionary<string, string> { { "叫号", "22518" }, { "重打", "22525" } }, vm.AuthCodeMap);
        }

        [Fact]
        public void Login_needs_the_users_password_and_fails_without_the_database()
        {
            DbHandler.GetInstance().Execute("insert into QS_User (UserNo, UserPwd) values ('8001', '123')");
            FuncMethodViewModel vm = FuncMethod();

            Assert.True(vm.LoginMod("8001", "123", "", ""));
            Assert.False(vm.LoginMod("8001", "124", "", ""));

            // A path under a folder that does not exist makes opening the database fail, and
            // LoginMod then returns false rather than throwing.
            DbHandler.DbFile = Path.Combine(dbFile + ".missing", "PrideTro.db");
            Assert.False(vm.LoginMod("8001", "123", "", ""));
        }
    }
}

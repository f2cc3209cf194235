using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Linq;
using System.Reflection;

namespace T_BuffetCtrl.Services
{
    /// <summary>
    /// 自助餐本地数据库 (SQLite)
    /// </summary>
    public static class DbFactoryBN
    {
        /// <summary>
        /// 数据库文件, 默认在程序目录
        /// </summary>
        public static string DbFile { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TBuffet.db");

        /// <summary>
        /// 已建表的数据库文件
        /// </summary>
        private static string createdFile;

        /// <summary>
        /// Each call opens a new connection that the caller must dispose. The schema script runs
        /// only the first time a DbFile value is seen in this process, so it meets existing tables
        /// on a reused file.
        /// </summary>
        public static BuffetDatabase CreateDatabase()
        {
            BuffetDatabase db = new BuffetDatabase(DbFile);
            // Changing DbFile makes the next call run the script again against the new file.
            if (createdFile != DbFile)
            {
                //首次打开时建表
                using (Stream stream = typeof(BuffetDatabase).Assembly.GetManifestResourceStream("TBuffet.sql"))
                using (StreamReader reader = new StreamReader(stream))
                {
                    // The whole script goes through one command, so it may hold several
                    // statements. If the resource is absent the stream is null and StreamReader
                    // throws.
                    db.Execute(reader.ReadToEnd());
                }
                createdFile = DbFile;
            }
            return db;
        }
    }

    /// <summary>
    /// 一次打开的数据库连接, 参数依次为 @0, @1 ...
    /// </summary>
    public class BuffetDatabase : IDisposable
    {
        private readonly SqliteConnection conn;

        public BuffetDatabase(string file)
        {
            // Under the default open mode SQLite creates the file when it does not exist.
            this.conn = new SqliteConnection("Data Source=" + file);
            this.conn.Open();
        }

        private SqliteCommand CreateCommand(string sql, object[] args)
        {
            SqliteCommand cmd = this.conn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < args.Length; i++)
            {
                // Names follow position, so args[0] binds @0 and args[1] binds @1. A null becomes
                // DBNull and is stored as NULL.
                cmd.Parameters.AddWithValue("@" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        /// <summary>
        /// 执行, 返回影响的行数
        /// </summary>
        public int Execute(string sql, params object[] args)
        {
            return this.CreateCommand(sql, args).ExecuteNonQuery();
        }

        /// <summary>
        /// 查询, 列按名称填入 T 的属性; 以 WHERE 开头时查 T 的表 ([Table] 或类名)
        /// </summary>
        public List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            // A query starting with WHERE gets "SELECT * FROM <table>" put in front. For example,
            // "WHERE STAFFID = @0" for CardBuffetViewModel reads from MealCard.
            if (sql.TrimStart().StartsWith("WHERE", StringComparison.OrdinalIgnoreCase))
            {
                sql = "SELECT * FROM " + (typeof(T).GetCustomAttribute<TableAttribute>()?.Name ?? typeof(T).Name) + " " + sql;
            }
            List<T> list = new List<T>();
            using (SqliteDataReader reader = this.CreateCommand(sql, args).ExecuteReader())
            {
                while (reader.Read())
                {
                    T item = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Columns match properties by name, ignoring case. Columns with no
                        // writable property are skipped, and NULL leaves the default.
                        PropertyInfo p = typeof(T).GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        if (p != null && p.CanWrite && !reader.IsDBNull(i))
                        {
                            // ChangeType turns SQLite's integer or text into the property type, so
                            // a MEALLASTNUM of 5 becomes "5" for a string property. It throws when
                            // text cannot convert.
                            p.SetValue(item, Convert.ChangeType(reader.GetValue(i), Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
                        }
                    }
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// 唯一的一行, 没有时抛出异常
        /// </summary>
        public T Single<T>(string sql, params object[] args) where T : new()
        {
            // Throws on zero rows and on more than one.
            return this.Query<T>(sql, args).Single();
        }

        public void Dispose()
        {
            this.conn.Dispose();
        }
    }
}

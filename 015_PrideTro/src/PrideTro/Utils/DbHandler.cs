/*
 * Wraps a local SQLite file through a cached instance that runs the embedded PrideTro.sql script
 * when it is created. Query and Execute each open a fresh connection, bind positional arguments as
 * @p0, @p1 and so on, and close the connection when done. Query loads its result into a single
 * DataTable inside a DataSet.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Data;
using System.IO;

namespace PrideTro.Utils
{
    /// <summary>
    /// 本地数据库 (SQLite)
    /// </summary>
    public class DbHandler
    {
        private static DbHandler _instance;

        /// <summary>
        /// 数据库文件, 默认在程序目录
        /// </summary>
        public static string DbFile { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrideTro.db");

        private readonly string _file;

        private DbHandler(string file)
        {
            this._file = file;
            //首次打开时建表
            using (Stream stream = typeof(DbHandler).Assembly.GetManifestResourceStream("PrideTro.sql"))
            using (StreamReader reader = new StreamReader(stream))
            {
                this.Execute(reader.ReadToEnd());
            }
        }

        public static DbHandler GetInstance()
        {
            // A new instance is built when DbFile has changed since the last call, so setting
            // DbFile redirects all later calls to the new file.
            if (_instance == null || _instance._file != DbFile)
            {
                _instance = new DbHandler(DbFile);
            }
            return _instance;
        }

        private SqliteCommand CreateCommand(SqliteConnection conn, string sql, object[] args)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < args.Length; i++)
            {
                // A null argument is bound as DBNull.Value; e.g. args {"A", null} bind @p0 = "A"
                // and @p1 = NULL.
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        /// <summary>
        /// 查询, 参数依次为 @p0, @p1 ...
        /// </summary>
        public DataSet Query(string sql, params object[] args)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + this._file))
            {
                conn.Open();
                DataSet ds = new DataSet();
                DataTable table = new DataTable();
                using (SqliteDataReader reader = this.CreateCommand(conn, sql, args).ExecuteReader())
                {
                    // DataTable.Load reads the whole result before the connection closes, so the
                    // returned DataSet stays usable afterwards.
                    table.Load(reader);
                }
                ds.Tables.Add(table);
                return ds;
            }
        }

        /// <summary>
        /// 执行, 返回影响的行数
        /// </summary>
        public int Execute(string sql, params object[] args)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + this._file))
            {
                conn.Open();
                return this.CreateCommand(conn, sql, args).ExecuteNonQuery();
            }
        }
    }
}

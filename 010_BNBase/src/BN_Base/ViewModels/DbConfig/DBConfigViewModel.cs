/*
 * Keeps process-wide connection state and per-year reference tables in one shared instance reached
 * through GetInstance. The connection flag is not stored; it is read from NetUtil.Token on every
 * access. Each year's tables are created the first time that year is requested and are reused
 * after that. Callers asking for the same year therefore share one DbYearTables object and see
 * each other's changes to its lists.
 */
using System.Collections.Generic;
using BN_Base.Net;

namespace BN_Base.ViewModels.DbConfig
{
    /// <summary>
    /// 数据连接与按年的基础表
    /// </summary>
    public class DBConfigViewModel
    {
        private static readonly DBConfigViewModel instance = new DBConfigViewModel();
        private readonly Dictionary<string, DbYearTables> years = new Dictionary<string, DbYearTables>();

        public static DBConfigViewModel GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 1: 已与服务端建立会话（已登录）
        /// </summary>
        public int DbConnectFlag
        {
            // An empty or null token gives 0, and any other token gives 1.
            get { return string.IsNullOrEmpty(NetUtil.Token) ? 0 : 1; }
        }

        /// <summary>
        /// 该年的基础表
        /// </summary>
        public DbYearTables this[string year]
        {
            get
            {
                // The lock makes the look-up and the insert a single step, so two threads asking
                // for a new year at the same time get the same instance.
                lock (this.years)
                {
                    DbYearTables tables;
                    if (!this.years.TryGetValue(year, out tables))
                    {
                        tables = new DbYearTables();
                        this.years[year] = tables;
                    }
                    return tables;
                }
            }
        }
    }

    /// <summary>
    /// 一年的基础表
    /// </summary>
    public class DbYearTables
    {
        /// <summary>
        /// 班组表
        /// </summary>
        public List<BanzhuanModel> HAC01Banzhuan { get; set; } = new List<BanzhuanModel>();
    }

    /// <summary>
    /// 班组
    /// </summary>
    public class BanzhuanModel
    {
        public string BZCode { get; set; }

        public string BZName { get; set; }
    }
}

/*
 * Holds process-wide checkout state in a static partial class: two setting dictionaries that fall
 * back to appSettings, a log wrapper, in-memory local records, the current operator, and money and
 * number helpers. LocalRecords keeps entities per runtime type for the life of the process and
 * answers SQL queries with an empty result. The static members are created once and shared by
 * every screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using BN_Utils;

namespace BEA01.Common
{
    /// <summary>
    /// 会员消费用到的全局设定: 金额格式、云端与会员设定 (App.config appSettings)、操作员、本机记录
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// 云端设定 (如 CHAIN 连锁代码, ChkVIPMoneyIgnoreIntegral)
        /// </summary>
        public static ConfigDictionary CLOUD_CONFIG { get; } = new ConfigDictionary();

        /// <summary>
        /// 会员设定 (如 FirstTransaction, VipItemLimit)
        /// </summary>
        public static ConfigDictionary VipConfig { get; } = new ConfigDictionary();

        /// <summary>
        /// 日志
        /// </summary>
        public static PublicMethod pubMthd { get; } = new PublicMethod();

        /// <summary>
        /// 本机记录 (本次运行中的提货批次、清算、预付与认证记录)
        /// </summary>
        public static LocalRecords _ObjSqlLinker { get; } = new LocalRecords();

        /// <summary>
        /// 当前操作员
        /// </summary>
        public static string UserCode => BN_Base.Comm.Common.userInfo?.code;
        /// <summary>
        /// Both operator properties return null while no user info is set, instead of throwing.
        /// </summary>
        public static string UserName => BN_Base.Comm.Common.userInfo?.name;

        public static string ToMoney(double value)
        {
            // Rounds to two places first (the default midpoint rounding is to even), then formats
            // with the invariant culture so the separator is always a dot: 7 gives "7.00" and
            // 1.234 gives "1.23".
            return Math.Round(value, 2).ToString("0.00", CultureInfo.InvariantCulture);
        }

        public static double ObjectToDouble(object value)
        {
            double result;
            // Parses the value's text; null or unparsable input yields 0, so "12.5" gives 12.5 and
            // "abc" gives 0.
            return value != null && double.TryParse(value.ToString(), out result) ? result : 0;
        }
    }

    /// <summary>
    /// 设定: 先取已设的值, 再取 App.config appSettings, 都没有时为空串
    /// </summary>
    public class ConfigDictionary : Dictionary<string, object>
    {
        /// <summary>
        /// This indexer hides the base indexer rather than overriding it, so the appSettings
        /// fallback applies only when the object is accessed as ConfigDictionary. Through a
        /// Dictionary&lt;string, object&gt; reference, a missing key throws KeyNotFoundException.
        /// </summary>
        public new object this[string key]
        {
            get
            {
                object value;
                // A value set here wins over appSettings, even a stored null. With neither present
                // the result is empty text, not a missing-key exception.
                return this.TryGetValue(key, out value) ? value : (object)(ConfigurationManager.AppSettings[key] ?? string.Empty);
            }
            set { base[key] = value; }
        }
    }

    public class PublicMethod
    {
        public void ToLog(int level, string source, string msg)
        {
            // level is not used; every message is logged as info, prefixed with source.
            LogHelper.Info(source + " " + msg);
        }
    }

    /// <summary>
    /// 本机的记录: 按类型存放, 本次运行内有效
    /// </summary>
    public class LocalRecords
    {
        /// <summary>
        /// Keyed by the entity's runtime type. Every list is guarded by locking this dictionary.
        /// </summary>
        private readonly Dictionary<Type, IList> tables = new Dictionary<Type, IList>();

        public object DbType => "memory";

        public IEnumerable<T> LinqSelect<T>()
        {
            lock (this.tables)
            {
                IList table;
                // Returns a copied list, so callers can enumerate while others post, and an unseen
                // type gives an empty list. Entries are keyed by exact type, so entities posted as
                // a derived type are not returned for their base type.
                return this.tables.TryGetValue(typeof(T), out table) ? table.Cast<T>().ToList() : new List<T>();
            }
        }

        public void PostEntity(object entity, object dbType)
        {
            lock (this.tables)
            {
                IList table;
                // The entity must not be null, since its type selects the list. The first entity
                // of a type creates that type's list.
                if (!this.tables.TryGetValue(entity.GetType(), out table))
                {
                    table = new ArrayList();
                    this.tables[entity.GetType()] = table;
                }
                table.Add(entity);
            }
        }

        /// <summary>
        /// SQL 查询: 本机记录不支持, 结果为空
        /// </summary>
        public List<Dictionary<string, object>> Query(string sql, params KeyValuePair<string, object>[] parameters)
        {
            // Logs the SQL and returns an empty list, so callers see the same result as a query
            // with no rows.
            LogHelper.Info("本机记录不支持查询: " + sql);
            return new List<Dictionary<string, object>>();
        }
    }
}

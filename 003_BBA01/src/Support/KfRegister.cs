/*
 * Adapters that back check-in registration. BN_Framework resolves services from the container and
 * falls back to a new BBA01Service. ApplicationVars answers organisation queries with the store
 * id. SysCodeDo turns system codes into a code-to-value dictionary. CommonRequest reads the
 * configured ID card reader into a ResultModel. RouterClientSocket sends registration JSON to
 * KfAddEnterInfo and returns any error as text, and TimerProcess keeps a single periodic timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using BN_Base.Comm;
using Newtonsoft.Json;

namespace BBA01
{
    /// <summary>
    /// 服务的取得: 容器里登记的, 否则新建
    /// </summary>
    public class BN_Framework
    {
        public static BN_Framework Instance { get; } = new BN_Framework();

        public T ResolveType<T>() where T : class
        {
            T service = null;
            try
            {
                // Any exception from the container is swallowed and treated as "not registered".
                service = BN_Base.Ioc.Container.Instance.Resolve<T>();
            }
            catch (Exception)
            {
            }
            // The fallback exists only for IBBA01Service; any other unregistered T returns null.
            if (service == null && typeof(T) == typeof(IBBA01Service))
                service = new BBA01Service() as T;
            return service;
        }
    }

    /// <summary>
    /// 门店 (登记住客所在的机构)
    /// </summary>
    public static class ApplicationVars
    {
        public class OrganInfo
        {
            public string organname { get; set; }
        }

        public static string StrIdType { get; set; }

        /// <summary>
        /// 证件类型 (编码 => 名称)
        /// </summary>
        public static Dictionary<string, string> DicIdType { get; set; } = new Dictionary<string, string>();

        public static string getHospType()
        {
            // Always returns "1", whatever the store.
            return "1";
        }

        public static string getCurOrganNo()
        {
            return BN_Base.Comm.Common.storeId;
        }

        public static string getHospNo()
        {
            return BN_Base.Comm.Common.storeId;
        }

        public static OrganInfo getCurOrganInfo()
        {
            // organname is filled with the store id, not a display name.
            return new OrganInfo { organname = BN_Base.Comm.Common.storeId };
        }
    }

    /// <summary>
    /// 系统编码 (GetSysCode)
    /// </summary>
    public static class SysCodeDo
    {
        public static Dictionary<string, string> GetCodeDictionary(string module, string type, KeyValuePair<string, object> filter)
        {
            // Only filter.Value is sent, as organno. A null result becomes an empty list.
            var codes = new BBA01Service().GetSysCode(new { module = module, type = type, organno = filter.Value }) ?? new List<SysCodeModel>();
            // Codes that are null are dropped, and for a repeated code the first value wins. For
            // example, A→x, A→y, B→z gives {A: x, B: z}.
            return codes.Where(c => c.code != null).GroupBy(c => c.code).ToDictionary(g => g.Key, g => g.First().vals);
        }
    }

    /// <summary>
    /// 读证件 (设置的身份证读卡器: IdCardThread)
    /// </summary>
    public class CommonRequest
    {
        public static CommonRequest Instance { get; } = new CommonRequest();

        /// <summary>
        /// 读证件: Data 姓名, Data5 性别, Data6 民族, Data7 生日, Data8 证件号, Data9 住址
        /// </summary>
        public ResultModel ReadCard(string cardType)
        {
            var reader = IdCardThread.ReadingIdCardThread;
            var info = new Dictionary<string, object>();
            // The read counts as failed when there is no reader, when Read returns false, or when
            // the result has no "idCode" entry.
            if (reader == null || !reader.Read(ref info) || !info.ContainsKey("idCode"))
                return new ResultModel { Success = false, Message = "读取证件失败" };
            // A missing key gives null; any other value is turned into text with ToString.
            Func<string, string> text = key => info.TryGetValue(key, out object v) ? v?.ToString() : null;
            // Sex is mapped to "1-女" only when the reader gives exactly "女"; any other value,
            // including a missing one, becomes "0-男". Data8 and IdenId both carry the ID number.
            return new ResultModel
            {
                Success = true,
                Data = text("name"),
                Data5 = text("sex") == "女" ? "1-女" : "0-男",
                Data6 = text("nation"),
                Data7 = text("birthday"),
                Data8 = text("idCode"),
                Data9 = text("address"),
                IdenId = text("idCode")
            };
        }
    }

    /// <summary>
    /// 登记的提交: 住客信息发往服务端 (KfAddEnterInfo); 返回错误信息, 成功为空
    /// </summary>
    public class RouterClientSocket
    {
        public static RouterClientSocket Instance { get; } = new RouterClientSocket();

        public string WriteClece(string json)
        {
            try
            {
                // The JSON must deserialize to a single object; an array or malformed text throws,
                // and the error comes back as the message.
                new BBA01Service().KfAddEnterInfo(JsonConvert.DeserializeObject<Dictionary<string, object>>(json));
                return string.Empty;
            }
            catch (Exception ex)
            {
                // Errors are returned as text, never thrown, so an empty string is the only
                // success signal.
                return ex.Message;
            }
        }
    }

    /// <summary>
    /// 提交期间的定时查询
    /// </summary>
    public class TimerProcess
    {
        public static TimerProcess Instance { get; } = new TimerProcess();

        private Timer timer;

        /// <summary>
        /// 每 period 毫秒执行 action (dueTime 毫秒后开始)
        /// </summary>
        public void TimerProcessAdd(Action action, int dueTime, int period)
        {
            // Removes any earlier timer first, so at most one timer runs at a time. Callbacks run
            // on thread-pool threads. For example, dueTime 0 and period 1000 run the action at
            // once and then every second.
            TimerProcessRemove();
            timer = new Timer(s => action(), null, dueTime, period);
        }

        public void TimerProcessRemove()
        {
            // Dispose stops future callbacks but does not wait for one already running.
            timer?.Dispose();
            timer = null;
        }
    }
}

namespace BBA01.Models
{
    /// <summary>
    /// 操作结果
    /// </summary>
    public class ResultModel
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string Data { get; set; }
        public string Data5 { get; set; }
        public string Data6 { get; set; }
        public string Data7 { get; set; }
        public string Data8 { get; set; }
        public string Data9 { get; set; }
        public string IdenId { get; set; }
    }

    /// <summary>
    /// 提交进度: state 1 时 errorMessage 为进度信息 ("001" 开头为正常)
    /// </summary>
    public class KfProcessModel
    {
        public int state { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string errorMessage { get; set; } = string.Empty;
    }
}

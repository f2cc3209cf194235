using System;
using System.Collections.Generic;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using BN_Base.Net;
using BN_Utils;
using Newtonsoft.Json;

namespace BN_Base.Common
{
    /// <summary>
    /// 当前登录: 操作员与终端 (设置 DeviceNo)
    /// </summary>
    public class LoginInfo
    {
        /// <summary>
        /// 操作员工号
        /// </summary>
        public static string UID => BN_Base.Comm.Common.userInfo?.code ?? string.Empty;

        /// <summary>
        /// An absent DeviceNo setting gives an empty string.
        /// </summary>
        public string Device => ConfigurationManager.AppSettings["DeviceNo"] ?? string.Empty;

        /// <summary>
        /// 设备的终端号: 有设备读数时用设备的, 否则本机的
        /// </summary>
        public static string GetDevNO(string device, string readString)
        {
            // Returns the device read when it is non-empty, and otherwise this machine's DeviceNo
            // setting.
            return string.IsNullOrEmpty(readString) ? new LoginInfo().Device : readString;
        }
    }

    /// <summary>
    /// 账单打印机与最低消费的设置
    /// </summary>
    public class Business
    {
        public static string BillPrinter => ConstVars.BillPrinter;
        public static string BillPrinterDeviceName => ConfigurationManager.AppSettings["BillPrinterName"] ?? string.Empty;
        /// <summary>
        /// Only the exact value "1" turns this on; a missing key or any other value means false.
        /// </summary>
        public static bool CBLowConsume => ConfigurationManager.AppSettings["CBLowConsume"] == "1";

        /// <summary>
        /// 流水号前缀
        /// </summary>
        public string PrFlows => DateTime.Now.ToString("yyyyMMddHHmmss");
    }

    /// <summary>
    /// 是否使用账单打印机 (设置 IsUseDevice = 1)
    /// </summary>
    public static class AppSetting
    {
        public static bool IsUseDevice => ConfigurationManager.AppSettings["IsUseDevice"] == "1";
    }

    public static class ConstVars
    {
        public const string BillPrinter = "BillPrinter";

        public static class TaskType
        {
            /// <summary>
            /// 客房房态更新 (KfChgDirtyStatus)
            /// </summary>
            public const string KfMode_Service_UpRoomState = "kfchgdirtystatus";
        }
    }

    /// <summary>
    /// 账单打印的结果
    /// </summary>
    public class DevResult
    {
        /// <summary>
        /// The defaults mean not cancelled, continue, and result "0".
        /// </summary>
        public bool IsCancel { get; set; } = true;
        public bool IsNext { get; set; } = true;
        public string Result { get; set; } = "0";
        public string Tips { get; set; }
    }

    /// <summary>
    /// 设备读数
    /// </summary>
    public class DeviceInfo
    {
        public string ReadString { get; set; }
    }

    public class DeviceControler
    {
        public bool IsConnect { get; set; }
        public DeviceInfo deviceInfo { get; } = new DeviceInfo();
    }

    /// <summary>
    /// 账单打印机: 本机无打印机时账单照常继续
    /// </summary>
    public static class BLLMethods
    {
        public static DeviceControler GetIDeviceControler(string device, string deviceName, string clientType)
        {
            // A connected controller is returned only when IsUseDevice is on and a device name is
            // configured; otherwise the result is null.
            return AppSetting.IsUseDevice && !string.IsNullOrEmpty(deviceName) ? new DeviceControler { IsConnect = true } : null;
        }

        public static DevResult DevCtrlResultPromptExt(string device, string deviceName, object pars)
        {
            // Writes the device and its parameters, serialized as JSON, to the log and returns a
            // default DevResult.
            LogHelper.Instance.Log("账单 " + device + " " + JsonConvert.SerializeObject(pars));
            return new DevResult();
        }

        public static string SHA1_Encrypt(string text)
        {
            using (var sha1 = SHA1.Create())
            {
                var sb = new StringBuilder();
                // Each byte becomes two lower-case hex digits, giving 40 characters; null text is
                // hashed as empty.
                foreach (byte b in sha1.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }

    /// <summary>
    /// 服务端应答 ({"code":"0000",...} 为成功)
    /// </summary>
    public class HttpBLl
    {
        public class Data
        {
            public bool State { get; set; }
            public string Msg { get; set; }
        }

        public static HttpBLl Create()
        {
            return new HttpBLl();
        }

        public Data GetData(string json)
        {
            // A null reply is read as "{}", and a reply of literal null becomes an empty
            // dictionary.
            var reply = JsonConvert.DeserializeObject<Dictionary<string, object>>(json ?? "{}") ?? new Dictionary<string, object>();
            reply.TryGetValue("code", out object code);
            reply.TryGetValue("msg", out object msg);
            // State is true only when the code's text is exactly "0000"; a missing msg leaves Msg
            // null.
            return new Data { State = "0000".Equals(code?.ToString()), Msg = msg?.ToString() };
        }
    }

    /// <summary>
    /// 按请求码发往服务端: 码对应房态服务的方法 (bba01/&lt;方法&gt;)
    /// </summary>
    public class HttpUtils
    {
        private static readonly Dictionary<string, string> Methods = new Dictionary<string, string>
        {
            { "KF0007", "kfclearorderdeposit" },
            { "KF0047", "kftempcredit" }
        };

        /// <summary>
        /// 发送请求, 返回应答 ({"code","msg","data"})
        /// </summary>
        public Task<string> PostAsync(string code, object pars)
        {
            // Known codes map to their method name and any other code is lower-cased, so "KF0047"
            // goes to kftempcredit and "KF0010" to kf0010.
            string method = Methods.TryGetValue(code, out string m) ? m : code.ToLower();
            return Task.Run(() =>
            {
                try
                {
                    // Runs on the thread pool; a result is wrapped with code "0000", and an
                    // exception becomes code "9999" with its message, so request errors come back
                    // as a reply rather than a faulted task.
                    object data = NetUtil.httpRequest("bba01/" + method, HttpType.Post, pars);
                    return JsonConvert.SerializeObject(new { code = "0000", msg = "", data = data });
                }
                catch (Exception ex)
                {
                    return JsonConvert.SerializeObject(new { code = "9999", msg = ex.Message });
                }
            });
        }
    }

    public static class LogService
    {
        public static void WriteLog(string msg, LogModel.LogModel.LogLevel level = LogModel.LogModel.LogLevel.INFO)
        {
            // FATAL goes to the error log with no exception attached; every other level goes to
            // the normal log.
            if (level == LogModel.LogModel.LogLevel.FATAL)
                LogHelper.Instance.Error(msg, null);
            else
                LogHelper.Instance.Log(msg);
        }
    }
}

namespace BN_Base.Common.LogModel
{
    public static class LogModel
    {
        public enum LogLevel
        {
            INFO,
            FATAL
        }
    }
}

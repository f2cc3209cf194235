using System.Collections.Generic;
using Newtonsoft.Json;

namespace BCA01.MessageModel.app
{
    /// <summary>
    /// 一次功能请求 (与其应答): 请求带要执行的功能, 应答带输出参数或错误
    /// </summary>
    public class MessageBlock
    {
        public string TransNo { get; set; }

        public string Token { get; set; }

        public string ComputerCode { get; set; }

        public string DriverID { get; set; }

        public string UserID { get; set; }

        public Dictionary<string, object> Parameters { get; set; }

        /// <summary>
        /// 要执行的功能
        /// </summary>
        public List<FunctionData> Functions { get; set; }

        /// <summary>
        /// 应答的输出参数 (如 "@O_Info")
        /// </summary>
        public Dictionary<string, object> OutputParameters { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// 应答的错误讯息
        /// </summary>
        public string ErrorMessage { get; set; }

        [JsonIgnore]
        public bool HasError => !string.IsNullOrEmpty(this.ErrorMessage);
    }

    /// <summary>
    /// 请求中的一个功能与其参数
    /// </summary>
    public class FunctionData
    {
        public string FunctionAssembly { get; set; }

        public string FunctionName { get; set; }

        public Dictionary<string, string> Parameters { get; set; }
    }
}

using System.Security.Cryptography;
using System.Windows.Controls;
using BN_Base;
using BN_Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace CardManagement.Models
{
    /// <summary>
    /// 手牌卡状态模型
    /// </summary>
    public class HandCardStatusModel
    {
        private string _code;
        private string _name;

        public string code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}

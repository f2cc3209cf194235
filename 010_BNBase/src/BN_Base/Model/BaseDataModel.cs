/*
 * Holds a code and a message string as a plain settable pair; both stay null until assigned.
 */
namespace BN_Base.Model
{
    public class BaseDataModel
    {
        private string _code;
        /// <summary>
        /// 编码
        /// </summary>
        public string code { get => _code; set => _code = value; }

        private string _msg;
        /// <summary>
        /// 返回信息
        /// </summary>
        public string msg { get => _msg; set => _msg = value; }
    }
}

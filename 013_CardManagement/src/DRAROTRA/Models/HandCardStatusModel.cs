/*
 * Pairs a status code with its name and adds a hand card count and a colour, all as text.
 */
namespace DRAROTRA.Models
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

        /// <summary>
        /// 状态编码
        /// </summary>
        public string StatusCode
        {
            // Reads and writes the same field as code, so setting StatusCode also changes code,
            // and the reverse.
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// 状态名称
        /// </summary>
        public string StatusName
        {
            // Shares the field behind name in the same way, so name and StatusName always return
            // the same value.
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 手牌数
        /// </summary>
        public string Count { get; set; }

        /// <summary>
        /// 状态颜色
        /// </summary>
        public string Color { get; set; }
    }
}

/*
 * Holds a hard card type as a code and name pair, with MenuName returning the name again,
 * read-only.
 */
namespace DRAROTRA.Models
{
    /// <summary>
    /// 硬卡类型模型
    /// </summary>
    public class HardCardTypeModel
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
        /// 菜单名称
        /// </summary>
        public string MenuName
        {
            // Returns name and has no setter, so it changes only when name is set.
            get { return _name; }
        }
    }
}

/*
 * Holds one key and value pair of request parameters. The parameterless constructor leaves both
 * null, and the other sets both at once.
 */
namespace BN_Base.Models
{
    /// <summary>
    /// 请求参数的一项
    /// </summary>
    public class KeyValueModel
    {
        public KeyValueModel()
        {
        }

        public KeyValueModel(string key, string value)
        {
            this.Key = key;
            this.Value = value;
        }

        public string Key { get; set; }
        public string Value { get; set; }
    }
}

/*
 * Carries an id and name pair as two plain settable strings.
 */
namespace BBA01.Models
{
    /// <summary>
    ///     担保信息
    /// </summary>
    public class KfGuaranteeModel
    {
        public string id { get; set; }

        public string name { get; set; }
    }
}

/*
 * Names a card-type attribute by a string code fixed at construction. Dsc is the one shared
 * predefined instance, and separately built instances with the same code are distinct objects,
 * because equality is not overridden.
 */
namespace MemberCtrl.Enums
{
    /// <summary>
    /// 卡种属性
    /// </summary>
    public class MemberAttributeType
    {
        /// <summary>
        /// 折扣
        /// </summary>
        public static MemberAttributeType Dsc { get; } = new MemberAttributeType("Dsc");

        public MemberAttributeType(string code)
        {
            this.Code = code;
        }

        public string Code { get; }
    }
}

/*
 * Pairs each enum member with a slash-prefixed string through the Value attribute from BN_Utils.
 */
using BN_Utils;

namespace BN_Base.Comm
{
    public enum Modules
    {
        [Value("/baa00")]
        Module00,
        /// <summary>
        /// The string does not follow its member's number, so read each member's string from its
        /// attribute.
        /// </summary>
        [Value("/drarotra")]
        Module01,
        [Value("/bba01")]
        Module02,
        [Value("/bca01")]
        Module03,
        [Value("/bda01")]
        Module04,
        [Value("/bda02")]
        Module05,
        [Value("/bea01")]
        Module06,
        [Value("/caa01")]
        Module07,
        [Value("/caa04")]
        Module08,
        [Value("/bfa01")]
        Module09,
        /// <summary>
        /// These last three members are named after their own strings.
        /// </summary>
        [Value("/bncharts")]
        Bncharts,
        [Value("/bnbusiness")]
        Bnbusiness,
        [Value("/bnsystem")]
        Bnsystem
    }
}

/*
 * Carries card numbers between windows through two settable string properties.
 */
namespace PrideTro.Model
{
    /// <summary>
    /// 画面间传递的卡号
    /// </summary>
    public class TokenParameters
    {
        public string ReqCardNo { get; set; }

        public string TokenCardNo { get; set; }
    }
}

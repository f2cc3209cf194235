/*
 * Holds constant prompt texts shared across the program's screens.
 */
namespace PrideTro
{
    /// <summary>
    /// 提示文字
    /// </summary>
    public static class Prompt
    {
        public const string NotInputCardNumber = "请输入卡号";

        public const string Wechat_number = "微信号";
    }
}

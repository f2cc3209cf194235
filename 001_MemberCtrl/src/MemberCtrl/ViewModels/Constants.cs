/*
 * Holds the message shown when the server cannot be reached.
 */
namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 会员界面的提示
    /// </summary>
    public static class Constants
    {
        public const string ERR_CONNECT_SERVER = "连接服务器失败, 请检查网络";
    }
}

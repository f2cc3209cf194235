/*
 * Holds the keys request parameters are sent under and the "Assigning" value. Global reads the
 * session token from NetUtil and exposes the logged-in staff id.
 */
using BN_Base.Net;

namespace BDA01.Tool
{
    /// <summary>
    /// 请求参数的键
    /// </summary>
    public static class Constant
    {
        public const string ACTION_KEY = "action";
        public const string TOKEN_KEY = "token";
        public const string HOTEL_ID = "hotelId";
        public const string CARD_NO = "cardNo";
        public const string USER_ID = "userId";

        /// <summary>
        /// 分配 (AssignOrder)
        /// </summary>
        public const string Assigning = "Assigning";
    }

    /// <summary>
    /// 登录的会话: 令牌与用户
    /// </summary>
    public static class Global
    {
        public static string Token => NetUtil.Token;

        /// <summary>
        /// A new GlobalUser is built on every read. UserID is null when Common.userInfo is null.
        /// </summary>
        public static GlobalUser UserInfo => new GlobalUser { UserID = BN_Base.Comm.Common.userInfo?.staffId };
    }

    public class GlobalUser
    {
        public string UserID { get; set; }
    }
}

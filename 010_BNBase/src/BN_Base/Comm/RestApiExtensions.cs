/*
 * Adds a call to IRestApi that fetches the current operator's permissions from the server.
 */
using BN_Base.Dto;
using BN_Base.Net;
using BN_Utils.Utils.RestSharp;

namespace BN_Base.Comm
{
    public static class RestApiExtensions
    {
        /// <summary>
        /// 当前操作员的权限
        /// </summary>
        public static MyAuthsRes GetMyAuths(this IRestApi api)
        {
            // TrimEnd prevents a double slash when ServerUrl ends with '/'.
            return api.Post<MyAuthsRes>(NetUtil.ServerUrl.TrimEnd('/') + "/bnbase/getmyauths", new { });
        }
    }
}

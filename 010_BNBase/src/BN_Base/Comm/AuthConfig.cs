/*
 * Static helpers that fetch the current user's authorisation records from the REST API and hand
 * request data on as a string-keyed dictionary.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;

namespace BN_Base.Comm
{
    /// <summary>
    /// 权限配置表
    /// </summary>
    public static class AuthConfig
    {
        public static void InitAuthMap()
        {
            // Reading BnApplication.RestApi first runs its static constructor, which creates the
            // API object.
            var backAuths = BnApplication.RestApi.GetMyAuths().GetDataArray();
            var hasAuths = new List<string>();
            foreach (var item in backAuths)
            {
                if (item.AUTH_CODE != "")
                    hasAuths.Add(item.AUTH_CODE);
            }
        }

        public static Dictionary<string, object> ModelToDic2<T>(this T obj) where T : class
        {
            return null;
        }
        /// <summary>
        /// 加密data
        /// </summary>
        /// <param name="url"></param>
        /// <param name="data1"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static void CheckAuth(string url, object data1, out Dictionary<string, object> data)
        {
            // The as cast yields null when data1 is null or is not a Dictionary<string, object>.
            data = (data1 as Dictionary<string, object>);
        }
    }
}

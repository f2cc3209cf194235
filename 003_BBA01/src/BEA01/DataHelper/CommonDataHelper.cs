using BN_Base.Net;

namespace BEA01.DataHelper
{
    /// <summary>
    /// 模块请求: POST 到 "<模块>/<方法>" (小写)
    /// </summary>
    public static class CommonDataHelper
    {
        /// <summary>
        /// Both names are lowercased, so ("BEA01", "GetList") posts to "bea01/getlist". A null
        /// module or method throws before any request.
        /// </summary>
        public static object PostReq(string module, string method, object req = null)
        {
            return NetUtil.httpRequest(module.ToLower() + "/" + method.ToLower(), HttpType.Post, req);
        }
    }
}

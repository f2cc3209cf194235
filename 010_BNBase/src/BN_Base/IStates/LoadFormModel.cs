/*
 * Immutable pair of a server path and its string parameters, stored as given; Params is null if
 * null is passed.
 */
using System.Collections.Generic;

namespace BN_Base
{
    /// <summary>
    /// 请求: 服务端路径与参数
    /// </summary>
    public class LoadFormModel
    {
        public string Url { get; }

        public Dictionary<string, string> Params { get; }

        public LoadFormModel(string url, Dictionary<string, string> param)
        {
            Url = url;
            Params = param;
        }
    }
}

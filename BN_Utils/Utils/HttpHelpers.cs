/*
 * HTTP helpers. One is a synchronous health probe that turns any outcome into a status code. The
 * other is an async POST over one shared HttpClient, where each call's timeout comes from a
 * cancellation token.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BN_Utils.Utils
{
    public static class HttpHelpers
    {
        /// <summary>
        /// The client timeout is infinite, so only the CancellationTokenSource in each call limits
        /// a request.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        /// <summary>
        /// 服务健康度: GET url 的 HTTP 状态码, 无应答为 0
        /// </summary>
        public static int Health(string url, int time = 5000)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = time;
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return (int)response.StatusCode;
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse response)
            {
                // An error status such as 500 comes as a WebException that carries the response,
                // so its code is returned, for example 500.
                using (response)
                {
                    return (int)response.StatusCode;
                }
            }
            catch (Exception)
            {
                // Timeouts, name-resolution failures and malformed urls all give 0.
                return 0;
            }
        }

        /// <summary>
        /// POST 表单, 返回状态码与应答内容 (内容由调用方读取)
        /// </summary>
        public static async Task<PostResult> HttpPostToObject(string url, HttpContent content, int time = 30000)
        {
            using (var cts = new CancellationTokenSource(time))
            {
                // When the token expires, a cancellation exception reaches the caller. The
                // response is not disposed here, because its Content is handed back for the caller
                // to read.
                HttpResponseMessage response = await client.PostAsync(url, content, cts.Token).ConfigureAwait(false);
                return new PostResult { Code = (int)response.StatusCode, Content = response.Content };
            }
        }

        public class PostResult
        {
            public int Code { get; set; }

            public HttpContent Content { get; set; }
        }
    }
}

/*
 * Wraps RestSharp for JSON GET and POST calls. Every public Get and Post overload goes through
 * GetApi or PostApi. These check connectivity and build a request with a user-name header, an
 * optional signed Authorization header, an optional JSON body and parameters from an object's
 * properties. They then execute the request and throw on an unsuccessful response. The public
 * methods return only the deserialized Data, and the Test variants turn any exception into
 * default(T). Auth builds the signature as a lowercase MD5 hex digest of name=value pairs sorted
 * by name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using BN_Base.Views;
using RestSharp.Deserializers;
using System.Net;
using MaterialDesignThemes.Wpf;

namespace BN_Base.Comm
{
    /// <summary>
    /// 負責: Rest-API 請求/包裝/回應 等功能
    /// </summary>
    public class RestApi : BN_Utils.Utils.RestSharp.IRestApi
    {
        /// <summary>
        /// 使用 get 方式, 取得 json 資料
        /// </summary>
        public T Get<T>(string url)
        {
            // Each shorter overload passes null for the arguments it omits, and a null formData,
            // param or header just skips that part of the request.
            return Get<T>(url, null);
        }

        /// <summary>
        /// 使用 get 方式, 取得 json 資料
        /// </summary>
        public T Get<T>(string url, object formData)
        {
            return Get<T>(url, formData, null);
        }

        /// <summary>
        /// 使用 get 方式, 取得 json 資料
        /// </summary>
        public T Get<T>(string url, object formData, object param)
        {
            return Get<T>(url, formData, param, null);
        }

        /// <summary>
        /// 使用 get 方式, 取得 json 資料
        /// </summary>
        public T Get<T>(string url, object formData, object param, object header)
        {
            // GetApi throws when the connectivity check fails or the response is unsuccessful, and
            // this overload lets that exception reach the caller.
            var reval = GetApi<T>(url, formData, param, header);
            return reval.Data;
        }

        /// <summary>
        /// 使用 get 方式, 取得 json 資料 (即便有例外，也不進行警示)
        /// </summary>
        public T GetTest<T>(string url, object formData, object param, object header)
        {
            try
            {
                // Any exception from GetApi, whether from connectivity, the header members or the
                // response, is caught, and default(T) is returned instead, for example null for a
                // class or 0 for int.
                var reval = GetApi<T>(url, formData, param, header);
                return reval.Data;
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// 使用 post 方式, 取得 json 資料
        /// </summary>
        public T Post<T>(string url, object formData)
        {
            return Post<T>(url, formData, null);
        }

        /// <summary>
        /// 使用 post 方式, 取得 json 資料
        /// </summary>
        public T Post<T>(string url, object formData, object param)
        {
            return Post<T>(url, formData, param, null);
        }

        /// <summary>
        /// 使用 post 方式, 取得 json 資料
        /// </summary>
        public T Post<T>(string url, object formData, object param, object header)
        {
            var reval = PostApi<T>(url, formData, param, header);
            return reval.Data;
        }

        /// <summary>
        /// 使用 post 方式, 取得 json 資料 (即便有例外，也不進行警示)
        /// </summary>
        public T PostTest<T>(string url, object formData, object param, object header)
        {
            try
            {
                // Same catch-all behaviour as GetTest, applied to the POST path.
                var reval = PostApi<T>(url, formData, param, header);
                return reval.Data;
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// 發送 API 請求
        /// </summary>
        static RestSharp.IRestResponse<T> PostApi<T>(dynamic url, dynamic formData, dynamic param, dynamic header)
        {
            // The arguments are dynamic, so header may be any object with token, timestamp, nonce
            // and data members that cast to string. A missing member fails only at run time.
            // Connectivity is checked before anything is built, and its out message goes into the
            // exception.
            string msg = null;
            var b1 = Utils.客戶端.檢查網路連線(out msg);
            if (b1 == false)
            {
                throw new Exception($"請求狀態異常, 而且更進行一步檢查 : {msg}");
            }

            IRestResponse<T> reval = null;
            // A new client is created on every call, with the whole url as its base address.
            var client = new RestSharp.RestClient(url);
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);
            request.RequestFormat = RestSharp.DataFormat.Json;

            // Common.userInfo must already be populated, because its code is read on every
            // request.
            request.AddHeader("unionsaas-username", Common.userInfo.code);

            if (header != null)
            {
                // The Authorization value is the 32-character lowercase hex string from Auth,
                // placed after the Basic prefix with no further encoding.
                request.AddHeader("Authorization", $"Basic {RestApi.Auth((string)header.token, (string)header.timestamp, (string)header.nonce, (string)header.data, "YOUR_API_SIGN_KEY")}");
            }

            request.AddHeader("Accept", "application/json");

            if (formData != null)
            {
                request.AddParameter("application/json", JsonConvert.SerializeObject(formData), RestSharp.ParameterType.RequestBody);
            }

            if (param != null)
            {
                // AddParam adds each public property as a RestSharp parameter of the default type.
                AddParam(request, param);
            }

            //執行
            reval = client.Execute<T>(request);

            //檢查回應
            if (reval.IsSuccessful == false)
            {
                // IsSuccessful is false both for transport errors and for non-2xx status codes.
                // The message prefers ErrorMessage and falls back to the response body.
                throw new Exception($"請求狀態異常 - 請查看問題集錦 : {reval.ErrorMessage ?? reval.Content}");
            }
            return reval;
        }

        /// <summary>
        /// 發送 API 請求
        /// </summary>
        static RestSharp.IRestResponse<T> GetApi<T>(dynamic url, dynamic formData, dynamic param, dynamic header)
        {
            string msg = null;
            var b1 = Utils.客戶端.檢查網路連線(out msg);
            if (b1 == false)
            {
                throw new Exception($"請求狀態異常, 而且更進行一步檢查 : {msg}");
            }

            IRestResponse<T> reval = null;
            var client = new RestSharp.RestClient(url);
            var request = new RestSharp.RestRequest(RestSharp.Method.GET);
            request.RequestFormat = RestSharp.DataFormat.Json;

            request.AddHeader("unionsaas-username", Common.userInfo.code);

            if (header != null)
            {
                request.AddHeader("Authorization", $"Basic {RestApi.Auth((string)header.token, (string)header.timestamp, (string)header.nonce, (string)header.data, "YOUR_API_SIGN_KEY")}");
            }

            request.AddHeader("Accept", "application/json");

            if (formData != null)
            {
                // GetApi attaches a JSON body in the same way as PostApi whenever formData is
                // given.
                request.AddParameter("application/json", JsonConvert.SerializeObject(formData), RestSharp.ParameterType.RequestBody);
            }

            if (param != null)
            {
                AddParam(request, param);
            }

            //執行
            reval = client.Execute<T>(request);

            //檢查回應
            if (reval.IsSuccessful == false)
            {
                throw new Exception($"請求狀態異常 - 請查看問題集錦 : {reval.ErrorMessage ?? reval.Content}");
            }
            return reval;
        }

        /// <summary>
        /// param 的各属性作为请求参数
        /// </summary>
        static void AddParam(RestSharp.IRestRequest request, object param)
        {
            // Reflection runs over the runtime type, so new { id = 5, name = "a" } yields the
            // parameters id=5 and name=a.
            foreach (var property in param.GetType().GetProperties())
            {
                request.AddParameter(property.Name, property.GetValue(param));
            }
        }

        /// <summary>
        /// MD5加密
        /// </summary>
        public static string Auth(string token, string timestamp, string nonce, string data, string key)
        {
            // The five values are stored under fixed names, and those names, not the insertion
            // order, decide their position in the signed string.
            Hashtable ht = new Hashtable();
            ht.Add("token", token);
            ht.Add("timestamp", timestamp);
            ht.Add("nonce", nonce);
            ht.Add("data", data);
            ht.Add("key", key);

            var keys = ht.Keys.Cast<string>();
            // Sorting by name gives data, key, nonce, timestamp, token. With data "d", key k,
            // nonce "n", timestamp "100" and token "t1", the string is
            // data=d&key=k&nonce=n&timestamp=100&token=t1.
            string dataDictionarySortByKey = string.Join("&", keys.OrderBy(x => x).ToList().Select(x => $"{x}={ht[x]}"));

            // Encoding.ASCII replaces any non-ASCII character with '?' before hashing, so both
            // sides must sign the same replaced text.
            byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(dataDictionarySortByKey));
            // BitConverter yields uppercase pairs such as "AB-01-…"; removing the dashes leaves 32
            // hex characters for the 16-byte hash.
            string solution = BitConverter.ToString(hash).Replace("-", ""); //32個字符

            return solution.ToLower();
        }

        /// <summary>
        /// 正在更新資料 - 讀秒中
        /// </summary>
        private static bool ShowUpdatingDialog(dynamic d)
        {
            // Shows a ProgressDialog in the dialog host named "RootDialog" and reports whether
            // Show returned a non-null value.
            return DialogHost.Show(new ProgressDialog(), "RootDialog") != null;
        }

    }
}

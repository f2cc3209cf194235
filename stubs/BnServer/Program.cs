// Stand-in for the BN backend server, which can't be had: it lets BN_SAAS.exe run. It has no logic of
// the backend: every POST gets the envelope {"code":"0000","msg":"","data":...}; the login path accepts
// any user and password and answers a session (token) for the posted user; any other path answers the
// JSON file <DataFolder>/<path>.json as data, or null when there is none.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BnServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string port = ConfigurationManager.AppSettings["Port"] ?? "8090";
            string loginPath = ConfigurationManager.AppSettings["LoginPath"] ?? "bnbase/loginmod";
            string dataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DataFolder"] ?? "data");
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("BnServer: http://127.0.0.1:" + port + "/ (data: " + dataFolder + "), Ctrl+C to stop");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    string path = context.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    object data = path == loginPath ? Login(body) : Data(dataFolder, path);
                    Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + path + " " + body);
                    Answer(context, JsonConvert.SerializeObject(new { code = "0000", msg = "", data }));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    try
                    {
                        Answer(context, JsonConvert.SerializeObject(new { code = "9999", msg = ex.Message, data = (object)null }));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 登录: 为提交的用户开一个会话
        /// </summary>
        private static object Login(string body)
        {
            JObject req = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
            string userName = (string)req["userName"] ?? "";
            return new
            {
                userInfo = new { staffId = userName, name = userName, code = userName },
                roleAuthList = new object[0],
                secret = "",
                token = Guid.NewGuid().ToString("N")
            };
        }

        /// <summary>
        /// 数据目录下该路径的 JSON 文件, 没有时为 null
        /// </summary>
        private static JToken Data(string dataFolder, string path)
        {
            string file = Path.Combine(dataFolder, path.Replace('/', Path.DirectorySeparatorChar) + ".json");
            return File.Exists(file) ? JToken.Parse(File.ReadAllText(file, Encoding.UTF8)) : null;
        }

        private static void Answer(HttpListenerContext context, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}

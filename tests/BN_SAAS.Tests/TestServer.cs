using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BN_Base.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BN_SAAS.Tests
{
    /// <summary>
    /// The server of a test: a local HttpListener on 127.0.0.1 that NetUtil is pointed at.
    /// It keeps each request (path and JSON body) and answers with the envelope the test sets.
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Field initializers run before the constructor sets ServerUrl, so this holds the earlier
        /// URL that Dispose restores.
        /// </summary>
        private readonly string previousUrl = NetUtil.ServerUrl;

        public List<KeyValuePair<string, JToken>> Requests { get; } = new List<KeyValuePair<string, JToken>>();

        /// <summary>Answers a path with its response text; by default an empty success envelope.</summary>
        public Func<string, string> Answer { get; set; } = path => Envelope(null);

        public TestServer()
        {
            // Binding port 0 lets the OS pick a free port; the probe is stopped at once so
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(url);
            listener.Start();
            // ServerUrl is static, so only one server may be live at a time, which is why the
            // assembly turns off parallel tests.
            NetUtil.ServerUrl = url;
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Answers every path with this data in a success envelope.</summary>
        public TestServer Returns(object data)
        {
            Answer = path => Envelope(data);
            return this;
        }

        /// <summary>
        /// Envelope(null) gives {"code":"0000","msg":"","data":null}.
        /// </summary>
        public static string Envelope(object data, string code = "0000", string msg = "")
        {
            return JsonConvert.SerializeObject(new { code, msg, data });
        }

        /// <summary>The path of the one request the code sent.</summary>
        public string Path => Assert.Single(Requests).Key;

        /// <summary>The body of the one request the code sent.</summary>
        public JToken Body => Assert.Single(Requests).Value;

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Once Dispose closes the listener, GetContext throws, and returning ends the
                    // thread.
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                // A request to "/user/login" is stored as "user/login".
                string path = context.Request.Url.AbsolutePath.TrimStart('/');
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                // Requests is written from the server thread while the test thread reads it.
                lock (Requests)
                {
                    Requests.Add(new KeyValuePair<string, JToken>(path, JsonConvert.DeserializeObject<JToken>(body)));
                }
                // A null answer is sent as an empty body.
                byte[] answer = Encoding.UTF8.GetBytes(Answer(path) ?? "");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
            NetUtil.ServerUrl = previousUrl;
        }
    }
}

/*
 * Implements a small MQTT 3.1.1 client over raw TCP. MqttConnect starts a background thread that
 * connects, sends CONNECT, waits for CONNACK, resubscribes every recorded topic and then reads
 * packets until the socket fails, reconnecting after a pause when AutoReconnect is on. Incoming
 * PUBLISH packets go through Deliver to a raw callback, an IMqttFuncInterface, an event and
 * per-topic option handlers. A timer sends PINGREQ and closes a silent socket, which makes the
 * read fail and starts a reconnect. The lock on the topics dictionary guards the subscription maps
 * and IsConnected, and a separate lock serialises all writes to the stream.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BN_Utils.Utils
{
    /// <summary>
    /// MQTT 3.1.1 客户端（TCP）。后台线程接收消息，交给 IMqttFuncInterface.MqttExecute，断线后自动重连并重新订阅
    /// </summary>
    public class MqttNetApi
    {
        // 不带服务器参数的形式（init/connect/Init/CreateInstance）所用的设置，由程序启动时赋值
        public static string DefaultIP = "127.0.0.1";
        /// <summary>
        /// Used whenever MqttConnect receives a port of 0 or less.
        /// </summary>
        public static int DefaultPort = 1883;
        public static string DefaultUserName = "";
        public static string DefaultPassword = "";
        public static string DefaultTopic = "#";
        public static string DefaultTopicOrderPub = "order_pub";

        private IMqttFuncInterface funcInterface;
        private Action<string, byte[]> onMessage;
        private MqttConfigOption option;
        private int optionId;
        private string userName, password, clientId;
        /// <summary>
        /// Maps each topic filter to its QoS and doubles as the lock for topics, subscribeResults,
        /// subscribeIds and IsConnected, so subscribing and connecting can't interleave.
        /// </summary>
        private readonly Dictionary<string, int> topics = new Dictionary<string, int>();
        private readonly Dictionary<string, Action<bool>> subscribeResults = new Dictionary<string, Action<bool>>();
        /// <summary>
        /// Maps the packet id of each SUBSCRIBE sent to its topic, so a SUBACK, which only carries
        /// the id, can find the callback.
        /// </summary>
        private readonly Dictionary<int, string> subscribeIds = new Dictionary<int, string>();
        /// <summary>
        /// Writes come from the receive thread (PUBACK), the ping timer and callers, so each packet
        /// is written whole under this lock.
        /// </summary>
        private readonly object sendLock = new object();
        /// <summary>
        /// Set after each connection attempt, whether it succeeded or failed; CreateInstance blocks
        /// on it.
        /// </summary>
        private readonly ManualResetEvent attempted = new ManualResetEvent(false);
        private TcpClient tcp;
        private Stream stream;
        private Timer pingTimer;
        /// <summary>
        /// Volatile because the receive thread polls it while MqttDestory sets it from another
        /// thread.
        /// </summary>
        private volatile bool closed;
        /// <summary>
        /// Stamped on every packet received; Ping compares it against the keep-alive.
        /// </summary>
        private DateTime lastReceived;
        private int packetId;

        public string IP { get; private set; }
        public int Port { get; private set; }
        public string IPB { get { return this.IP; } }
        public int PortB { get { return this.Port; } }
        public string TopicOrderPub { get; set; } = DefaultTopicOrderPub;
        public bool IsConnected { get; private set; }
        public string LastError { get; private set; }
        public object StrParams { get; private set; }
        public ushort KeepAlive { get; set; } = 60;         //秒
        public double ConnectTimeout { get; set; } = 5;     //秒
        public bool AutoReconnect { get; set; } = true;

        /// <summary>
        /// 收到消息（主题，内容）
        /// </summary>
        public event Action<string, string> onFuncCallHandle;

        public MqttNetApi() { }

        public MqttNetApi(IMqttFuncInterface funcInterface)
        {
            this.funcInterface = funcInterface;
        }

        /// <summary>
        /// 按 MqttConfigOption.GetInstance(clientId) 的设置连接（调用 Init）
        /// </summary>
        public MqttNetApi(int clientId, double timeoutSeconds, bool autoReconnect)
        {
            this.optionId = clientId;
            this.ConnectTimeout = timeoutSeconds;
            this.AutoReconnect = autoReconnect;
        }

        /// <summary>
        /// 连接服务器（后台线程连接、接收、重连）
        /// </summary>
        /// <param name="onMessage">收到消息时调用（主题，原始内容）</param>
        /// <param name="port">0 为 DefaultPort</param>
        public void MqttConnect(string ip, string userName, string password, string clientId, Action<string, byte[]> onMessage = null, int port = 0)
        {
            this.IP = ip;
            this.Port = port > 0 ? port : DefaultPort;
            this.userName = userName;
            this.password = password;
            // With no client id given, generates "bn" plus 20 hex digits of a new GUID, 22
            // characters in total.
            this.clientId = string.IsNullOrEmpty(clientId) ? "bn" + Guid.NewGuid().ToString("N").Substring(0, 20) : clientId;
            if (onMessage != null) this.onMessage = onMessage;
            this.closed = false;
            // A background thread, so it doesn't keep the process alive on exit.
            new Thread(this.Run) { IsBackground = true, Name = "MqttNetApi " + this.clientId }.Start();
        }

        /// <summary>
        /// 订阅主题（未连接时记下，连接后订阅），subscribed 收到 SUBACK 时调用
        /// </summary>
        public void MqttSubscribe(string topic, int qos = 0, Action<bool> subscribed = null)
        {
            lock (this.topics)
            {
                // A requested QoS of 2 is stored and subscribed as 1.
                this.topics[topic] = Math.Min(qos, 1);
                if (subscribed != null) this.subscribeResults[topic] = subscribed;
                // When not connected, the topic is only recorded; Open subscribes all recorded
                // topics once CONNACK arrives.
                if (this.IsConnected) this.SendSubscribe(topic, this.topics[topic]);
            }
        }

        /// <summary>
        /// 发布消息（UTF-8）
        /// </summary>
        public void MqttPublish(string topic, string payload, int qos = 0, bool retain = false)
        {
            if (!this.IsConnected) throw new InvalidOperationException("MQTT未连接");
            MemoryStream body = new MemoryStream();
            WriteString(body, topic);
            // MQTT puts a packet id only in QoS 1 or 2 publishes.
            if (qos > 0) WriteId(body, this.NextId());
            byte[] data = Encoding.UTF8.GetBytes(payload ?? "");
            body.Write(data, 0, data.Length);
            // For example, QoS 1 without retain gives header 0x30 | 0x02 = 0x32.
            this.Send(0x30 | (qos > 0 ? 0x02 : 0) | (retain ? 0x01 : 0), body.ToArray());
        }

        /// <summary>
        /// 断开连接，停止接收
        /// </summary>
        public void MqttDestory()
        {
            this.closed = true;
            // Sends DISCONNECT as best effort; a broken stream is ignored because Drop closes the
            // socket anyway.
            try { if (this.IsConnected) this.Send(0xE0, new byte[0]); } catch { }
            this.Drop();
        }

        #region 其他调用形式
        public void init() { this.connect(); }

        public void connect(string host = null)
        {
            this.MqttConnect(host ?? DefaultIP, DefaultUserName, DefaultPassword, null, null, DefaultPort);
            this.MqttSubscribe(DefaultTopic);
        }

        public void setStrParams(object param) { this.StrParams = param; }

        public void SetFuncInterface(IMqttFuncInterface funcInterface) { this.funcInterface = funcInterface; }

        public void Subscribe(string topic, Action<bool> subscribed) { this.MqttSubscribe(topic, 0, subscribed); }

        public void Disconnect() { this.MqttDestory(); }

        public void ClosePublishClient() { this.MqttDestory(); }

        public void CloseSubscribeClient() { this.MqttDestory(); }

        public Task Publish(string topic, object parameters)
        {
            // Serialises the object to JSON and publishes it on the thread pool, so a "not
            // connected" exception surfaces through the returned task.
            return Task.Run(() => this.MqttPublish(topic, JsonConvert.SerializeObject(parameters)));
        }

        public void Init()
        {
            // Prefers an option stored by SetMQTTConfigInfo for this id, and otherwise falls back
            // to a new default one.
            lock (MqttConfigOption.Options) MqttConfigOption.Options.TryGetValue(this.optionId, out this.option);
            this.option = this.option ?? MqttConfigOption.GetInstance(this.optionId);
            this.MqttConnect(this.option.IP, this.option.UserName, this.option.Password, null, null, this.option.Port);
            foreach (MqttNetModel model in this.option.Topics) this.MqttSubscribe(model.Topic, model.Qos);
        }

        public static void SetMQTTConfigInfo(int clientId, MqttConfigOption option)
        {
            lock (MqttConfigOption.Options) MqttConfigOption.Options[clientId] = option;
        }

        /// <summary>
        /// 用默认设置连接并订阅 TopicOrderPub，返回错误信息（成功为 null）
        /// </summary>
        public static string CreateInstance(IMqttFuncInterface funcInterface, out MqttNetApi api)
        {
            api = new MqttNetApi(funcInterface);
            // Subscribing first only records the topic, so Open subscribes it as soon as the
            // connection is up.
            api.MqttSubscribe(api.TopicOrderPub, 1);
            api.MqttConnect(DefaultIP, DefaultUserName, DefaultPassword, null, null, DefaultPort);
            // Blocks until the first attempt has either connected or failed, so IsConnected and
            // LastError are settled before being read.
            api.attempted.WaitOne();
            return api.IsConnected ? null : api.LastError;
        }

        public static T GetInstance<T>() where T : new()
        {
            return Single<T>.Instance;
        }

        private static class Single<T> where T : new()
        {
            /// <summary>
            /// The static field is created on first access of Single&lt;T&gt;, giving one shared
            /// instance per type T.
            /// </summary>
            public static readonly T Instance = new T();
        }
        #endregion

        private void Run()
        {
            // Each pass makes one connection; a read failure, timeout or refusal ends the pass
            // with an exception.
            while (!this.closed)
            {
                try
                {
                    this.Open();
                    // Signals success before entering the receive loop, which only returns by
                    // throwing or on close.
                    this.attempted.Set();
                    while (!this.closed) this.Receive();
                }
                catch (Exception ex)
                {
                    this.LastError = ex.Message;
                    this.attempted.Set();
                }
                // Runs after every pass to release the socket and timer and mark the client
                // disconnected before any retry.
                this.Drop();
                if (!this.AutoReconnect) break;
                // Waits 50 × 100 ms = 5 s, but checks closed every 100 ms so MqttDestory ends the
                // thread quickly.
                for (int i = 0; i < 50 && !this.closed; i++) Thread.Sleep(100);   //5秒后重连
            }
        }

        private void Open()
        {
            TcpClient client = new TcpClient();
            this.tcp = client;
            // TcpClient has no connect timeout of its own here, so the async connect is awaited
            // for ConnectTimeout seconds.
            IAsyncResult ar = client.BeginConnect(this.IP, this.Port, null, null);
            if (!ar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(this.ConnectTimeout)))
            {
                throw new TimeoutException("连接MQTT服务器超时 " + this.IP + ":" + this.Port);
            }
            client.EndConnect(ar);
            this.stream = client.GetStream();

            // CONNECT：协议 MQTT 3.1.1，clean session，可选用户名/密码
            bool hasUser = !string.IsNullOrEmpty(this.userName);
            // A password flag without a user name isn't allowed in MQTT 3.1.1, so a password is
            // sent only alongside a user name.
            bool hasPassword = hasUser && !string.IsNullOrEmpty(this.password);
            MemoryStream body = new MemoryStream();
            WriteString(body, "MQTT");
            // Protocol level 4 means MQTT 3.1.1.
            body.WriteByte(4);
            // 0x02 requests a clean session, 0x80 marks a user name and 0x40 a password; with
            // both, the flags are 0xC2.
            body.WriteByte((byte)(0x02 | (hasUser ? 0x80 : 0) | (hasPassword ? 0x40 : 0)));
            // Keep-alive goes on the wire as a two-byte big-endian count of seconds.
            WriteId(body, this.KeepAlive);
            WriteString(body, this.clientId);
            if (hasUser) WriteString(body, this.userName);
            if (hasPassword) WriteString(body, this.password);
            this.Send(0x10, body.ToArray());

            // CONNACK
            this.stream.ReadTimeout = (int)(this.ConnectTimeout * 1000);
            byte[] ack;
            // The packet type is the high nibble; CONNACK is type 2, and its second byte is the
            // return code, where 0 means accepted.
            if (this.ReadPacket(out ack) >> 4 != 2 || ack.Length < 2) throw new IOException("MQTT服务器没有回应CONNACK");
            if (ack[1] != 0) throw new IOException("MQTT服务器拒绝连接，返回码 " + ack[1]);
            // Only the CONNACK wait is bounded; from here on, a silent link is caught by Ping
            // instead.
            this.stream.ReadTimeout = Timeout.Infinite;
            this.lastReceived = DateTime.Now;

            // IsConnected is set and the recorded topics are subscribed under the same lock, so a
            // concurrent MqttSubscribe sends its topic exactly once.
            lock (this.topics)
            {
                this.IsConnected = true;
                foreach (KeyValuePair<string, int> t in this.topics) this.SendSubscribe(t.Key, t.Value);
            }
            // Pings every half keep-alive in milliseconds; for example, 60 s gives a 30 000 ms
            // period.
            if (this.KeepAlive > 0) this.pingTimer = new Timer(this.Ping, null, this.KeepAlive * 500, this.KeepAlive * 500);
            // Raised on the receive thread, not the UI thread.
            if (this.option != null && this.option.HasConnectMsg != null) this.option.HasConnectMsg(this, EventArgs.Empty);
        }

        private void Receive()
        {
            byte[] body;
            int header = this.ReadPacket(out body);
            this.lastReceived = DateTime.Now;
            // For PUBLISH the body starts with a two-byte topic length; for example, 00 03 'a' '/'
            // 'b' gives topic "a/b" and the payload starts at byte 5.
            if (header >> 4 == 3)   // PUBLISH
            {
                int length = (body[0] << 8) | body[1];
                string topic = Encoding.UTF8.GetString(body, 2, length);
                int pos = 2 + length;
                // Bits 1–2 of the header are the QoS; a QoS 1 or 2 message carries a packet id,
                // which is echoed back in PUBACK.
                if (((header >> 1) & 3) > 0)
                {
                    this.Send(0x40, new byte[] { body[pos], body[pos + 1] });   // PUBACK
                    pos += 2;
                }
                byte[] payload = new byte[body.Length - pos];
                Buffer.BlockCopy(body, pos, payload, 0, payload.Length);
                this.Deliver(topic, payload);
            }
            else if (header >> 4 == 9)  // SUBACK
            {
                string topic;
                Action<bool> subscribed = null;
                lock (this.topics)
                {
                    // A SUBACK is matched to its topic through the packet id, and the callback is
                    // looked up under the lock but invoked outside it.
                    if (this.subscribeIds.TryGetValue((body[0] << 8) | body[1], out topic)) this.subscribeResults.TryGetValue(topic, out subscribed);
                }
                // Return code 0x80 means the broker refused the subscription.
                if (subscribed != null) subscribed(body.Length > 2 && body[2] != 0x80);
            }
        }

        /// <summary>
        /// Runs the handlers in order on the receive thread; an exception in one skips the later
        /// ones but is caught, so the receive loop keeps running.
        /// </summary>
        private void Deliver(string topic, byte[] payload)
        {
            try
            {
                if (this.onMessage != null) this.onMessage(topic, payload);
                string text = Encoding.UTF8.GetString(payload);
                if (this.funcInterface != null) this.funcInterface.MqttExecute(topic, text);
                if (this.onFuncCallHandle != null) this.onFuncCallHandle(topic, text);
                if (this.option != null && this.option.ReceviceMsg != null)
                {
                    foreach (MqttNetModel model in this.option.Topics)
                    {
                        // Every configured filter that matches is notified, so one message can
                        // reach ReceviceMsg several times.
                        if (TopicMatch(model.Topic, topic)) this.option.ReceviceMsg(model, new MqttMessageArgs(topic, payload));
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("MqttNetApi 消息处理异常：" + ex);
            }
        }

        /// <summary>
        /// With KeepAlive 60, a socket that has been silent for more than 90 s is closed; otherwise
        /// a PINGREQ is sent, and its PINGRESP updates lastReceived.
        /// </summary>
        private void Ping(object state)
        {
            try
            {
                // 超过1.5倍keep-alive没有收到服务器的数据：断开，由接收线程重连
                if ((DateTime.Now - this.lastReceived).TotalSeconds > this.KeepAlive * 1.5) this.tcp.Close();
                else this.Send(0xC0, new byte[0]);   // PINGREQ
            }
            catch { }
        }

        private void Drop()
        {
            bool wasConnected;
            lock (this.topics)
            {
                wasConnected = this.IsConnected;
                this.IsConnected = false;
                if (this.pingTimer != null) this.pingTimer.Dispose();
                this.pingTimer = null;
                if (this.tcp != null) this.tcp.Close();
            }
            // The disconnect handler fires only on a transition from connected, so a failed
            // attempt to connect doesn't raise it.
            if (wasConnected && this.option != null && this.option.HasDisConnectMsg != null) this.option.HasDisConnectMsg(this, EventArgs.Empty);
        }

        /// <summary>
        /// Callers hold the topics lock, which guards subscribeIds.
        /// </summary>
        private void SendSubscribe(string topic, int qos)
        {
            int id = this.NextId();
            this.subscribeIds[id] = topic;
            MemoryStream body = new MemoryStream();
            WriteId(body, id);
            WriteString(body, topic);
            body.WriteByte((byte)qos);
            // The SUBSCRIBE header must carry flags 0010, giving 0x82.
            this.Send(0x82, body.ToArray());
        }

        private void Send(int header, byte[] body)
        {
            MemoryStream packet = new MemoryStream();
            packet.WriteByte((byte)header);
            int length = body.Length;
            // Remaining length is encoded 7 bits per byte with a continuation bit; for example,
            // 200 becomes 0xC8 0x01.
            do
            {
                byte b = (byte)(length % 128);
                length /= 128;
                packet.WriteByte(length > 0 ? (byte)(b | 0x80) : b);
            } while (length > 0);
            packet.Write(body, 0, body.Length);
            lock (this.sendLock)
            {
                // GetBuffer avoids copying, and only Length bytes are written, not the whole
                // buffer.
                this.stream.Write(packet.GetBuffer(), 0, (int)packet.Length);
                this.stream.Flush();
            }
        }

        private int ReadPacket(out byte[] body)
        {
            int header = this.ReadByte();
            int length = 0, shift = 0, b;
            do
            {
                b = this.ReadByte();
                // Reverses Send's encoding: 0xC8 0x01 gives 0x48 | (1 << 7) = 200.
                length |= (b & 0x7F) << shift;
                shift += 7;
            } while ((b & 0x80) != 0);
            body = new byte[length];
            // Stream.Read can return fewer bytes than asked for, so it loops until the body is
            // full; 0 means the peer closed.
            for (int read = 0; read < length;)
            {
                int n = this.stream.Read(body, read, length - read);
                if (n <= 0) throw new IOException("MQTT连接已关闭");
                read += n;
            }
            return header;
        }

        private int ReadByte()
        {
            int b = this.stream.ReadByte();
            if (b < 0) throw new IOException("MQTT连接已关闭");
            return b;
        }

        private int NextId()
        {
            // Wraps ids into 1..65535, since 0 isn't a valid MQTT packet id; for example, counter
            // 65535 gives 1.
            return Interlocked.Increment(ref this.packetId) % 65535 + 1;
        }

        private static void WriteId(MemoryStream body, int id)
        {
            body.WriteByte((byte)(id >> 8));
            body.WriteByte((byte)id);
        }

        /// <summary>
        /// MQTT strings are a two-byte big-endian UTF-8 byte count followed by the bytes.
        /// </summary>
        private static void WriteString(MemoryStream body, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            WriteId(body, data.Length);
            body.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Compares filter and topic level by level: "a/+/c" matches "a/b/c", "a/#" matches
        /// "a/b/c", and "a/+" doesn't match "a/b/c" because the level counts differ.
        /// </summary>
        private static bool TopicMatch(string filter, string topic)
        {
            string[] f = filter.Split('/'), t = topic.Split('/');
            for (int i = 0; i < f.Length; i++)
            {
                if (f[i] == "#") return true;
                if (i >= t.Length || (f[i] != "+" && f[i] != t[i])) return false;
            }
            return f.Length == t.Length;
        }

        /// <summary>
        /// 按客户端号保存的连接设置（GetInstance 新建，SetMQTTConfigInfo 保存，Init 使用）
        /// </summary>
        public class MqttConfigOption
        {
            /// <summary>
            /// Shared by every client and accessed only under a lock on the dictionary itself.
            /// </summary>
            internal static readonly Dictionary<int, MqttConfigOption> Options = new Dictionary<int, MqttConfigOption>();

            public string IP { get; set; } = DefaultIP;
            public int Port { get; set; } = DefaultPort;
            public string UserName { get; set; } = DefaultUserName;
            public string Password { get; set; } = DefaultPassword;
            public List<MqttNetModel> Topics { get; } = new List<MqttNetModel>();
            public EventHandler HasConnectMsg { get; set; }
            public EventHandler HasDisConnectMsg { get; set; }
            public Action<MqttNetModel, MqttMessageArgs> ReceviceMsg { get; set; }

            /// <summary>
            /// Always returns a new option holding the Default* values; clientId isn't used.
            /// </summary>
            public static MqttConfigOption GetInstance(int clientId)
            {
                return new MqttConfigOption();
            }
        }

        /// <summary>
        /// 订阅的主题（可带 + # 通配符）
        /// </summary>
        public class MqttNetModel
        {
            public string Topic { get; set; }
            public int Qos { get; set; }
            public byte[] Payload { get; private set; }

            public virtual void SetPayload(byte[] payload)
            {
                this.Payload = payload;
            }
        }

        /// <summary>
        /// Wraps a received topic and payload as an MqttNetModel for ReceviceMsg handlers.
        /// </summary>
        public class MqttMessageArgs : EventArgs
        {
            public MqttMessageArgs(string topic, byte[] payload)
            {
                this.ApplicationMessage = new MqttNetModel { Topic = topic };
                this.ApplicationMessage.SetPayload(payload);
            }

            public bool IsPublish { get { return true; } }
            public MqttNetModel ApplicationMessage { get; private set; }
        }
    }
}

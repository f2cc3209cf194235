/*
 * Broadcasts text lines to TCP clients. Each send first makes sure the listener is running, then
 * writes the UTF-8 line to every connected client and drops any client whose write fails. A
 * background accept loop adds new clients to the shared list, and that list is locked by both
 * sides.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Text;
using BN_Utils;

namespace BDA01.Helpers.Common
{
    /// <summary>
    /// 向连接的客户端 (叫钟屏等) 广播文字: 监听设置 TcpServerPort 的端口, 每条一行 (UTF-8); 未设端口时只记日志
    /// </summary>
    public static class TcpServerHelper
    {
        /// <summary>
        /// Shared by the send path and the accept loop, and always used under lock(clients).
        /// </summary>
        private static readonly List<TcpClient> clients = new List<TcpClient>();
        private static TcpListener listener;

        public static void SendDataToClient(string text)
        {
            LogHelper.Info("广播: " + text);
            // The listener starts on the first broadcast, so no client can be connected yet to
            // receive that first message.
            Start();
            byte[] data = Encoding.UTF8.GetBytes(text + "\n");
            lock (clients)
            {
                // RemoveAll writes to each client inside the lock. A client whose write throws is
                // closed and returned as true, so it is removed in the same pass.
                clients.RemoveAll(c =>
                {
                    try
                    {
                        c.GetStream().Write(data, 0, data.Length);
                        return false;
                    }
                    catch (Exception)
                    {
                        c.Close();
                        return true;
                    }
                });
            }
        }

        private static void Start()
        {
            // Starts at most once. While TcpServerPort is missing or not an integer, listener
            // stays null, so every later send reads the setting again and still only logs.
            if (listener != null || !int.TryParse(ConfigurationManager.AppSettings["TcpServerPort"], out int port))
                return;
            // IPAddress.Any accepts connections on every local interface at the configured port.
            listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            Accept();
        }

        /// <summary>
        /// An async void loop that never ends. Each accepted client is added under the same lock
        /// that the send path uses.
        /// </summary>
        private static async void Accept()
        {
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                lock (clients)
                {
                    clients.Add(client);
                }
            }
        }
    }
}

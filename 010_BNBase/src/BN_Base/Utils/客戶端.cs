using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace BN_Base.Utils
{
    /// <summary>
    /// 本機 (客戶端) 的網路狀態
    /// </summary>
    public static class 客戶端
    {
        /// <summary>
        /// 是否有可用的網路連線; 沒有時 msg 說明原因
        /// </summary>
        public static bool 檢查網路連線(out string msg)
        {
            bool available = NetworkInterface.GetIsNetworkAvailable();
            msg = available ? string.Empty : "本機沒有可用的網路連線";
            return available;
        }

        /// <summary>
        /// 本機的 IPv4 位址 (沒有時為 127.0.0.1)
        /// </summary>
        public static string GetIPAddress()
        {
            IPAddress address = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            return (address ?? IPAddress.Loopback).ToString();
        }
    }
}

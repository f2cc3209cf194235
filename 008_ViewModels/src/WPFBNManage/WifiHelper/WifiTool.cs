/*
 * Reports whether any Wi-Fi adapter is currently up.
 */
using System.Linq;
using System.Net.NetworkInformation;

namespace WPFBNManage.WifiHelper
{
    public static class WifiTool
    {
        /// <summary>
        /// 无线网卡是否已连接
        /// </summary>
        public static bool AccessWifi()
        {
            // Up only means the adapter is active, not that it has internet access.
            return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && n.OperationalStatus == OperationalStatus.Up);
        }
    }
}

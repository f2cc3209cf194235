using System.Configuration;

namespace BNManagerProject
{
    /// <summary>
    /// 门店的设置 (BN_SAAS.exe.config)
    /// </summary>
    public class IpCfgModel
    {
        public static IpCfgModel Instance { get; } = new IpCfgModel();

        /// <summary>
        /// 门店名称 (ShopName)
        /// </summary>
        public string ShopName => ConfigurationManager.AppSettings["ShopName"];
    }

    /// <summary>
    /// 更新服务
    /// </summary>
    public static class ShopCommonController
    {
        /// <summary>
        /// 更新服务的地址 (UpdateServer, 不含端口)
        /// </summary>
        public static string ys => ConfigurationManager.AppSettings["UpdateServer"];
    }
}

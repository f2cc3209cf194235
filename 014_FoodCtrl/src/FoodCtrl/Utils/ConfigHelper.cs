using System.Configuration;

namespace FoodCtrl.Utils
{
    public static class ConfigHelper
    {
        /// <summary>
        /// 是否接收推送的点餐/呼叫 (程序设置 IsTxOrder, "1" 接收, 默认接收)
        /// </summary>
        public static string GetIsTxOrder()
        {
            return ConfigurationManager.AppSettings["IsTxOrder"] ?? "1";
        }
    }
}

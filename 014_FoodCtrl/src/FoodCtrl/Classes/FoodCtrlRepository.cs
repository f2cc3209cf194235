using System.Collections.Generic;
using FoodCtrl.IServices;

namespace FoodCtrl.Classes
{
    /// <summary>
    /// 厨房屏的处理记录: 由服务端保存, 经 IFoodCtrlService.ServeDishes 提交
    /// </summary>
    public class FoodCtrlRepository
    {
        public FoodCtrlRepository(IFoodCtrlService service)
        {
            this.Custom = new CustomRepository(service);
        }

        public CustomRepository Custom { get; }
    }

    public class CustomRepository
    {
        private readonly IFoodCtrlService service;

        public CustomRepository(IFoodCtrlService service)
        {
            this.service = service;
        }

        /// <summary>
        /// 与服务端的连接 (每次请求时建立)
        /// </summary>
        public ServerConnection GetConnection()
        {
            return new ServerConnection();
        }

        /// <summary>
        /// 提交一条处理记录: 以语句的参数 (名称 => 值) 为请求; 语句所写的表在服务端
        /// </summary>
        public void ExecuteWithOpeningConnection(ServerConnection connection, string sql, string[] names, params object[] values)
        {
            Dictionary<string, object> req = new Dictionary<string, object>();
            for (int i = 0; i < names.Length; i++)
            {
                req[names[i]] = values[i];
            }
            this.service.ServeDishes(req);
        }
    }

    public class ServerConnection
    {
        public void Open()
        {
        }
    }
}

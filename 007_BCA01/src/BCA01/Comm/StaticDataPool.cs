/*
 * A shared ApiAgent hands out IBCA01Service instances; GetAttachAPI creates a new BCA01Service on
 * every call.
 */
using BCA01.IService;

namespace BCA01.Comm
{
    /// <summary>
    /// 本界面的服务 (IBCA01Service)
    /// </summary>
    public static class StaticDataPool
    {
        public static ApiAgent APIAgent { get; } = new ApiAgent();

        public class ApiAgent
        {
            public IBCA01Service GetAttachAPI() => new IService.BCA01Service.BCA01Service();
        }
    }
}

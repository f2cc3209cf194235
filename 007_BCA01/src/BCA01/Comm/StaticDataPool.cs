using BCA01.IService;
using BN_Base.Comm;

namespace BCA01.Comm
{
    /// <summary>
    /// 本机与服务: 本机编号与密码, 以及本界面的服务 (IBCA01Service)
    /// </summary>
    public static class StaticDataPool
    {
        public static string MyEQPID => Common.deviceId;

        public static string EQPPassword => Common.secret;

        public static ApiAgent APIAgent { get; } = new ApiAgent();

        public class ApiAgent
        {
            public IBCA01Service GetAttachAPI() => new IService.BCA01Service.BCA01Service();
        }
    }
}

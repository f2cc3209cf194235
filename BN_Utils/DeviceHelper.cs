namespace BN_Utils
{
    /// <summary>
    /// 本机的登录用户 (登录后由程序设置)
    /// </summary>
    public static class DeviceHelper
    {
        public static DeviceUser User { get; set; }
    }

    public class DeviceUser
    {
        public string Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public DeviceRole Role { get; set; }
    }

    /// <summary>
    /// 角色: Type "2" 收银 (售卡时须选营业员)
    /// </summary>
    public class DeviceRole
    {
        public string Type { get; set; }
    }
}

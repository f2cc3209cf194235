namespace BN_Utils
{
    /// <summary>
    /// 本机的登录用户 (登录后由程序设置)
    /// </summary>
    public static class DeviceHelper
    {
        public static DeviceUser User { get; set; }
    }
}

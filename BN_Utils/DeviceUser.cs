/*
 * A plain data object for a logged-in user, held in DeviceHelper.User.
 */
namespace BN_Utils
{
    /// <summary>
    /// 登录用户
    /// </summary>
    public class DeviceUser
    {
        public string Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public DeviceRole Role { get; set; }
    }
}

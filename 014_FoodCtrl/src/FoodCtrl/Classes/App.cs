using BN_Base.Comm;

namespace FoodCtrl
{
    /// <summary>
    /// 当前登录的员工
    /// </summary>
    internal static class App
    {
        public static LoginAuthentication loginAuthentication
        {
            get { return new LoginAuthentication { DisplayName = Common.userInfo?.name, ID = Common.userInfo?.staffId }; }
        }
    }

    internal class LoginAuthentication
    {
        public string DisplayName { get; set; }

        public string ID { get; set; }
    }
}

using BN_Base.Model;
using BN_Base.Net;

namespace BN_Base.Views
{
    public partial class StaffSearchView
    {
        /// <summary>
        /// 服务端地址 (NetUtil)
        /// </summary>
        private static class HospitalApi
        {
            public static string WebAPIUrl => NetUtil.ServerUrl.TrimEnd('/');
        }

        /// <summary>
        /// 登录后的令牌 (NetUtil)
        /// </summary>
        private static class Login
        {
            public static string GetToken() => NetUtil.Token;
        }

        /// <summary>
        /// 应答: code, msg, data
        /// </summary>
        private class retMsg<T> : DtoModel<T>
        {
        }

        /// <summary>
        /// 员工资料
        /// </summary>
        private class StaffInfo
        {
            public string staff_no { get; set; }

            public string nick_name { get; set; }

            /// <summary>
            /// "0" = 已离职
            /// </summary>
            public string is_enabled { get; set; }
        }

        /// <summary>
        /// 编辑样式的颜色
        /// </summary>
        private class SystemConfig
        {
            public string EditForeground { get; } = "#FFFFFF";

            public string EditBackground { get; } = "#3F51B5";

            public static SystemConfig Read() => new SystemConfig();
        }
    }
}

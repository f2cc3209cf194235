using System;

namespace BBA01
{
    /// <summary>
    /// 日期显示格式
    /// </summary>
    public static class DateFormatExtensions
    {
        /// <summary>
        /// yyyy-MM-dd
        /// </summary>
        public static string FMTD(this DateTime time)
        {
            return time.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// yyyy-MM-dd HH:mm
        /// </summary>
        public static string FMTDHM(this DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm");
        }
    }
}

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 客房界面的日期格式
    /// </summary>
    internal static partial class Common
    {
        /// <summary>
        /// 日期 yyyy-MM-dd
        /// </summary>
        public static string formatDateTimeFMTD(DateTime time)
        {
            return time.FMTD();
        }

        /// <summary>
        /// 本机的登录与业务设置
        /// </summary>
        public static readonly BN_Base.Common.LoginInfo LoginInfo = new BN_Base.Common.LoginInfo();
        public static readonly BN_Base.Common.Business Business = new BN_Base.Common.Business();

        /// <summary>
        /// 终端类型
        /// </summary>
        public static string ClientType => "PC";
    }
}

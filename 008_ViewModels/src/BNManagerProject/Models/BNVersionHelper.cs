/*
 * Asks the server, through BAA00Service, for version information using the configured
 * CurrentVersion; the result is never null.
 */
using System.Configuration;
using BAA00.Models;
using BAA00.Services;
using BN_Base.Comm;
using BN_Utils;

namespace BNManagerProject
{
    /// <summary>
    /// 服务端的最新版本
    /// </summary>
    public static class BNVersionHelper
    {
        /// <summary>
        /// 取得版本信息; 连不上服务端时 msg 为 "访问失败"
        /// </summary>
        public static VersionModel OnCheckAppVersion()
        {
            try
            {
                // A null reply becomes an empty VersionModel.
                return new BAA00Service().OnCheckAppVersion(ConfigurationManager.AppSettings["CurrentVersion"]) ?? new VersionModel();
            }
            catch (BnException ex)
            {
                LogHelper.Instance.Error("获取版本信息失败", ex);
                // Only BnException is caught here; any other exception reaches the caller.
                return new VersionModel { msg = "访问失败" };
            }
        }
    }
}

// Stand-in for the maker's licence verification (GlobalHelper.AuthCodeCheck of its shared library
// BAA00_Shared), which can't be had: this AuthCodeCheck refuses every code. No key is made here and
// no setting or start passes it. Compiled into BAA00 (006_BAA00/BAA00.csproj).
using BN_Base.Encryption;

namespace BAA00_Shared
{
    public static class GlobalHelper
    {
        /// <summary>
        /// 授权码校验: 厂商的校验不在此, 一律不通过
        /// </summary>
        public static bool AuthCodeCheck(string authCode)
        {
            return false;
        }

        /// <summary>
        /// 授权码的 MD5 签名
        /// </summary>
        public static string CreateMD5Hash(string text)
        {
            return MD5Helper.getMD5FromString(text);
        }
    }
}

/*
 * Hashes text with MD5 into a lowercase hexadecimal string.
 */
using System.Security.Cryptography;
using System.Text;

namespace BN_Base.Encryption
{
    public static class MD5Helper
    {
        /// <summary>
        /// 字符串 (UTF-8) 的 MD5, 32 位小写十六进制
        /// </summary>
        public static string getMD5FromString(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                // Null is hashed as the empty string; each of the 16 hash bytes becomes two hex
                // digits through "x2", giving 32 characters.
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)))
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}

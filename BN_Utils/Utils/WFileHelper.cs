/*
 * Hashes a file's contents with MD5 and formats the digest as text.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BN_Utils.Utils
{
    public static class WFileHelper
    {
        /// <summary>
        /// 文件的 MD5, 32 位小写十六进制
        /// </summary>
        public static string Md5Hash(string path)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(path))
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(stream))
                {
                    // "x2" gives two lowercase hex digits per byte, so 16 bytes become 32
                    // characters.
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}

/*
 * Converts a hexadecimal card UID, with any spaces removed, into a decimal card number.
 */
using System;

namespace BN_Utils
{
    /// <summary>
    /// 卡 UID (十六进制) 与卡号
    /// </summary>
    public static class HexByteHelper
    {
        /// <summary>
        /// UID 转为卡号: UID 的字节由低到高组成的十进制数 (10 位)
        /// </summary>
        public static string UIDtoCardNumber(string uid)
        {
            if (string.IsNullOrWhiteSpace(uid))
            {
                return string.Empty;
            }
            byte[] bytes = Utils.ConvertHelper.HexString2Bytes(uid.Replace(" ", string.Empty));
            ulong number = 0;
            // Bytes are read from the last toward the first, using at most the first 8. For
            // example, bytes {0x01, 0x02} give 2*256 + 1 = 513, returned as "0000000513".
            for (int i = Math.Min(bytes.Length, 8) - 1; i >= 0; i--)
            {
                number = (number << 8) | bytes[i];
            }
            // PadLeft only adds leading zeros, so a number longer than 10 digits keeps all of its
            // digits.
            return number.ToString().PadLeft(10, '0');
        }
    }
}

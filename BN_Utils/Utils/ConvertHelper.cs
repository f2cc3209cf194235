using System;
using System.Text;

namespace BN_Utils.Utils
{
    /// <summary>
    /// 十六进制字符串与字节的转换 (读卡器 DLL 的数据)
    /// </summary>
    public static class ConvertHelper
    {
        /// <summary>
        /// "FF FF 0A" / "FFFF0A" => {0xFF,0xFF,0x0A}; 空格忽略, 奇数位时末位按 "0X" 补齐
        /// </summary>
        public static byte[] HexString2Bytes(string hex)
        {
            hex = (hex ?? string.Empty).Replace(" ", string.Empty);
            if (hex.Length % 2 != 0)
            {
                hex = hex.Insert(hex.Length - 1, "0");
            }
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// 字节 => 大写十六进制字符串 (无空格)
        /// </summary>
        public static string Bytes2HexString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes ?? new byte[0])
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 文字 => 其 (系统默认编码) 字节的十六进制字符串
        /// </summary>
        public static string String2HexString(string text)
        {
            return Bytes2HexString(Encoding.Default.GetBytes(text ?? string.Empty));
        }
    }
}

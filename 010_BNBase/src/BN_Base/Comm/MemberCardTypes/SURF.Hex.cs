using BN_Utils.Utils;

namespace BN_Base.Comm.MemberCardTypes
{
    public partial class SURF
    {
        /// <summary>
        /// 读卡器返回的字节 => 十六进制卡号
        /// </summary>
        private static string byte2hex(byte[] data)
        {
            // The whole array is converted, so every byte passed in becomes part of the hex card
            // number.
            return ConvertHelper.Bytes2HexString(data);
        }
    }
}

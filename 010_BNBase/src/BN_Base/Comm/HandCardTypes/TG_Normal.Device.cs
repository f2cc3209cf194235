/*
 * Marshals the card number that a reader call returns, and checks the reader before reading. The
 * struct's fixed ANSI buffer becomes a trimmed card number or null, and BeforeCheck registers the
 * library and then looks for the reader.
 */
using System.Runtime.InteropServices;

namespace BN_Base.Comm.HandCardTypes
{
    public partial class TG_Normal
    {
        /// <summary>
        /// ReadOnLine 返回的读卡数据: 卡号
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct IDCardDataType
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string CardId;

            /// <summary>
            /// 卡号 (去掉空白; 未读到卡时为 null)
            /// </summary>
            public override string ToString()
            {
                return string.IsNullOrWhiteSpace(this.CardId) ? null : this.CardId.Trim();
            }
        }

        /// <summary>
        /// 开始读卡前: 注册读卡器 DLL 并查找读卡器
        /// </summary>
        private void BeforeCheck()
        {
            // Short-circuit: FindCk runs only after RegistryDLL succeeds, and either failure shows
            // the same message.
            if (!TG_Normal.RegistryDLL() || !TG_Normal.FindCk())
            {
                this.ShowErrMsg("未找到读卡器");
            }
        }
    }
}

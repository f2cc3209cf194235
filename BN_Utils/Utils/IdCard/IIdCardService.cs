using System.Collections.Generic;

namespace BN_Utils.Utils.IdCard
{
    /// <summary>
    /// 二代证读卡器
    /// </summary>
    public interface IIdCardService
    {
        /// <summary>
        /// 读卡器端口是否已打开
        /// </summary>
        bool isComOpen { get; set; }

        /// <summary>
        /// 读证件, 结果写入 info
        /// </summary>
        bool ReadIdCard(ref Dictionary<string, object> info);
    }
}

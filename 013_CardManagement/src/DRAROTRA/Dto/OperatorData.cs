/*
 * Holds a card operation result as flg plus per-card errors; Status and ErrMessage are computed
 * from errList and left out of JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace DRAROTRA.Dto
{
    /// <summary>
    /// A null or empty errList gives Status 1, otherwise 0; ErrMessage joins entries with "；",
    /// putting cardno and "：" before msg when cardno is set, e.g. "A1：lost；busy".
    /// </summary>
    public class OperatorData
    {
        /// <summary>
        /// 标识
        /// </summary>
        public string flg { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public List<Err> errList { get; set; }

        /// <summary>
        /// 1: 没有出错的卡
        /// </summary>
        [JsonIgnore]
        public int Status => errList == null || errList.Count == 0 ? 1 : 0;

        /// <summary>
        /// 出错的卡及其原因
        /// </summary>
        [JsonIgnore]
        public string ErrMessage => string.Join("；", (errList ?? new List<Err>()).Select(e => string.IsNullOrEmpty(e.cardno) ? e.msg : e.cardno + "：" + e.msg));
    }
    /// <summary>
    /// One error entry; cardno may be empty.
    /// </summary>
    public class Err
    {
        /// <summary>
        /// 错误信息
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        public string cardno { get; set; }
    }
}

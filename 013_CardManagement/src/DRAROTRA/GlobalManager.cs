/*
 * Looks up hand-card status names by numeric code in dictionary table D15, through an indexer
 * object exposed as a static property.
 */
using System.Linq;
using DRAROTRA.ViewModels;

namespace DRAROTRA
{
    /// <summary>
    /// 手牌模块的公共数据
    /// </summary>
    public static class GlobalManager
    {
        /// <summary>
        /// 手牌状态名称（按状态编码, 字典 D15）
        /// </summary>
        public static StatusNames HandCardStatus_company { get; } = new StatusNames();

        public class StatusNames
        {
            public string this[int code]
            {
                get
                {
                    // A missing table or code gives an empty string; e.g. code 3 matches the entry
                    // whose DDCode is "3".
                    return BaseDictionaryViewModel.GetTableByCode("D15")?.List.FirstOrDefault(d => d.DDCode == code.ToString())?.DDName ?? string.Empty;
                }
            }
        }
    }
}

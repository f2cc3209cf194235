/*
 * Caches two select dictionaries from the server in a static map keyed by code. The first lookup
 * loads the map, and Load can rebuild the whole map at any time.
 */
using System.Collections.Generic;
using System.Linq;
using DRAROTRA.Dto;

namespace DRAROTRA.ViewModels
{
    /// <summary>
    /// 手牌字典: D15 手牌状态, D46 手牌类型 (GetSelectList)
    /// </summary>
    public class BaseDictionaryViewModel
    {
        /// <summary>
        /// Null until the first Load; shared by every caller in the process.
        /// </summary>
        private static Dictionary<string, BaseDictionaryViewModel> tables;

        public string Code { get; private set; }

        public List<DictionaryItemModel> List { get; private set; }

        public static BaseDictionaryViewModel GetTableByCode(string code)
        {
            // Only the first lookup calls the service; later lookups reuse the cached map until
            // Load runs again.
            if (tables == null)
            {
                Load(new IServices.BAA01Service.BAA01Service().GetSelectList());
            }
            BaseDictionaryViewModel table;
            // An unknown code leaves table null, so the caller gets null rather than an exception.
            tables.TryGetValue(code, out table);
            return table;
        }

        /// <summary>
        /// 以服务端的选项列表重建字典
        /// </summary>
        public static void Load(SelectList select)
        {
            // The map is replaced as a whole, and a null select still yields both codes, each with
            // an empty list.
            tables = new Dictionary<string, BaseDictionaryViewModel>
            {
                { "D15", Create("D15", select?.statusList?.Select(s => new DictionaryItemModel { DDCode = s.code, DDName = s.name })) },
                { "D46", Create("D46", select?.typeAreaList?.Select(t => new DictionaryItemModel { DDCode = t.code, DDName = t.name })) }
            };
        }

        private static BaseDictionaryViewModel Create(string code, IEnumerable<DictionaryItemModel> items)
        {
            // A null sequence becomes an empty list, so List is never null.
            return new BaseDictionaryViewModel { Code = code, List = items?.ToList() ?? new List<DictionaryItemModel>() };
        }
    }

    public class DictionaryItemModel
    {
        public string DDCode { get; set; }

        public string DDName { get; set; }
    }
}

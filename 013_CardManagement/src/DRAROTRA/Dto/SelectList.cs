/*
 * Supplies two option lists, card statuses and card types, with the types held in typeAreaList.
 */
using DRAROTRA.Models;
using System.Collections.Generic;

namespace DRAROTRA.Dto
{
    public class SelectList
    {
        /// <summary>
        /// 卡片状态列表
        /// </summary>
        public List<HandCardStatusModel> statusList { get; set; }
        /// <summary>
        /// 卡片类型列表
        /// </summary>
        public List<HardCardTypeModel> typeAreaList { get; set; }
    }
}

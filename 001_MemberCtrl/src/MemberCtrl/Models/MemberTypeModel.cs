/*
 * Card type record read and written with Newtonsoft.Json through its lowercase fields. The
 * JsonIgnore members are left out of JSON: read-only PascalCase aliases plus per-item commands for
 * UI binding. The flag and validity properties below carry no JsonIgnore, so they are serialized.
 */
using System.Windows.Input;
using Newtonsoft.Json;

namespace MemberCtrl.Models
{
    public class MemberTypeModel
    {
        public string typeId { get; set; }
        public string typeName { get; set; }
        public string cardType { get; set; }

        /// <summary>
        /// Id and TypeId both return typeId and have no setters, so they change only when typeId
        /// changes.
        /// </summary>
        [JsonIgnore] public string Id => typeId;
        [JsonIgnore] public string TypeId => typeId;
        [JsonIgnore] public string TypeName => typeName;

        /// <summary>
        /// 选择/编辑/删除该类型
        /// </summary>
        [JsonIgnore] public ICommand SelectCommand { get; set; }
        /// <summary>
        /// The commands are assigned from outside and stay null until set.
        /// </summary>
        [JsonIgnore] public ICommand EditCommand { get; set; }
        [JsonIgnore] public ICommand DeleteCommand { get; set; }

        /// <summary>
        /// 有效期类型 (卡种详情的)
        /// </summary>
        public int EnableDateType { get; set; }

        /// <summary>
        /// 实体卡 (不须刷卡)
        /// </summary>
        public bool IsPhysical { get; set; }

        /// <summary>
        /// 带营销活动 (电子券)
        /// </summary>
        public bool HasMarketing { get; set; }

        /// <summary>
        /// 允许修改
        /// </summary>
        public bool AllowModify { get; set; }
    }
}

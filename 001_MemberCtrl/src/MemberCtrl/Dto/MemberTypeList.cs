/*
 * Wraps the member type list reply under the typelist key. model is a separate settable slot for
 * one type and is left out of JSON.
 */
using System.Collections.Generic;
using MemberCtrl.Models;
using Newtonsoft.Json;

namespace MemberCtrl.Dto
{
    public class MemberTypeList
    {
        private List<MemberTypeModel> _typelist;
        public List<MemberTypeModel> typelist
        {
            get { return _typelist; }
            set { _typelist = value; }
        }

        /// <summary>
        /// 列表中的一个类型
        /// </summary>
        [JsonIgnore]
        public MemberTypeModel model { get; set; }
    }
}

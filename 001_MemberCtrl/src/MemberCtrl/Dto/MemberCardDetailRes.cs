/*
 * Wraps the card detail reply under the cardinfo key. MemberInfo is an alias for the same object
 * and is left out of JSON.
 */
using MemberCtrl.Models;
using Newtonsoft.Json;

namespace MemberCtrl.Dto
{
    public class MemberCardDetailRes
    {
        private MemberCardDetailModel _cardinfo;
        public MemberCardDetailModel cardinfo
        {
            get { return _cardinfo; }
            set { _cardinfo = value; }
        }

        [JsonIgnore]
        public MemberCardDetailModel MemberInfo => cardinfo;
    }
}

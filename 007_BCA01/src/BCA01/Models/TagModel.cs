/*
 * Tag with its option list. TagNum, TagName and MulFlg are JSON-hidden aliases over id, name and
 * mulFlg.
 */
using Newtonsoft.Json;

namespace BCA01.Models
{
    public class TagModel
    {
        public long id
        {
            get; set;
        }

        public string name
        {
            get; set;
        }
        /// <summary>
        /// Integer flag carried as is; its values are not defined here.
        /// </summary>
        public int mulFlg
        {
            get; set;
        }
        public System.Collections.Generic.List<SelModel> sels
        {
            get; set;
        }

        /// <summary>
        /// Alias of id, so TagNum and id always match.
        /// </summary>
        [JsonIgnore]
        public long TagNum { get => this.id; set => this.id = value; }

        [JsonIgnore]
        public string TagName { get => this.name; set => this.name = value; }

        [JsonIgnore]
        public int MulFlg { get => this.mulFlg; set => this.mulFlg = value; }
    }
}

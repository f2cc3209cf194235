/*
 * Selectable option under a tag, with a JSON-hidden alias for name.
 */
using Newtonsoft.Json;

namespace BCA01.Models
{
    public class SelModel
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
        /// Reads and writes name, so both names share one value.
        /// </summary>
        [JsonIgnore]
        public string SelName { get => this.name; set => this.name = value; }
    }

}

/*
 * Card entry in a room's card list, with a JSON-hidden alias for cardno.
 */
using Newtonsoft.Json;

namespace BCA01.Models
{
    public class RoomCardModel
    {
        public string cardno
        {
            get; set;
        }

        /// <summary>
        /// Reads and writes cardno, so both names always hold one value.
        /// </summary>
        [JsonIgnore]
        public string CardNo { get => this.cardno; set => this.cardno = value; }
    }
}

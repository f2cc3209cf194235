/*
 * Holds one card's record as plain settable properties with no logic; OrderInfo carries it as its
 * cardinfo. Times, status and type are kept as strings, not parsed types.
 */
using System.Windows;
using Utility.Tool;

namespace BEA01.Dto
{
    public class HandCardInfo
    {
        /// <summary>
        /// ID
        /// </summary>
        public string id { get; set; }

        public string cardno { get; set; }

        /// <summary>
        /// 命名
        /// </summary>
        public string name { get; set; }

        public string status { get; set; }

        public string type { get; set; }

        public string createtime { get; set; }

        public string remark { get; set; }

        public string openCardTime { get; set; }

        /// <summary>
        /// Both plural fields are single strings, and no format is enforced here.
        /// </summary>
        public string cardIds { get; set; }

        public string cardnos { get; set; }

        public int sex { get; set; }

        public string card_uid { get; set; }

        public int child { get; set; }

    }
}

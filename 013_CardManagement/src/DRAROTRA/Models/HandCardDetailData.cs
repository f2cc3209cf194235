/*
 * Data holder for one hand card's details: number, type, name, status, numeric id and creation
 * time. Each value sits in a private field behind a get/set property that performs no checks.
 * Three properties are bound to the JSON keys type, name and id. The other three keep their C#
 * names when Json.NET maps them.
 */
using Newtonsoft.Json;

namespace DRAROTRA.Models
{
    public class HandCardDetailData
    {
        private string cardNo;
        private int cardType;
        private string cardName;
        private int cardStatus;
        private long cardId;
        private string createTime;

        public string cardno
        {
            // With no attribute, this property maps to the JSON key cardno.
            get
            {
                return this.cardNo;
            }
            set
            {
                this.cardNo = value;
            }
        }

        [JsonProperty("type")]
        public int CardType
        {
            // Serialized under the key "type" rather than CardType.
            get
            {
                return this.cardType;
            }
            set
            {
                this.cardType = value;
            }
        }

        [JsonProperty("name")]
        public string CardName
        {
            get
            {
                return this.cardName;
            }
            set
            {
                this.cardName = value;
            }
        }

        public int status
        {
            get
            {
                return this.cardStatus;
            }
            set
            {
                this.cardStatus = value;
            }
        }

        /// <summary>
        /// 手环卡ID
        /// </summary>
        [JsonProperty("id")]
        public long CardId
        {
            // The id is a long, so values beyond int range still fit.
            get
            {
                return this.cardId;
            }
            set
            {
                this.cardId = value;
            }
        }

        /// <summary>
        /// 手环创建时间
        /// </summary>
        public string createtime
        {
            // The creation time stays a raw string; nothing here parses it or checks its format.
            get
            {
                return this.createTime;
            }
            set
            {
                this.createTime = value;
            }
        }

        public HandCardDetailData()
        {
        }
    }
}

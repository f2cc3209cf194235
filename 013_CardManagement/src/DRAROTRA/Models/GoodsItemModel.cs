/*
 * Plain data holder for one goods item: its id, name, picture path, price, quantity and
 * pack-ticket flag. Each value sits in a private field behind a get/set property that performs no
 * checks. Json.NET attributes give three of the properties the keys id, name and num. The other
 * three have no attribute, so they are read and written under their C# names exactly as written.
 */
using Newtonsoft.Json;

namespace DRAROTRA.Models
{
    public class GoodsItemModel
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        private string goodsId;
        /// <summary>
        /// 商品名称
        /// </summary>
        private string goodsName;
        /// <summary>
        /// 商品图片地址
        /// </summary>
        private string goodsPicPath;
        /// <summary>
        /// 商品价格
        /// </summary>
        private double goodsPrice;
        /// <summary>
        /// 商品数量
        /// </summary>
        private int goodsNum;
        /// <summary>
        /// 是否联票
        /// 0-否；1-是
        /// </summary>
        private int isPackTicket;

        /// <summary>
        /// 商品ID
        /// </summary>
        [JsonProperty("id")]
        public string Id
        {
            // Serialized under the key "id" through the attribute above; the setter accepts null
            // or empty text without any check.
            get
            {
                return this.goodsId;
            }
            set
            {
                this.goodsId = value;
            }
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty("name")]
        public string Name
        {
            get
            {
                return this.goodsName;
            }
            set
            {
                this.goodsName = value;
            }
        }

        /// <summary>
        /// 商品图片地址
        /// </summary>
        public string picPath
        {
            // With no JsonProperty attribute, Json.NET maps this property under the key picPath
            // with that exact casing.
            get
            {
                return this.goodsPicPath;
            }
            set
            {
                this.goodsPicPath = value;
            }
        }

        /// <summary>
        /// 商品价格
        /// </summary>
        public double price
        {
            // Price is a double and is stored and returned without rounding; its JSON key is
            // price.
            get
            {
                return this.goodsPrice;
            }
            set
            {
                this.goodsPrice = value;
            }
        }

        /// <summary>
        /// 商品数量
        /// </summary>
        [JsonProperty("num")]
        public int Num
        {
            get
            {
                return this.goodsNum;
            }
            set
            {
                this.goodsNum = value;
            }
        }

        /// <summary>
        /// 是否联票
        /// 0-否；1-是
        /// </summary>
        public int is_pack_ticket
        {
            // Any int is accepted here; nothing limits the value to the two codes listed above,
            // and its JSON key is is_pack_ticket.
            get
            {
                return this.isPackTicket;
            }
            set
            {
                this.isPackTicket = value;
            }
        }

        /// <summary>
        /// The parameterless constructor leaves strings null and numbers zero; Json.NET can use it
        /// to create an instance before it fills the properties.
        /// </summary>
        public GoodsItemModel()
        {
        }
    }
}

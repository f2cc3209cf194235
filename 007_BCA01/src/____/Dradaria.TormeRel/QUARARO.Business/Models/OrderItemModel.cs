using Newtonsoft.Json;

namespace BCA01.Models
{
    public class OrderItemModel
    {
        public string item_id { get; set; }
        public string itemname { get; set; }
        public double num { get; set; }
        public int orderStatus { get; set; }
        public double price { get; set; }
        /// <summary>
        /// 顾客是否可以邮购：0代表可以，1代表不可以
        /// </summary>
        public int server_type { get; set; }
        public string id { get; set; }
        public string areaName { get; set; }
        public string staffCode { get; set; }
        public string staffNo { get; set; }
        public string staffId { get; set; }
        public string staffName { get; set; }
        public int is_pack_ticket { get; set; }
        public string pushNo { get; set; }

        #region 认退单的明细 (一笔已订商品)

        [JsonIgnore]
        public string ItemId { get => this.item_id; set => this.item_id = value; }

        /// <summary>
        /// 已订商品品项
        /// </summary>
        [JsonIgnore]
        public string ItemPriceid { get => this.item_id; set => this.item_id = value; }

        [JsonIgnore]
        public string ItemName { get => this.itemname; set => this.itemname = value; }

        [JsonIgnore]
        public string OrderId { get => this.id; set => this.id = value; }

        [JsonIgnore]
        public string OrderId1 { get => this.id; set => this.id = value; }

        [JsonIgnore]
        public double Qty { get => this.num; set => this.num = value; }

        [JsonIgnore]
        public double Price { get => this.price; set => this.price = value; }

        [JsonIgnore]
        public double SalePrice { get => this.price; set => this.price = value; }

        /// <summary>
        /// 商品
        /// </summary>
        public string ItemNo { get; set; }

        public string ItemTypeName { get; set; }

        public string ItemType { get; set; }

        public string TypeId { get; set; }

        public string PluNo { get; set; }

        /// <summary>
        /// 实收单价
        /// </summary>
        public double RealCost { get; set; }

        public int Seq { get; set; }

        /// <summary>
        /// 可认退数量
        /// </summary>
        public double CanRefundQty { get; set; }

        /// <summary>
        /// 认退数量
        /// </summary>
        public double RefundQty { get; set; }

        public bool IsJoin { get; set; }

        public bool IsCombo { get; set; }

        public string MainItemPriceId { get; set; }

        public string Memo { get; set; }

        public string SettleType { get; set; }

        public string TrnDate { get; set; }

        public string AreaId { get; set; }

        public string CardNO { get; set; }

        public string CardUid { get; set; }

        public string RoomNo { get; set; }

        /// <summary>
        /// 是否选中 (1 选中)
        /// </summary>
        [JsonIgnore]
        public int SelListVal { get; set; }

        [JsonIgnore]
        public string State { get; set; }

        #endregion
    }
}

/*
 * Represents one ordered line, deserialized from lower-case JSON fields and reused by refund and
 * price-change code through JsonIgnore aliases. Several aliases write to the same backing field,
 * such as ItemId and ItemPriceid, or Price, SalePrice and RETAIL_PR. A change made through one of
 * them is seen by all the others and by serialization. setOrderItemPQ is the only step with logic:
 * once calculateTypeList is filled, it replaces price with RealCost when a price change is
 * recorded.
 */
using System.Collections.Generic;
using System.Linq;
using BCA01.ViewModels;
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

        /// <summary>
        /// ItemId and ItemPriceid both map to item_id, so they can never hold separate values.
        /// </summary>
        [JsonIgnore]
        public string ItemId { get => this.item_id; set => this.item_id = value; }

        /// <summary>
        /// 已订商品品项
        /// </summary>
        [JsonIgnore]
        public string ItemPriceid { get => this.item_id; set => this.item_id = value; }

        [JsonIgnore]
        public string ItemName { get => this.itemname; set => this.itemname = value; }

        /// <summary>
        /// OrderId and OrderId1 are the same id field under two names.
        /// </summary>
        [JsonIgnore]
        public string OrderId { get => this.id; set => this.id = value; }

        [JsonIgnore]
        public string OrderId1 { get => this.id; set => this.id = value; }

        [JsonIgnore]
        public double Qty { get => this.num; set => this.num = value; }

        [JsonIgnore]
        public double Price { get => this.price; set => this.price = value; }

        /// <summary>
        /// Price, SalePrice and RETAIL_PR share price, so when setOrderItemPQ overwrites price, all
        /// three and ITEM_AMT change with it.
        /// </summary>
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

        /// <summary>
        /// Like SelListVal, State is excluded from JSON and exists only on this in-memory object.
        /// </summary>
        [JsonIgnore]
        public string State { get; set; }

        #endregion

        #region 订单行 (Obj) 的栏位: 改价与退菜用

        /// <summary>
        /// Obj returns this same instance, not a copy, so edits made through Obj change this row.
        /// </summary>
        [JsonIgnore]
        public OrderItemModel Obj => this;

        [JsonIgnore]
        public string ITEM_N { get => this.itemname; set => this.itemname = value; }

        [JsonIgnore]
        public string AREA_N => this.areaName;

        [JsonIgnore]
        public double ITEM_NUM => this.num;

        /// <summary>
        /// 零售价 (当前单价)
        /// </summary>
        [JsonIgnore]
        public double RETAIL_PR { get => this.price; set => this.price = value; }

        [JsonIgnore]
        public double ITEM_RETAIL_PR => this.price;

        /// <summary>
        /// ITEM_AMT is computed on each read from price and num; with price 12.5 and num 2 it gives
        /// 25, and it follows any later price change.
        /// </summary>
        [JsonIgnore]
        public double ITEM_AMT => this.price * this.num;

        [JsonIgnore]
        public string STAFF_NO => this.staffNo;

        /// <summary>
        /// 订单状态 (7: 已退)
        /// </summary>
        [JsonIgnore]
        public int ORD_CLS => this.orderStatus;

        /// <summary>
        /// 是否赠送 (1 赠送)
        /// </summary>
        public int IS_GIVE { get; set; }

        /// <summary>
        /// 最低售价
        /// </summary>
        public double RETAIL_PR_MIN { get; set; }

        /// <summary>
        /// 实际单价 (改价后)
        /// </summary>
        [JsonIgnore]
        public double ACTUAL_PR { get => this.RealCost; set => this.RealCost = value; }

        /// <summary>
        /// 计价方式 (3: 改价)
        /// </summary>
        [JsonIgnore]
        public List<OrderCalculateTypeViewModel> calculateTypeList { get; set; } = new List<OrderCalculateTypeViewModel>();

        /// <summary>
        /// 依计价方式设定单价: 改过价的用实际单价
        /// </summary>
        public void setOrderItemPQ()
        {
            // Only an entry with calculateType 3 triggers the swap, and an empty list leaves price
            // unchanged. For example, price 20, RealCost 15 and one type-3 entry give price 15. A
            // second call changes nothing, since price already equals RealCost.
            if (this.calculateTypeList.Any(c => c.calculateType == 3))
            {
                this.price = this.ACTUAL_PR;
            }
        }

        #endregion
    }
}

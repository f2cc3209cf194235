/*
 * Lets each view read order items under the names it uses. Each alias maps onto a field the model
 * already has, and JsonIgnore keeps the aliases out of JSON so the serialized item carries only
 * the original fields. Most aliases are read-only. Xfsl and 四位代码 write back to Quantity and
 * itemId. The remaining properties are stored display and selection state.
 */
using Newtonsoft.Json;

namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 各界面读订单项时用的名字 => 本模型已有的字段
    /// </summary>
    public partial class OrderItemModel
    {
        // 结账单项 (ItemDetailViewModel)
        [JsonIgnore] public string ItemName => this.itemName;
        [JsonIgnore] public string Name => this.itemName;
        [JsonIgnore] public string ItemCode => this.itemId;
        [JsonIgnore] public string OrderId => this.orderId;
        [JsonIgnore] public double Qty => this.Quantity;
        [JsonIgnore] public double ItemCount => this.Quantity;
        [JsonIgnore] public string Price => this.price.ToString();
        [JsonIgnore] public double Amount => this.amount;
        [JsonIgnore] public double Disc => this.discAmount;
        /// <summary>
        /// The amount after discount. For example, amount 100 with discAmount 15 gives 85.
        /// </summary>
        [JsonIgnore] public double RealAmount => this.amount - this.discAmount;
        [JsonIgnore] public string CreateDate => this.createtime;
        [JsonIgnore] public string PlanName => this.planName;
        [JsonIgnore] public string OldCardNo => this.oldCardNo;
        [JsonIgnore] public string ServiceType => this.serverType;
        [JsonIgnore] public int ECombon => this.is_pack_ticket;
        [JsonIgnore] public int Combo => this.is_pack_ticket;
        /// <summary>
        /// Creates a new OrderStaffModel on every read, so edits to the returned object are lost.
        /// BillStaff uses staffName and Worker uses workName, and both share areaName.
        /// </summary>
        [JsonIgnore] public OrderStaffModel BillStaff => new OrderStaffModel { StaffName = this.staffName, AreaName = this.areaName };
        [JsonIgnore] public OrderStaffModel Worker => new OrderStaffModel { StaffName = this.workName, AreaName = this.areaName };

        // 转账单项 (Transfer.CardItemDetailViewModel)
        [JsonIgnore] public string Xmmc => this.itemName;
        /// <summary>
        /// Setting this changes Quantity, so Qty and ItemCount change too.
        /// </summary>
        [JsonIgnore] public double Xfsl { get => this.Quantity; set => this.Quantity = value; }
        [JsonIgnore] public double Xfdj => this.price;
        [JsonIgnore] public double Xsze => this.amount;
        [JsonIgnore] public double Yhje => this.discAmount;
        [JsonIgnore] public string Lrsj => this.createtime;
        [JsonIgnore] public string Jsy => this.staffName;
        [JsonIgnore] public string Operater => this.workName;
        [JsonIgnore] public string Sdqy => this.areaName;
        [JsonIgnore] public string Fwlx => this.serverType;

        // 取消转账单项 (ReTransfer.CardItemDetailViewModel)
        [JsonIgnore] public string GoodsName => this.itemName;
        /// <summary>
        /// The numbers here become text through ToString, using the current culture's format.
        /// </summary>
        [JsonIgnore] public string GoodsQuantity => this.Quantity.ToString();
        [JsonIgnore] public string FavourablePrice => this.amount.ToString();
        [JsonIgnore] public string DisCountAmount => this.discAmount.ToString();
        /// <summary>
        /// Computed the same way as RealAmount but returned as text, e.g. "85".
        /// </summary>
        [JsonIgnore] public string GoodsTotalAmt => (this.amount - this.discAmount).ToString();
        [JsonIgnore] public string CurrTime => this.createtime;
        [JsonIgnore] public string Operator => this.staffName;
        [JsonIgnore] public string Waiter => this.workName;
        [JsonIgnore] public string TableName => this.roomNo;
        [JsonIgnore] public string SaleType => this.serverType;

        /// <summary>
        /// 图标
        /// </summary>
        [JsonIgnore] public string Icon { get; set; }
        /// <summary>
        /// Returns whatever is stored in Icon.
        /// </summary>
        [JsonIgnore] public string ImgUrl => this.Icon;

        /// <summary>
        /// 已选 (取消转账时)
        /// </summary>
        [JsonIgnore] public bool IsSelected { get; set; }

        /// <summary>
        /// 是否出品打印 (结账时按项目大类设定)
        /// </summary>
        [JsonIgnore] public bool? IsMenuPrintE { get; set; }

        /// <summary>
        /// 项目折扣与价格方案一致时显示
        /// </summary>
        [JsonIgnore] public bool IsShowProjDiscWithPricePlan { get; set; }

        /// <summary>
        /// 已退货
        /// </summary>
        [JsonIgnore] public bool IsReturn { get; set; }

        /// <summary>
        /// 已退数量
        /// </summary>
        [JsonIgnore] public double RetQty { get; set; }

        // 单项的显示与权限 (ItemDetailViewModel)
        [JsonIgnore] public string IsHidden { get; set; } = "0";
        [JsonIgnore] public object ChupInWorker { get; set; }
        [JsonIgnore] public object CanDelSrv { get; set; }
        [JsonIgnore] public string Omode { get; set; }
        [JsonIgnore] public string ParentId { get; set; }
        [JsonIgnore] public string Ordered { get; set; }
        [JsonIgnore] public string Scode { get; set; }
        [JsonIgnore] public string Tptype { get; set; }

        // 确认开单出品单的单号前缀 (ConfirmingOrderViewModel)
        public string ztatPrintNoPrefix { get; set; }

        // 更换项目 (ChangeItemViewModel): 订单条码为项目的单号, 四位代码为项目代码
        [JsonIgnore] public string 订单条码 => this.orderId;
        /// <summary>
        /// Setting this changes itemId, so ItemCode and 予下四位 return the new value as well.
        /// </summary>
        [JsonIgnore] public string 四位代码 { get => this.itemId; set => this.itemId = value; }
        [JsonIgnore] public string 予下四位 => this.itemId;
        [JsonIgnore] public string 标签商品名 => this.itemName;
        [JsonIgnore] public int WY赠菜 { get; set; }
        [JsonIgnore] public string 打厂 { get; set; }
    }

    /// <summary>
    /// 订单项的开单人 / 服务人
    /// </summary>
    public class OrderStaffModel
    {
        /// <summary>
        /// Built by BillStaff and Worker from the order item's names.
        /// </summary>
        public string StaffName { get; set; }
        public string AreaName { get; set; }
    }
}

/*
 * Part of OrderItemViewModel for one line of an existing order. Every property here reads and
 * writes the wrapped orderModel directly, so edits through the view model and through the model
 * land on the same object. The parameterless constructor wraps a fresh, empty OrderItemModel and
 * builds the right-click menu for the line.
 */
using System.Collections.ObjectModel;
using BCA01.Models;

namespace BCA01.ViewModels
{
    /// <summary>
    /// 旧单的一笔 (已订商品)
    /// </summary>
    public partial class OrderItemViewModel
    {
        /// <summary>
        /// Chains to the three-argument constructor with a new OrderItemModel and null for the
        /// other two arguments, then builds the menu.
        /// </summary>
        public OrderItemViewModel() : this(null, new OrderItemModel(), null)
        {
            this.InitMouseMenu();
        }

        /// <summary>
        /// 右键功能: 改价, 上移, 下移 (认退与退单在每一笔的按钮上)
        /// </summary>
        public void InitMouseMenu()
        {
            // Each call replaces the whole collection with these three entries, each built with
            // this line. FuncCode is the code for the action and FuncName is the label shown in
            // the menu.
            this.SourceMouseRightMenu = new ObservableCollection<MouseRightMenuViewModel>
            {
                new MouseRightMenuViewModel(this) { FuncName = "改价", FuncCode = "ModifyPrice" },
                new MouseRightMenuViewModel(this) { FuncName = "上移", FuncCode = "MoveRowup" },
                new MouseRightMenuViewModel(this) { FuncName = "下移", FuncCode = "MoveRowdown" },
            };
        }

        /// <summary>
        /// These setters write straight through and raise no change notification of their own;
        /// orderModel must be non-null before any property is used.
        /// </summary>
        public string ItemId { get => this.orderModel.ItemId; set => this.orderModel.ItemId = value; }

        public string OrderId { get => this.orderModel.OrderId; set => this.orderModel.OrderId = value; }

        public double Price { get => this.orderModel.Price; set => this.orderModel.Price = value; }

        /// <summary>
        /// Qty, CanRefundQty and RefundQty are doubles, so fractional quantities pass through
        /// unchanged.
        /// </summary>
        public double Qty { get => this.orderModel.Qty; set => this.orderModel.Qty = value; }

        public string PluNo { get => this.orderModel.PluNo; set => this.orderModel.PluNo = value; }

        public string TypeId { get => this.orderModel.TypeId; set => this.orderModel.TypeId = value; }

        /// <summary>
        /// Seq is stored on the model, so reordering the line changes the model's value directly.
        /// </summary>
        public int Seq { get => this.orderModel.Seq; set => this.orderModel.Seq = value; }

        public double CanRefundQty { get => this.orderModel.CanRefundQty; set => this.orderModel.CanRefundQty = value; }

        public double RefundQty { get => this.orderModel.RefundQty; set => this.orderModel.RefundQty = value; }

        public bool IsJoin { get => this.orderModel.IsJoin; set => this.orderModel.IsJoin = value; }

        public bool IsCombo { get => this.orderModel.IsCombo; set => this.orderModel.IsCombo = value; }

        public string MainItemPriceId { get => this.orderModel.MainItemPriceId; set => this.orderModel.MainItemPriceId = value; }

        public string Memo { get => this.orderModel.Memo; set => this.orderModel.Memo = value; }

        public string SettleType { get => this.orderModel.SettleType; set => this.orderModel.SettleType = value; }

        public string TrnDate { get => this.orderModel.TrnDate; set => this.orderModel.TrnDate = value; }

        public string AreaId { get => this.orderModel.AreaId; set => this.orderModel.AreaId = value; }

        public string CardNO { get => this.orderModel.CardNO; set => this.orderModel.CardNO = value; }

        public string CardUid { get => this.orderModel.CardUid; set => this.orderModel.CardUid = value; }

        public string RoomNo { get => this.orderModel.RoomNo; set => this.orderModel.RoomNo = value; }

        public int SelListVal { get => this.orderModel.SelListVal; set => this.orderModel.SelListVal = value; }

        public string State { get => this.orderModel.State; set => this.orderModel.State = value; }
    }
}

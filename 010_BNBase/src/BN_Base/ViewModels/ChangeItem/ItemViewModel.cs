/*
 * Represents one selectable item row. Every setter goes through BaseViewModel's SetProperty,
 * passing the backing field by reference.
 */
namespace BN_Base.ViewModels.ChangeItem
{
    public class ItemViewModel : BaseViewModel
    {

        //商品编码
        private string itemId;
        public string ItemId { set { SetProperty(ref this.itemId, value); } get { return this.itemId; } }
        //商品名
        private string itemName;
        public string ItemName { set { SetProperty(ref this.itemName, value); } get { return this.itemName; } }
        //商品单价
        private double itemPrice;
        /// <summary>
        /// A double here, so the service price is converted before it reaches this property.
        /// </summary>
        public double ItemPrice { set { SetProperty(ref this.itemPrice, value); } get { return this.itemPrice; } }

        /// <summary>
        /// Both colours are plain strings, and nothing in these view models assigns them.
        /// </summary>
        private string backColor;
        public string BackColor { set { SetProperty(ref this.backColor, value); } get { return this.backColor; } }
        private string nameColor;
        public string NameColor { set { SetProperty(ref this.nameColor, value); } get { return this.nameColor; } }
    }
}

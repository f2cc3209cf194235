/*
 * Wraps one ServerItemModel for display in an item list. At construction it copies the model's
 * name, price, hours and image path into string fields, so the getters return that snapshot rather
 * than live model values. It also keeps a reference back to the owning SelectItemViewModel and
 * exposes colour properties that callers set freely.
 */
namespace BDA01.ViewModels.StaffOperator
{
    using BN_Base.ViewModels;
    using BDA01.Models;

    /// <summary>
    /// 子商品信息
    /// </summary>
    public partial class ItemViewModel : BaseViewModel
    {
        /// <summary>
        /// 服务器商品Model
        /// </summary>
        private ServerItemModel serverItemModel = default(ServerItemModel);

        /// <summary>
        /// 商品Model管理
        /// </summary>
        public ServerItemModel model
        {
            get 
            {
                return this.serverItemModel;
            }
            set
            {
                this.serverItemModel = value;
            }
        }

        /// <summary>
        /// 商品名
        /// </summary>
        private string itemName = default(string);

        /// <summary>
        /// 商品名
        /// </summary>
        public string ItemName
        {
            get
            {
                return itemName;
            }
        }

        /// <summary>
        /// 单价
        /// </summary>
        private string itemPrice = default(string);

        /// <summary>
        /// 单价
        /// </summary>
        public double ItemPrice
        {
            // Price is stored as the text of Item_Price.ToString() and parsed back on every read,
            // with both conversions using the current culture. For example, a price of 12.5 is
            // stored as "12.5" and returned as 12.5.
            get
            {
                return double.Parse(itemPrice);
            }
        }

        /// <summary>
        /// 时间
        /// </summary>
        private string itemHours = default(string);

        /// <summary>
        /// 时间
        /// </summary>
        public string ItemHours
        {
            get
            {
                return itemHours;
            }
        }

        /// <summary>
        /// 图片地址
        /// </summary>
        private string itemImg = default(string);

        /// <summary>
        /// 图片地址
        /// </summary>
        public string ItemImg
        {
            get
            {
                return itemImg;
            }
        }

        /// <summary>
        /// These colour values are plain auto-properties whose setters raise no change event
        /// themselves.
        /// </summary>
        public string ItemNameColor { set; get; }

        public string ItemHoursColor { set; get; }

        public string ItemPriceColor { set; get; }

        public string BackColor { set; get; }

        private SelectItemViewModel selectItemViewModel = default(SelectItemViewModel);

        public SelectItemViewModel viewModel
        {
            get
            {
                return this.selectItemViewModel;
            }
            set
            {
                this.selectItemViewModel = value;
            }
        }

        /// <summary>
        /// The model must not be null, because its fields are read before anything is stored, and
        /// Temp1 supplies the image path. Later changes to the model do not update ItemName,
        /// ItemPrice, ItemHours or ItemImg, although the model property still returns the same
        /// object.
        /// </summary>
        public ItemViewModel(SelectItemViewModel viewModel, ServerItemModel model)
        {
            this.itemName = model.Item_Name;
            this.itemPrice = model.Item_Price.ToString();
            this.itemHours = model.Item_Hours.ToString();
            this.itemImg = model.Temp1;

            this.viewModel = viewModel;
            this.serverItemModel = model;
        }
    }
}

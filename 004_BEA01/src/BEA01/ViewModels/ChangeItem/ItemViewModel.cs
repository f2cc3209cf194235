using BN_Base.ViewModels;

namespace BEA01.ViewModels.ChangeItem
{
    /// <summary>
    /// 选项控件模型
    /// </summary>
    public class ItemViewModel : BaseViewModel
    {
        #region 变量区域
        /// <summary>
        /// 商品Id
        /// </summary>
        private string _itemId;

        /// <summary>
        /// 商品名字
        /// </summary>
        private string _itemName;

        /// <summary>
        /// 商品价格
        /// </summary>
        private double _itemPrice;

        /// <summary>
        /// 商品背景色
        /// </summary>
        private string _backColor;

        /// <summary>
        /// 商品前景色
        /// </summary>
        private string _nameColor;
        #endregion

        #region 属性区域
        /// <summary>
        /// 商品Id
        /// </summary>
        public string ItemId { get => _itemId; set => Set(ref _itemId, value); }

        /// <summary>
        /// 商品名字
        /// </summary>
        public string ItemName { get => _itemName; set => Set(ref _itemName, value); }

        /// <summary>
        /// 商品价格
        /// </summary>
        public double ItemPrice { get => _itemPrice; set => Set(ref _itemPrice, value); }

        /// <summary>
        /// 商品背景色
        /// </summary>
        public string BackColor { get => _backColor; set => Set(ref _backColor, value); }

        /// <summary>
        /// 商品前景色
        /// </summary>
        public string NameColor { get => _nameColor; set => Set(ref _nameColor, value); }
        #endregion
    }
}

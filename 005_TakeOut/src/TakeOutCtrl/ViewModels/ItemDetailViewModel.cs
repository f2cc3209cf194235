/*
 * Exposes one ItemModel's name, unit, image path and price for binding. Setting itemModel raises
 * notifications for itemModel, ItemName, ItemUnit and ItemImg, so those bindings refresh together;
 * ItemPrice is not notified. Every getter reads itemModel directly, so a null model makes them
 * throw a NullReferenceException.
 */
using BN_Base.Utils;
using BN_Base.ViewModels;
using BCA01.Models;

namespace TakeOutCtrl.ViewModels
{
    public class ItemDetailViewModel : BaseViewModel
    {
        private ItemModel _itemModel;

        public ItemModel itemModel
        {
            get { return this._itemModel; }
            set
            {
                this._itemModel = value;   //记录菜品实体类
                this.RaisePropertyChanged("itemModel"); //附带通知UI层数据更新
                this.RaisePropertyChanged("ItemName");
                this.RaisePropertyChanged("ItemUnit");
                this.RaisePropertyChanged("ItemImg");
            }
        }
        public string ItemName
        {
            get
            {
                return this.itemModel.name;
            }
        }

        public string ItemUnit
        {
            get
            {
                return this.itemModel.unit;
            }
        }

        public string ItemImg
        {
            get
            {
                // The image path is built from the item's id, so items that share an id share an
                // image.
                return $"https://img.example/imgs/{this.itemModel.id}.jpg";
            }
        }

        public double ItemPrice { get { return this.itemModel.price.ToDouble();  } }  //现价

        public ItemDetailViewModel(ItemModel itemModel)
        {
            this.itemModel = itemModel;
        }
    }

}

/*
 * Wraps one DealOrderModel for display, computing on every read an icon resource string from its
 * DetailContentType, a color string from its ContentType and a two-digit quantity text.
 */
using System.Text;
using BN_Base.ViewModels;
using FoodCtrl.Models;

namespace FoodCtrl.ViewModels.Deal
{
    public class OrderDetailViewModel : BaseViewModel
    {
        private DealOrderModel _model;

        public DealOrderModel model
        {
            get { return _model; }
            set { _model = value; RaisePropertyChanged(); }
        }

        public string TypeIcon
        {
            get
            {
                // Wine, Water and NonWine map to their own resource keys under
                // Properties.Resources.Culture; any other type falls back to the "Food" key.
                switch (model.DetailContentType)
                {
                    case OrderItemType.Wine:
                        return Properties.Resources.ResourceManager.GetString("Wine", Properties.Resources.Culture);
                    case OrderItemType.Water:
                        return Properties.Resources.ResourceManager.GetString("Water", Properties.Resources.Culture);
                    case OrderItemType.NonWine:
                        return Properties.Resources.ResourceManager.GetString("Drinks", Properties.Resources.Culture);
                    default:
                        return Properties.Resources.ResourceManager.GetString("Food", Properties.Resources.Culture);
                }
            }

        }


        public string IconColor
        {
            get
            {
                // Wine, Water and NonWine share one color string; every other content type gets
                // the second.
                switch (model.ContentType)
                {
                    case OrderItemType.Wine:
                        return "#FFF3DFAB";
                    case OrderItemType.Water:
                        return "#FFF3DFAB";
                    case OrderItemType.NonWine:
                        return "#FFF3DFAB";
                    default:
                        return "#FFFBB040";
                }
            }

        }

        public string Num
        {
            get
            {
                // Quantities below 10 get a leading zero, so 7 becomes "07" while 12 stays "12".
                var num = model.MealQuantity < 10 ? "0" + model.MealQuantity.ToString() : model.MealQuantity.ToString();

                return num;
            }
        }

        /// <summary>
        /// The model must not be null, since every derived property dereferences it.
        /// </summary>
        public OrderDetailViewModel(DealOrderModel model)
        {
            this.model = model;
        }
    }
}

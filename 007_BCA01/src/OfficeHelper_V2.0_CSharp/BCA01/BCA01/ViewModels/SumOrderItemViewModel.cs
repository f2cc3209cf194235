using System.Windows;
using BCA01.Models;
using BCA01.Views;
using BN_Utils;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BCA01.IService;

namespace BCA01.ViewModels
{
    public class SumOrderItemViewModel : BaseViewModel
    {
        private SumOrderItemModel model_ = null;

        public SumOrderItemModel model
        {
            get { return model_; }
            set { model_ = value; }
        }

        public string ItemName { get { return model_.ItemName; } }
        public double ItemNum { get { return model_.ItemNum; } }
        public double ItemPrice { get { return model_.ItemPrice; } }
        public string ItemUnit { get { return model_.ItemUnit; } }
        public double ItemAmount { get { return model_.ItemAmount; } }

        public SumOrderItemViewModel()
        {
        }
    }
}

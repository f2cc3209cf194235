/*
 * Exposes one order line from a SumOrderItemModel for display or, through the list constructor, a
 * group of lines under a receipt type name.
 */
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

        /// <summary>
        /// These read straight through to model_, so model must be assigned before any binding
        /// reads them.
        /// </summary>
        public string ItemName { get { return model_.name; } }
        public double ItemNum { get { return model_.num; } }
        public double ItemPrice { get { return model_.price; } }
        public string ItemUnit { get { return model_.unit; } }
        public double ItemAmount { get { return model_.amount; } }

        public SumOrderItemViewModel()
        {
        }

        /// <summary>
        /// 一种收件类型的明细
        /// </summary>
        public SumOrderItemViewModel(System.Collections.Generic.List<SumOrderItemModel> items)
        {
            this.Items = items;
        }

        /// <summary>
        /// 收件类型 (体系件 / 散件)
        /// </summary>
        public string ReceptName { get; set; }

        /// <summary>
        /// Items is get-only and is assigned only by the list constructor; the parameterless
        /// constructor leaves it null.
        /// </summary>
        public System.Collections.Generic.List<SumOrderItemModel> Items { get; }
    }
}

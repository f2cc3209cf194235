/*
 * Represents one area in the summary list. The constructor splits that area's bill records into
 * child rows by RECEPT_TYPE, and SumAccountViewModel fills in the area name, totals and expanded
 * state right after construction. TotalAmount, TotalNum and AreaName notify bindings when they are
 * set, but IsOpen does not, so a later change to it is not announced.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using BCA01.Models;
using BCA01.Views;

namespace BCA01.ViewModels
{
    /// <summary>
    /// 账单临时区域合计
    /// </summary>
    public class SumOrderAreaViewModel: BN_Base.ViewModels.BaseViewModel
    {
        private ObservableCollection<SumOrderItemViewModel> bcm_SourceOrderItem;
        /// <summary>
        /// These totals are not computed in this class; SumAccountViewModel sums the AMOUNT and
        /// BUSSINESS_NO of the area's records into them.
        /// </summary>
        private double double_TotalAmount;
        private double double_TotalNum;
        private string areaName;

        /// <summary>
        /// 账单集合
        /// </summary>
        public ObservableCollection<SumOrderItemViewModel> SourceOrderItem
        {
            get
            {
                return bcm_SourceOrderItem;
            }
            set
            {
                bcm_SourceOrderItem = value;
                OnPropertyChanged("SourceOrderItem");
            }
        }
        
        /// <summary>
        /// 总价格
        /// </summary>
        public double TotalAmount
        {
            get
            {
                return double_TotalAmount;
            }
            set
            {
                double_TotalAmount = value;
                OnPropertyChanged("TotalAmount");
            }
        }

        /// <summary>
        /// 总数量
        /// </summary>
        public double TotalNum
        {
            get
            {
                return double_TotalNum;
            }
            set
            {
                double_TotalNum = value;
                OnPropertyChanged("TotalNum");
            }
        }
        
        /// <summary>
        /// 临时区域名称
        /// </summary>
        public string AreaName
        {
            get
            {
                return areaName;
            }
            set
            {
                areaName = value;
                OnPropertyChanged("AreaName");
            }
        }

        /// <summary>
        /// 客户端主页面
        /// </summary>
        public SumAccountView view
        {
            get;
            set;
        }

        public SumOrderAreaViewModel(List<SumOrderItemModel> items)
        {
            // Example: records with RECEPT_TYPE 0, 0 and 1 give two rows, one holding two records
            // labelled 体系件 and one holding one record labelled 散件. Every nonzero key gets the
            // label 散件, so keys 1 and 2 would form two separate rows with the same label.
            SourceOrderItem = new ObservableCollection<SumOrderItemViewModel>(from a in items group a by a.RECEPT_TYPE into g
                                                                              select new SumOrderItemViewModel(g.ToList()) {
                                                                                  ReceptName = g.Key == 0 ? "体系件" : "散件"
                                                                              });
        }

        /// <summary>
        /// 是否展开 (当前营业区域)
        /// </summary>
        public bool IsOpen { get; set; }
    }
}

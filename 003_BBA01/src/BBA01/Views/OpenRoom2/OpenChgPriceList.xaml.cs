/*
 * Window that shows the daily plans of a stay so their prices can be changed, and reports the
 * total and a plan-change entry. InitData gives the same list to the view model and the list box.
 * Because totalAmount and SourceRoomPlan are worked out again on every read, they reflect the
 * items' prices at the moment they are read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BBA01.Models;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// 续住调价: 逐日改房价
    /// </summary>
    public partial class OpenChgPriceList : Window
    {
        public ChgPriceList viewModel { get; } = new ChgPriceList();

        public OpenChgPriceList(KfDRoomModel model)
        {
            InitializeComponent();
            Title = "调价 " + model?.RoomNo;
        }

        public void InitData(List<KfPlanViewModel> dList)
        {
            viewModel.Days = dList;
            lstDays.ItemsSource = dList;
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// 调价后的每日房价与合计
        /// </summary>
        public class ChgPriceList
        {
            public List<KfPlanViewModel> Days { get; set; } = new List<KfPlanViewModel>();

            /// <summary>
            /// The daily changed prices are summed and rounded to two places; for example, 188.8
            /// and 199.99 give 388.79.
            /// </summary>
            public double totalAmount => Math.Round(Days.Sum(d => d.ChgPrice), 2);

            public ObservableCollection<KfPlanChgViewModel> SourceRoomPlan => new ObservableCollection<KfPlanChgViewModel>
            {
                new KfPlanChgViewModel
                {
                    // A single plan-change entry holds one checked DateInfo per day, carrying the
                    // plan name, the changed price and the actual price.
                    info = Days.Select(d => new DateInfo { Date = d.PlanName, IsShow = d.PlanName, IsChecked = true, Price = d.ChgPrice, ActPrice = d.ActPrice, defId = d.PlanNo }).ToList()
                }
            };
        }
    }
}

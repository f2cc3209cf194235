/*
 * Runs the bill query window. The constructor creates a QueryBillViewModel whose start and end
 * dates are both today. Choosing a bill, by button or through CommittedBill, opens a modal
 * QueryBillItemView over a copy of the view model's results at SelectIndex. CommittedBill also
 * sets IsCommited. The public properties hold data for the selected bill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BEA01.Models.BillCheckOutModel;
using PayMethodModel = BEA01.Models.BillOperatorModel.PayMethodModel;
using BEA01.Models.QueryBillOrder;
using BEA01.ViewModels.QueryBillOrder;

namespace BEA01.Views
{
    /// <summary>
    /// 账单查询: 期间与条件查询已结的账单, 选中一单查看明细 (QueryBillItemView)
    /// </summary>
    public partial class QueryBillView : Window
    {
        public QueryBillView(int typeId = 0)
        {
            InitializeComponent();
            var vm = new QueryBillViewModel(this, typeId);
            // Both bounds default to today as yyyy-MM-dd text, so the first query covers a single
            // day.
            vm.StartTime = DateTime.Today.ToString("yyyy-MM-dd");
            vm.EndTime = DateTime.Today.ToString("yyyy-MM-dd");
            this.DataContext = vm;
        }

        // 选中账单的数据
        public List<JzRefundModel> JzRefundData { get; set; }
        public string vipLevel { get; set; }
        public string vip { get; set; }
        public string bdOrderNo { get; set; }
        public List<OrderItemModel> BillOrderData { get; set; }
        public List<RegisterRowModel> registerRowList { get; set; }
        public List<OrderItemModel> bigRowList { get; set; }
        public List<PayMethodModel> PayMethodData { get; set; }
        public CashierHisItemModel cahierModel { get; set; }
        public string CookeLog { get; set; }
        public List<OnLinePayModel> OnLinePayData { get; set; }
        public string RoomNo { get; set; }
        public string IsPayVisible { get; set; }
        public string IsSumNo5Visible { get; set; }
        public bool IsCommited { get; set; }
        public string contactPhone { get; set; }
        public string contactName { get; set; }
        public string contactAddress { get; set; }
        public string netAddress { get; set; }
        public string panelName { get; set; }
        public string htlSource { get; set; }
        public string htlMarket { get; set; }

        /// <summary>
        /// 选中账单的数据已取得: 显示其明细
        /// </summary>
        public void CommittedBill()
        {
            // IsCommited is set even when the selection check then fails and no detail opens.
            this.IsCommited = true;
            this.ShowDetail();
        }

        private void btnDetail_Click(object sender, RoutedEventArgs e)
        {
            this.ShowDetail();
        }

        private void ShowDetail()
        {
            var vm = (QueryBillViewModel)this.DataContext;
            // A null list, or a SelectIndex outside 0 to Count-1 such as -1 for no selection,
            // shows a prompt instead.
            if (vm.SourceBillOrder == null || vm.SelectIndex < 0 || vm.SelectIndex >= vm.SourceBillOrder.Count)
            {
                MessageBoxDlg.MessageBoxDlg.Show("请选择一笔账单");
                return;
            }
            // ToList copies the results into a new list, so the detail window pages over a fixed
            // snapshot; ShowDialog blocks until that window closes.
            new QueryBillItemView(vm.SourceBillOrder.ToList(), vm.SelectIndex) { Owner = this }.ShowDialog();
        }
    }
}

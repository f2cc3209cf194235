/*
 * Shows one bill from a list of query results and loads its detail once the window has loaded.
 * currentParkingId tracks the order on screen: it starts from the chosen entry and is updated by
 * PrevNextBillOrderList as the view model pages through the list. UpdateParkingInfo saves the
 * typed plate number against that order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using BEA01.ViewModels.QueryBillOrder;
using BN_Base.Comm;

namespace BEA01.Views
{
    /// <summary>
    /// 账单明细: billList 中第 index 单的项目、优惠券与线上支付; 重打、作废、线上支付退款, 前后翻单, 停车信息
    /// </summary>
    public partial class QueryBillItemView : Window
    {
        public QueryBillItemView(List<BillItemViewMode> billList, int index)
        {
            InitializeComponent();
            // Indexing the list throws if index is outside billList.
            this.currentParkingId = billList[index].OutParkingId;
            var vm = new QueryBillDetailViewModel(this, billList, index);
            this.DataContext = vm;
            this.Loaded += (s, e) => vm.GetOrderDetail(this.currentParkingId);
        }

        /// <summary>
        /// 显示中的单号
        /// </summary>
        public string currentParkingId { get; set; }

        public Window QueryBillOrderDetailWin => this;

        /// <summary>
        /// 翻到的单
        /// </summary>
        public void PrevNextBillOrderList(string outParkingId)
        {
            // Invoke runs on the UI thread, so the id and title can be updated from a background
            // caller.
            this.Dispatcher.Invoke(() =>
            {
                this.currentParkingId = outParkingId;
                this.Title = "账单明细 " + outParkingId;
            });
        }

        /// <summary>
        /// 保存该单的停车信息 (SaveParkingTicketInfo: 车牌)
        /// </summary>
        public Task<bool> UpdateParkingInfo()
        {
            // Both values are read on the calling thread before Task.Run, because WPF controls
            // cannot be read from the worker thread.
            string orderNo = this.currentParkingId;
            string plateNo = this.txtPlateNo.Text;
            return Task.Run(() =>
            {
                try
                {
                    new Iservices.BEA01Service.BEA01Service().SaveParkingTicketInfo(new { orderNo, plateNo });
                    return true;
                }
                catch (BnException ex)
                {
                    this.Dispatcher.Invoke(() => MessageBoxDlg.MessageBoxDlg.Show(ex.Message));
                    return false;
                }
            });
        }
    }
}

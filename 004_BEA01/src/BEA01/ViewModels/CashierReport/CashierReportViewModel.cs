/*
 * Loads a cashier report for a date range and prepares it for on-screen display and printing. The
 * submit command passes StartDate and EndDate to the service. It turns each returned order into a
 * PayInfoRecordViewModel paired with its coupon records, and replaces SourcePayInfo with the
 * result. It also stores the first total record's count and amount in PayCount and CardCount. The
 * print command then passes these to CashierReportPrintUtil and queues the text through PrintList.
 */
using BEA01.Iservices;
using BEA01.Models.CashierReport;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace BEA01.ViewModels.CashierReport
{
    public partial class CashierReportViewModel : BaseViewModel
    {
        #region 编程

        /// <summary>
        /// 收银报表编程
        /// </summary>
        /// <param name="view">引用的视图模型</param>
        public CashierReportViewModel(CashierReportView view)
        {
            //获取收银报表
            SourcePayInfo = new ObservableCollection<PayInfoRecordViewModel>();
            //设置视图模型
            this.view = view;
            //设置提交事件
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmit, (o) => { return true; });
            //设置打印报表命令
            OnClickPrintCommand = new DelegateCommand(OnClickPrint, (o) => { return true; });
        }      
        
        #endregion

        #region 属性定义
        /// <summary>
        /// 数据绑定
        /// </summary>
        public ObservableCollection<PayInfoRecordViewModel> SourcePayInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 起始时间
        /// </summary>
        public string StartDate
        {
            // Kept as plain text and passed unchanged to both the service query and the printout;
            // no parsing or range check happens here.
            get;
            set;
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndDate
        {
            get;
            set;
        }

        /// <summary>
        /// 现金支付交易总笔数
        /// </summary>
        public string PayCount
        {
            get;
            set;
        }
        /// <summary>
        /// 现金支付交易总金额
        /// </summary>
        public string CardCount
        {
            get;
            set;
        }
        /// <summary>
        /// 接口定义
        /// </summary>
        private IBEA01Service bea01Service
        {
            get;
            set;
        }


        #endregion

        #region 命令绑定
        /// <summary>
        /// 收银报表视图模型对象——实例化过程中调用
        /// </summary>
        public CashierReportView view
        {
            get;
            set;
        }
        /// <summary>
        /// 点击搜索绑定命令
        /// </summary>
        public DelegateCommand OnClickSubmitCommand
        {
            get;
            set;
        }
        /// <summary>
        /// 点击打印绑定命令
        /// </summary>
        public DelegateCommand OnClickPrintCommand
        {
            get;
            set;
        }
        #endregion



        #region 事件定义
        /// <summary>
        /// 点击搜索
        /// </summary>
        /// <param name="d"></param>
        private void OnClickSubmit(object d)
        {
            // When the service returns null, nothing is updated, so the previous rows and totals
            // remain.
            var messageModel = bea01Service.GetCashierReport(StartDate, EndDate);
            if (messageModel != null)
            {
                List<PayInfoRecordViewModel> tempPayInfoRecordlist = new List<PayInfoRecordViewModel>();
                // For each order, FindAll keeps only the coupons with the same SaleBillID. For
                // example, orders A and B with coupons for A, A and C give A two coupons and B an
                // empty list. The coupon for C appears nowhere.
                foreach (var item in messageModel.RecentOrderDataModel)
                {
                    tempPayInfoRecordlist.Add(new PayInfoRecordViewModel { PayInfoModel = item,
                        SourceCouponDetail = new ObservableCollection<CouponRecordModel>(messageModel.CouponDetailDataModel.FindAll(s => s.SaleBillID == item.SaleBillID))
                    });
                }
                // The collection is replaced as a whole, so rows from an earlier search are
                // discarded.
                SourcePayInfo = new ObservableCollection<PayInfoRecordViewModel>(tempPayInfoRecordlist);
                //交易总笔数与总金额 (打印用)
                PayTotalModel payTotal = messageModel.payTotalRecords?.FirstOrDefault();
                PayCount = payTotal?.payInfoCount.ToString();
                CardCount = payTotal?.payInfoTotalAmount;
            }
           
        }   
        
        /// <summary>
        /// 打印报表
        /// </summary>
        private void OnClickPrint(object d)
        {
            StringBuilder sb = new StringBuilder();
            // Prints the totals from the last successful search, which are null before any search.
            // It uses the current StartDate and EndDate, even if these were edited after that
            // search.
            sb.Append(CashierReportPrintUtil.PrintCashierReport(StartDate, EndDate, PayCount, CardCount));
            PrintList.AddPrint(sb);
        }
        /// <summary>
        /// 错误消息提示
        /// </summary>
        /// <param name="msg">提示信息</param>
        public void ShowErrMsg(string msg)
        {
            // Dispatcher.Invoke runs the message on the view's UI thread and waits for it, so this
            // can be called from other threads.
            view.Dispatcher.Invoke(new Action(() =>
            {
                view.Container.Show(msg);
            }));
        }
        #endregion
    }
}

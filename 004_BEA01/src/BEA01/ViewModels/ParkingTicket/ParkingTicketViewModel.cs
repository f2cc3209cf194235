/*
 * Runs the parking-ticket print dialog. The view creates it with a bill id and bill number and
 * binds its two commands. On submit, a background thread loads the invoice lines, cashier display
 * data and company name into static fields of ParkingTicketPrintManager, then asks the manager to
 * print the chosen number of copies. UI work (the busy dialog, error alerts and closing the
 * window) goes through the view's Dispatcher, and the window closes after every attempt, whether
 * it worked or failed. The number button opens a separate settings window as a modal dialog.
 */
using BEA01.Iservices;
using BEA01.Models.ParkingTicket;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using System.Windows;

namespace BEA01.ViewModels.ParkingTicket
{
    public class ParkingTicketViewModel : BaseViewModel
    {
        #region 命令

        private DelegateCommand _Submit;
        private DelegateCommand _OnClickNum;
        private ParkingTicketView _view;
        private IBEA01Service _bea01Service;
        private string _OrderId;
        private string _OrderNo;
        #endregion
        #region 构造
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="view">VIEW层</param>
        /// <param name="orderId">账单ID</param>
        public ParkingTicketViewModel(ParkingTicketView view,string orderId,string orderNo)
        {
            this.OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);
            this.OnClickNumCommand = new DelegateCommand(OnClickNum);
            this.view = view;
            this.OrderId = orderId;
            this.OrderNo = orderNo;
            // The service is created here, so each dialog gets a new BEA01Service instance.
            this.bea01Service = new BEA01.Iservices.BEA01Service.BEA01Service();
            
            // Defaults to one copy, so submit works without the user changing the count.
            this.PrintNum = 1;
        }
        #endregion
        #region 属性
        /// <summary>
        /// 打印张数
        /// </summary>
		private Int32 _PrintNum;
        /// <summary>
        /// This setter raises no change notification.
        /// </summary>
        public Int32 PrintNum
        {
            get { return _PrintNum; }
            set { _PrintNum = value; }
        }
        /// <summary>
        /// 确定按钮命令
        /// </summary>
        public DelegateCommand OnClickSubmitCommand
        {
            get { return _Submit; }
            set { _Submit = value; }
        }
        /// <summary>
        /// 数字按扭
        /// </summary>
        public DelegateCommand OnClickNumCommand
        {
            get { return _OnClickNum; }
            set { _OnClickNum = value; }
        }
        /// <summary>
        /// view界面
        /// </summary>
        public ParkingTicketView view
        {
            get { return _view; }
            set { _view = value; }
        }
        /// <summary>
        /// 底层服务
        /// </summary>
        public IBEA01Service bea01Service
        {
            get { return _bea01Service; }
            set { _bea01Service = value; }
        }
        /// <summary>
        /// 账单ID
        /// </summary>
        public string OrderId
        {
            get { return _OrderId; }
            set { _OrderId = value; }
        }

        public string OrderNo
        {
            get { return _OrderNo; }
            set { _OrderNo = value; }
        }
        #endregion
        #region 方法实现
        /// <summary>
        /// 确定按钮事件
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickSubmit(object obj)
        {
            // Only a count of exactly zero is rejected: the int is turned into a string and
            // compared with "0".
            if(this.PrintNum + "" == "0")
            {
                string errorMsg = "打印份数不能为0!";
                this.ShowErrMsg(errorMsg);
                return;
            }

            // Printing runs on a new thread so the UI thread stays free to show the busy dialog.
            // Every UI access inside this thread goes through Dispatcher.Invoke, because WPF
            // controls belong to the UI thread.
            Thread t = new Thread(() =>
            {
                this.view.Dispatcher.Invoke(() => this.view.DIALOG_MESSGAE.IsOpen = true);
                try
                {
                    // The order matters: GetOrderInfo fills the static fields of
                    // ParkingTicketPrintManager before PrintSetup is called.
                    this.GetOrderInfo(this.OrderNo);
                    this.PrintParkingTicket(this.OrderId, this.PrintNum);
                }
                catch (Exception ex)
                {
                    // Any exception from the lookup or from printing is shown as an alert on the
                    // UI thread, and the finally block still runs afterwards.
                    this.view.Dispatcher.Invoke(() => this.ShowErrMsg(ex.Message));
                }
                finally
                {
                    // This runs after success and failure alike, so the busy dialog is hidden and
                    // the window closed after every submit.
                    this.view.Dispatcher.Invoke(() =>
                    {
                        this.view.DIALOG_MESSGAE.IsOpen = false;
                        view.Close();
                    });
                }

            });
            // As a background thread it does not keep the process alive if the application exits.
            t.IsBackground = true;
            t.Start();
            
        }
        /// <summary>
        /// 弹出解锁界面
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickNum(object obj)
        {
            // Passes the command parameter's string form to the settings view; a null parameter
            // throws here. The local variable hides the view property.
            PnadelSettingView view = new PnadelSettingView(obj.ToString());
            view.ShowInTaskbar = false;
            view.Topmost = true;
            // ShowDialog blocks until the settings window closes.
            view.ShowDialog();
        }
        /// <summary>
        /// 查询账单信息，目的为了获取停车费发票显示数据
        /// </summary>
        private void GetOrderInfo(string orderNo)
        {
            // Both lookups are keyed by bill number, not by the bill id that printing uses.
            IList<InvoiceDetailModel> invoiceDetailModel = this.bea01Service.GetInvoiceDetailListByOrderNo(orderNo);
            CashierDispModel cashierModel = this.bea01Service.GetCashierDisplayViewByOrderNo(orderNo);

            ParkingTicketPrintManager.OrderInfo = invoiceDetailModel;
            ParkingTicketPrintManager.CashierData = cashierModel;
            
            MemberDirectiveModel memberDirectiveInfo = this.bea01Service.MemberDirectiveInfo();
            // The company name is replaced only when info comes back; otherwise the previous
            // static value stays.
            if(memberDirectiveInfo != null)
            {
                ParkingTicketPrintManager.companyName = memberDirectiveInfo.CompanyName;
            }
        }
        /// <summary>
        /// 打印停车单发票
        /// </summary>
        /// <param name="orderId">账单ID</param>
        /// <param name="printCopies">份数</param>
        private void PrintParkingTicket(string orderId, int printCopies)
        {
            // The port is looked up from the cached print config and the manager's printer name
            // and type.
            string portName = this.bea01Service.GetPrintPort(CacheManager.PrintConfig, ParkingTicketPrintManager.printName, ParkingTicketPrintManager.printTypeName);
            if (string.IsNullOrEmpty(portName))
            {
                // With no port, nothing is printed and no error is shown, but the finally block
                // still closes the window.
                return;
            }
            ParkingTicketPrintManager.PrintSetup(this.bea01Service, orderId, portName, printCopies);
        }
        /// <summary>
        /// 错误提示
        /// </summary>
        /// <param name="msg">提示信息</param>
        private void ShowErrMsg(string msg)
        {
            // Shows an alert with an OK button on the view that owns this model.
            this.view.ShowAlertWindow(msg, Utils.MessageBoxOperation.OK,null,10);
        }
        
        #endregion
    }
}

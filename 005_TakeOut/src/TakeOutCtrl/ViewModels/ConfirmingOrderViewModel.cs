/*
 * Confirms payment for a takeout order and prints the paid bill. The constructor receives the
 * confirmation view and a loosely typed parameter. ConfirmOrder reads a TabModel from that
 * parameter, sends the confirm request through the gateway service, minimizes the view and starts
 * printing on a background task. After a print result of 0, the hosting window is hidden on the UI
 * thread, a PayOrder message carrying the tab is published, and then the window's close command
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using BN_Base.BaseControls;
using BN_Base.Commands;
using BN_Base.HardWare;
using BN_Base.Utils;
using BN_Base.ViewModels;
using TakeOutCtrl.Dto;
using TakeOutCtrl.IServices;
using TakeOutCtrl.IServices.WmCtrlService;
using TakeOutCtrl.Views;
using BN_Utils.Utils.Printer;
using BN_Base.DataCache;

namespace TakeOutCtrl.ViewModels
{
    public class ConfirmingOrderViewModel
    {

        /// <summary>
        /// 网关层数据访问服务接口
        /// </summary>
        private IWmCtrlService _dataService { get; set; }


        public ConfirmNoHandCardOrderView view { get; set; }


        public DelegateCommand OnCancelPayCommand { get; set; }

        public IPrintService printService { get; set; }

        /// <summary>
        /// Expected to be a Dictionary&lt;string, object&gt;; any other type makes ConfirmOrder
        /// return without doing anything.
        /// </summary>
        private object viewModel { get; set; }



        public ConfirmingOrderViewModel(ConfirmNoHandCardOrderView view, object viewModel)
        {
            this.viewModel = viewModel;
            this.view = view;
            _dataService = new WmCtrlService();
            printService = Global.HardWare.PrintService;
            // Cancelling only closes the view through OnCloseAsFalse and sends nothing to the
            // service.
            OnCancelPayCommand = new DelegateCommand(o => view.OnCloseAsFalse());
        }



        /// <summary>
        /// 确定付款
        /// </summary>
        public void ConfirmOrder()
        {
            var param = viewModel as Dictionary<string, object>;
            if (param == null || param.Count == 0)
                return;

            foreach (string key in param.Keys)
            {
                // Only the "TabInfo" key triggers work; any other key is ignored.
                switch (key)
                {
                    case "TabInfo":
                        var tab = param[key] as TabModel;
                        // The request copies the order id, pay type and amount from the tab, and
                        // this call runs before printing is started.
                        _dataService.ConfirmOrder(new WmConfirmOrderReq { orderId = tab.orderId, payType = tab.payType, payAmount = tab.payAmount });

                        // Printing runs on a thread-pool task with the tab as its state, so
                        // waiting for the print result below does not block the UI thread.
                        Task.Factory.StartNew(PrintOrderPayBill, tab);
                        view.WindowState = WindowState.Minimized;
                        break;
                }
            }

        }

        private void PrintOrderPayBill(object state)
        {
            //打印账单
            var tab = state as TabModel;
            var result = printService.PrintTabBillImg(tab, IsPaidPrint: true);
            result.Wait();
            // A converted result of 0 counts as a successful print; any other value leaves the
            // window open and publishes nothing.
            if (result.Result.ToInt() == 0)
            {
                //解挂操作
                LocalWindow window = null;
                // This method runs off the UI thread, so finding and hiding the window must go
                // through the dispatcher.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    window = Window.GetWindow(view) as LocalWindow;
                    
                    if(window != null)
                    {
                        window.Hide();
                    }
                   
                }));
                

                ///解除抬头不打印会导致没办法清除台位信息
                var parm1 = new Dictionary<string, object>()
                {
                    { "Action","PayOrder"},
                    { "TargetFunc","WF062"}
                };
                MessageCenter.publicMessageContext(tab, parm1);

                if(window != null)
                {
                    // Runs only if a hosting LocalWindow was found during the dispatcher call
                    // above.
                    window.CloseCommand.Execute(null);
                }
                
            }
        }

    
    }
}

/*
 * Payment window driven by a barcode scanner hook. Each scan writes the scanned code into the
 * caller's req under "payCode" and covers this window with a PayingView. That view's callback
 * stores its result in payRes and closes this window. Cancelling instead leaves a fixed cancel
 * string in payRes, so the caller reads payRes after the window closes.
 */
using System.Collections.Generic;
using System.Windows;
using BN_Utils.Utils;
using static BN_Utils.Utils.BarScannerHook;

namespace DRAROTRA.Views
{
    /// <summary>
    /// QRCodePayView.xaml 的交互逻辑
    /// </summary>
    public partial class QRCodePayView : Window
    {
        public QRCodePayView(Dictionary<string,object> req)
        {
            InitializeComponent();
            this.req = req;
            //扫码枪: 扫到付款码后收款
            barHook = new BarScannerHook();
            barHook.OnScaned += barScanerHook;
            barHook.Start();
            // Stopping the hook on close keeps later scans from reaching a closed window.
            this.Closed += delegate { barHook.Stop(); };
        }
        private BarScannerHook barHook { get; set; }
        public string payCode { get; set; }
        public Dictionary<string,object> req { get; set; }
        public dynamic payRes { get; set; }

        public void OnCloseAsTrue()
        {
            payRes = "qr_code_pay_cancel";
            this.Close();
        }

        private void btn_cancel_Click(object e,RoutedEventArgs o)
        {
            payRes = "lgh_refund_user_cancel";
            this.Close();
        }

        private void barScanerHook(ScanerCodes e)
        {
            // The code is read from the hook itself rather than from the event argument; a
            // repeated scan overwrites the same "payCode" entry.
            payCode = barHook.codes;
            req["payCode"] = payCode;
            PayingView payingView = new PayingView(req, (x) =>
            {
                payRes = x;
                this.Close();
            });
            NavigationHelper.CoverView(this, payingView);
        }
    }
}

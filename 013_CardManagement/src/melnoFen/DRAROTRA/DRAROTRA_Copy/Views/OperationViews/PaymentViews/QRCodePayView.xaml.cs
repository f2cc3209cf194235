using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BN_Utils.Utils;
using Newtonsoft.Json;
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
            payCode = e.scanCode;
            PayingView payingView = new PayingView(req, (x) =>
            {
                payRes = x;
                this.Close();
            });
            NavigationHelper.CoverView(this, payingView);
        }
    }
}

/*
 * Sets up this payment window. A barcode-scanner hook is created and routed to Scanned. The
 * message board is cleared. The prompt is styled for WeChat payment.
 */
using System.Windows.Media;
using BN_Utils.Utils;

namespace MemberCtrl.Views
{
    /// <summary>
    /// 扫码枪扫付款码
    /// </summary>
    public partial class QRCodePayView
    {
        private void InitBarScannerHook()
        {
            this._barScannerHook = new BarScannerHook();
            this._barScannerHook.OnScaned += this.Scanned;
            // The hook is disposed when the window closes, so scans stop reaching this window once
            // it is gone.
            this.Closed += (d, o) => this._barScannerHook.Dispose();
        }

        private void InitView()
        {
            this.messageBoard.Text = string.Empty;
        }

        /// <summary>
        /// 微信付款的样式
        /// </summary>
        private void SetWxPayStyle()
        {
            // The prompt text and its green colour are set together, so the WeChat style always
            // shows both.
            this.payTip.Text = "请扫描顾客的微信付款码";
            this.payTip.Foreground = Brushes.Green;
        }
    }
}

/*
 * Shows a dialog that waits for a barcode scanner read and stores the scanned code in the caller's
 * request dictionary. The constructor hooks the scanner to this window's handle, subscribes
 * OnScanerCallback and starts it, and the Closed event disposes the hook. On a successful scan,
 * the code goes into payCode and into req["code"], then the window closes with a true dialog
 * result on the UI thread. Cancel also closes with true, but only a scan writes the "code" entry.
 */
using BN_Base;
using BN_Utils;
using BN_Utils.Utils;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using BEA01.ViewModels.CreditReturn;
using MessageBoxDlg;

namespace BEA01.Views.CreditReturn
{
    /// <summary>
    /// Interaction logic for QRCodePayView.xaml
    /// </summary>
    public partial class QRCodePayView : Window
    {
        private BarScannerHook barScannerHook { get; set; }
        private String iptPayCode;
        public String payCode
        {
            get { return this.iptPayCode; }
            set { this.iptPayCode = value; }
        }
        public Dictionary<string, object> req;
        public object payRes { get; set; }

        public QRCodePayView(Dictionary<string, object> req)
        {
            InitializeComponent();

            this.req = req;
            this.barScannerHook = new BarScannerHook();
            this.barScannerHook.Handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            this.barScannerHook.OnScaned += OnScanerCallback;
            this.barScannerHook.Start();
            // Disposing on Closed ties the hook's lifetime to the window, whichever path closes
            // it.
            this.Closed += (s, e) => this.barScannerHook.Dispose();
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        public void OnCloseAsTrue()
        {
            this.DialogResult = true;
            this.Close();

        }

        private void btn_cancel_Click(object d, RoutedEventArgs e)
        {
            OnCloseAsTrue();
        }

        private void OnScanerCallback(BarScannerHook.ScanerCodes d)
        {
            switch (d)
            {
                case BarScannerHook.ScanerCodes.SCANER_ERROR:
                    // A scanner error is only logged, and the dialog stays open for another read.
                    LogHelper.Error("SCANER_ERROR");
                    break;
                case BarScannerHook.ScanerCodes.SCAN_SUCCESS:
                    LogHelper.Info("GET SCAN CODE");
                    this.payCode = this.barScannerHook.codes;
                    // req is the same dictionary object the caller passed in, so the scanned value
                    // is visible to the caller after the dialog returns.
                    this.req["code"] = this.payCode;
                    // Closing goes through the Dispatcher, so it runs on the UI thread whichever
                    // thread raised the scan callback.
                    this.Dispatcher.Invoke(() =>
                    {
                        OnCloseAsTrue();
                    });
                    break;
                default:
                    break;
            }

        }
    }
}

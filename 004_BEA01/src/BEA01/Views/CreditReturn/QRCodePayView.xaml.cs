using BEA01.Helpers;
using BEA01.Utils;
using BN_Base;
using BN_Utils.Exts;
using BN_Utils.Utils;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using BEA01.ViewModels.CreditReturn;
using MessageBoxDlg;
using BEA01.ViewModels.MainWindow;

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
            this.barScannerHook.ScanerCallback += OnScanerCallback;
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
                    Log.Error("SCANER_ERROR");
                    break;
                case BarScannerHook.ScanerCodes.SCAN_SUCCESS:
                    Log.Info("GET SCAN CODE");
                    AppHelper.UIOp(() =>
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

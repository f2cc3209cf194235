/*
 * A modal QR-code payment window that holds a barcode scanner hook, the scanned pay code and the
 * request dictionary. OnCloseAsTrue first detaches and disposes the hook if one exists, then
 * records true as both payRes and DialogResult before closing.
 */
using BN_Utils.Utils;
using System.Collections.Generic;
using System.Windows;

namespace BBA01.Views
{
    /// <summary>
    /// QRCodePayView.xaml 的交互逻辑
    /// </summary>
    public partial class QRCodePayView : Window
    {
        // 扫码枪对象
        private BarScannerHook barScannerHook { get; set; } = null;

        // 扫描得到的支付码
        public string payCode { get; set; } = null;

        // 传入的参数
        public Dictionary<string, object> req { get; set; } = null;

        // 此视图的输出结果
        public dynamic payRes { get; set; } = null;

        public QRCodePayView(Dictionary<string, object> req)
        {
            this.InitializeComponent();
        }

        // 点击取消按钮时的调用方法
        public void OnCloseAsTrue()
        {
            // 内存管理（非托管对象），关闭ScanerCode
            if (barScannerHook != null)
            {
                // Unsubscribing before Dispose keeps the hook from calling Scaned on a closing
                // window, and setting the field to null makes a second close skip this block.
                barScannerHook.OnScaned -= Scaned;
                barScannerHook.Dispose();
                barScannerHook = null;
            }

            // 关闭结果
            this.payRes = true;

            this.DialogResult = true;
            this.Close();
        }
    }
}

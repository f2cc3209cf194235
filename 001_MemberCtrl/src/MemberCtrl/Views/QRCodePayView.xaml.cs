using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BN_Utils.Utils;
using MaterialDesignThemes.Wpf;
using System.Threading;
using MemberCtrl.APIRepository;
using System.Runtime.CompilerServices;
using System.Timers;
using Timer = System.Timers.Timer;

namespace MemberCtrl.Views
{
    /// <summary>
    /// QRCodePayView.xaml 的交互逻辑
    /// </summary>
    public partial class QRCodePayView : Window
    {
        /// <summary>
        /// 条形码接收
        /// </summary>
        private BarScannerHook _barScannerHook { get; set; }

        /// <summary>
        /// 二维码发送给后台的二维码号码
        /// </summary>
        string qrCode = "";
        /// <summary>
        /// 支付信息
        /// </summary>
        public Dictionary<string, object> req;
        /// <summary>
        /// 支付方式的返回
        /// </summary>
        private object _payRes;
        /// <summary>
        /// SnackBar 通知
        /// </summary>
        private MaterialDesignThemes.Wpf.Snackbar _snackbar { get; set; }
        /// <summary>
        /// 支付方式（1.微信 5.支付宝）
        /// </summary>
        private int _payType { get; set; }

        /// <summary>
        /// 支付的二维码字符串值
        /// </summary>
        public string payCode
        {
            get { return this.qrCode; }
            set { this.qrCode = value; }
        }
        /// <summary>
        /// 支付返回值
        /// </summary>
        public object payRes
        {
            get { return this._payRes; }
            set { _payRes = value; }
        }
        /// <summary>
        /// A.构造支付二维码界面
        /// </summary>
        /// <param name="req">B.支付方法体</param>
        /// <param name="snackbar">C.会员卡号提示</param>
        /// <param name="type">D.使用场景枚举</param>
        public QRCodePayView(Dictionary<string, object> req, MaterialDesignThemes.Wpf.Snackbar snackbar, int type)
        {
            this.req = req;
            this._snackbar = snackbar;
            this._payType = type;

            InitializeComponent();
            this.InitBarScannerHook();
            this.InitView();

            this.Title = PanelTitle.GetTitleMemberAtOper(type);
            if (type == GlobalsEnum_Payment.com_wx || type == GlobalsEnum_Payment.com_wx)
            {
                this.SetWxPayStyle();
            }

        }

        /// <summary>
        /// 取消按钮触发
        /// </summary>
        /// <param name="d"></param>
        /// <param name="o"></param>
        void btn_cancel_Click(object d, RoutedEventArgs o)
        {
            _barScannerHook.Stop(); //关闭条码扫描钩
            this.Close();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void OnCloseAsTrue()
        {
            _barScannerHook.Stop();
            this.Close();
        }



        /// <summary>
        /// 界面加载后启动条码扫描钩
        /// </summary>
        /// <param name="d"></param>
        /// <param name="o"></param>
        void Window_ContentRendered(object d, RoutedEventArgs o)
        {
            _barScannerHook.Start();
        }

        /// <summary>
        /// 扫描到支付码后发起支付
        /// </summary>
        /// <param name="d"></param>
        private void Scanned(BarScannerHook.ScanerCodes d)
        {
            if (d != null)
            {
                _barScannerHook.Stop();
                try
                {
                    var isOk = false;
                    var result = "失败";
                    Thread th = new Thread(() =>
                    {
                        try
                        {
                            var cacheHelper = CommonMemoryCache.GetIntence();
                            //store123456-防止二维码串
                            if (req.ContainsKey("ExtendContent") && req["ExtendContent"] != null)
                            {
                                cacheHelper.Set("qrCodeExtendContent", req["ExtendContent"]);
                            }
                            this.req.Add("code", _barScannerHook.codes); //添加二维码

                            var logReq = req.Where(p => p.Key != "code").ToDictionary(p => p.Key, p => p.Value);
                            BN_Utils.LogHelper.Info("支付信息: " + Newtonsoft.Json.JsonConvert.SerializeObject(logReq));
                            this.WriteBoardMsg(this, "正在支付", MessageBoardStatusCode.Paying, 1);
                            payRes = DaoApi.Pay(req, _payType);
                            isOk = true;
                        }
                        catch (Exception e)
                        {
                            //处理失败
                            isOk = false;
                            result = e.Message;
#if DEBUG
                            BN_Utils.LogHelper.Error(e);
#endif
                        }
                    });
                    th.Start();

                    while (true)
                    {
                        ToolSleep.wait();
                        if (th.ThreadState == ThreadState.Stopped)
                            break;
                    }

                    if (isOk)
                    {
                        result = payRes.ToString();
                    }

                    this.WriteBoardMsg(this, result, MessageBoardStatusCode.PayingError);
                    this.DialogResult = isOk;
                    this.Close();
                }
                catch (Exception ex)
                {
#if DEBUG
                    BN_Utils.LogHelper.Error(ex);
#endif
                }
            }
        }

        /// <summary>
        /// 按下 Esc 键关闭界面
        /// </summary>
        /// <param name="d"></param>
        /// <param name="o"></param>
        void ButtonUP(object d, KeyEventArgs o)
        {
            if (o.Key == Key.Escape)
            {
                _barScannerHook.Stop();
                this.Close();
            }
        }
    }


}

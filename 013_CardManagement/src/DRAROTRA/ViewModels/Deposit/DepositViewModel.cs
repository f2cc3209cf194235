/*
 * Drives the deposit page: it loads the payment methods from the BAA01 service and turns each one
 * into a clickable entry, then either loads the card whose number was passed in or leaves the
 * HandCard input enabled so a card can be entered by hand. A payment click opens an amount dialog,
 * and the number it returns selects what follows: issuing the card, reloading the deposit lines
 * with a recomputed total, or a failure message. Pressing Enter on a hand-entered card loads the
 * card, its issue state and its deposits. HandModel, CardNo, SourceDepositPay and TotalAmount are
 * the shared state all these paths refill. Messages go to the view's top message area through
 * ShowErrMsg.
 */
using DRAROTRA.IServices;
using DRAROTRA.Models;
using DRAROTRA.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace DRAROTRA.ViewModels.Deposit
{
    /// <summary>
    /// 押金页ViewModel
    /// </summary>
    public class DepositViewModel : BaseViewModel
    {
        #region
        private ObservableCollection<PaymethodViewModel> sourcePayMethod;
        private ObservableCollection<DepositPayDetail> sourceDepositPay;
        private string inputHandCard;
        /// <summary>
        /// Starts true; OnListenEnter sets it to false once a card has been loaded.
        /// </summary>
        private bool isEnableClick=true;
        private string cardNo;
        private string remark;
        private double totalAmount;
        /// <summary>
        /// The card currently shown, filled from a card lookup or replaced by the Checkissued
        /// result.
        /// </summary>
        private HandCardDetailModel handModel;
        public ObservableCollection<PaymethodViewModel> SourcePayMethod { get => sourcePayMethod; set => SetProperty(ref sourcePayMethod, value); }
        public ObservableCollection<DepositPayDetail> SourceDepositPay { get => sourceDepositPay; set => SetProperty(ref sourceDepositPay, value); }
        public string InputHandCard { get => inputHandCard; set => SetProperty(ref inputHandCard, value); }
        public bool IsEnableClick { get => isEnableClick; set => SetProperty(ref isEnableClick, value); }
        public string CardNo { get => cardNo; set => SetProperty(ref cardNo, value); }
        public string Remark { get => remark; set => SetProperty(ref remark, value); }
        public double TotalAmount { get => totalAmount; set => SetProperty(ref totalAmount, value); }
        public HandCardDetailModel HandModel { get => handModel; set => SetProperty(ref handModel, value); }
        /// <summary>
        /// A single service instance, created in the constructor and used for every lookup and save
        /// in this class.
        /// </summary>
        private IBAA01Service ser { get; set; }
        /// <summary>
        /// 设置监听回车命令
        /// </summary>
        private DelegateCommand onListenEnterCommand;
        public DelegateCommand OnListenEnterCommand { get => onListenEnterCommand; set => onListenEnterCommand = value; }
        private DepositView view { get; set; }
        #endregion

        #region 构造函数&初始化

        /// <summary>
        /// A null or empty cardNo leaves CardNo unset, so Init skips the card lookup and enables
        /// HandCard for manual entry.
        /// </summary>
        public DepositViewModel(DepositView view,string cardNo=null)
        {
            if (!string.IsNullOrEmpty(cardNo))
                this.CardNo = cardNo;
            this.view = view;
            this.OnListenEnterCommand = new DelegateCommand(OnListenEnter);
            // Must be created before Init runs, because Init calls the service straight away.
            this.ser = new BAA01Service();
            //初始化
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            //获取支付方式列表
            var model=this.ser.GetPayMethodList();
            //初始化读取元素
            this.SourcePayMethod = new ObservableCollection<PaymethodViewModel>();
            // A null or empty list leaves SourcePayMethod empty but not null, so the page still
            // binds to a collection.
            if(model!=null&&model.Length>0)
            {
                //遍历生成
                foreach(var m in model)
                {
                    PaymethodViewModel paymode = new PaymethodViewModel
                    {
                        PaymethodModel = m
                    };
                    // The lambda captures its own paymode, so each command opens the dialog for
                    // its own payment method.
                    paymode.OnClickCommand = new DelegateCommand(e =>
                     {
                         //创建输入付款金额的窗口界面
                         var inputview = new InputPayAmountView(paymode.PaymethodModel);
                         // The amount dialog's view model reads this card number from the view
                         // when it saves the payment.
                         inputview.CardNo = this.CardNo;
                         //显示
                         ushort result = inputview.ShowInputDialog();
                         //点击手动选择发卡，一般只有点击成功才能显示（提示：一定能显示）
                         if (result == 10)
                         {
                             // HandCard stays disabled while the card is issued and is enabled
                             // again in both the success and the failure branch.
                             this.view.HandCard.IsEnabled = false;
                             //显示loading
                             var stack = new StackPanel();
                             stack.Children.Add(new ProgressBar
                             {
                                 Style = (Style)Application.Current.FindResource("MaterialDesignCircularProgressBar"),
                                 Height = 100,
                                 Width = 100,
                                 IsIndeterminate = true,
                                 Value = 0
                             });
                             stack.Children.Add(new TextBlock
                             {
                                 Text = "正在查询。。。"
                             });
                             DialogHost.Show(stack, "RootDialog");
                             // The issue call, the reload and the closing of the loading dialog
                             // all run inside the task passed to App.SetTimeDelayTask, and the
                             // dialog is closed whether IssueCard succeeds or fails.
                             App.SetTimeDelayTask(200, () =>
                               {
                                   var isSucess=this.ser.IssueCard(this.CardNo);
                                   if(isSucess.Result)
                                   {
                                       // On success GetHandInfo reloads HandModel, CardNo, the
                                       // deposit lines and the total for the new card.
                                       this.GetHandInfo(this.CardNo);
                                       this.view.HandCard.IsEnabled = true;
                                       MessageBox.Show("发卡成功");
                                   }
                                   else
                                   {
                                       this.view.HandCard.IsEnabled = true;
                                       MessageBox.Show("发卡失败,查询是否发卡，重新刷卡");
                                   }
                                   DialogHost.Close("RootDialog");
                               });
                             return;
                         }
                         else if(result==1)
                         {
                             //刷新列表
                             //--------获取押金列表---- -
                             this.SourceDepositPay = this.ser.GetDepositPayDetail(this.cardNo);
                             //计算总的金额加减
                             double total = 0;
                             // Signed sum: lines with IsAplus add, others subtract; e.g. +500 and
                             // -200 give 300, and an empty list gives 0. The loop needs
                             // GetDepositPayDetail to return a non-null list.
                             foreach (var dep in this.SourceDepositPay)
                             {
                                 if (dep.IsAplus)
                                 {
                                     total += dep.Amt;
                                 }
                                 else
                                 {
                                     total -= dep.Amt;
                                 }
                             }
                             //赋值
                             this.TotalAmount = total;
                         }
                         else if(result==0)
                         {
                             // A result of 0 shows this message; any value other than 10, 1 or 0
                             // does nothing.
                             MessageBox.Show("支付失败");
                             return;
                         }
                     });
                    this.SourcePayMethod.Add(paymode);
                }
            }
            //判断是否有传卡号进来
            if(!string.IsNullOrEmpty(this.cardNo))
            {
                //--------获取卡信息-----
                var handmodel=this.ser.GetCardInfoByCardno(this.CardNo);
                //判断卡是否有效
                if(handmodel!=null)
                {
                    // A check-out time later than one day before now counts as already returned;
                    // e.g. a check-out two hours ago blocks the card, while one three days ago
                    // lets it load.
                    if(handmodel.CheckOutTime>DateTime.Now.AddDays(-1))
                    {
                        this.ShowErrMsg("此卡已经退过，请另外办理", false);
                        // The confirm button is disabled and no card data is loaded for a returned
                        // card.
                        this.view.btn_ok.IsEnabled = false;
                    }
                    else
                    { 
                        //传了卡号进来 禁用手环卡扫描控件
                        this.view.HandCard.IsEnabled = false;
                        //赋值 
                        this.HandModel = handmodel;
                        //卡上的押金明细与合计
                        this.SourceDepositPay = new ObservableCollection<DepositPayDetail>(handmodel.depositList ?? new List<DepositPayDetail>());
                        // Here the total comes from HandPrice rather than from summing the deposit
                        // lines; a null HandPrice gives 0.
                        this.TotalAmount = handmodel.HandPrice ?? 0;
                    }
                }
                else
                {
                    // For an unknown card number, the page shows the message, then a loading
                    // dialog, then asks Yes/No about issuing a card.
                    this.ShowErrMsg("未查询到会员卡信息，请重新刷卡或确认是否需要补发卡", false);
                    //显示loading
                    var stack = new StackPanel();
                    ProgressBar bar = new ProgressBar
                    {
                        Style = (Style)Application.Current.FindResource("MaterialDesignCircularProgressBar"),
                        Height = 100,
                        Width = 100,
                        IsIndeterminate = true,
                        Value = 0
                    };
                    stack.Children.Add(bar);
                    stack.Children.Add(new TextBlock
                    {
                        Text = "正在查询。。。"
                    });
                    DialogHost.Show(stack, "RootDialog");
                    App.SetTimeDelayTask(100, () =>
                    {
                        // Raises the bar value from 0 in steps of 0.02 until it passes 1, about 51
                        // steps, then resets it to 0 before closing the dialog.
                        while (bar.Value <= 1)
                        {
                            bar.Value += 0.02;
                            App.SetTimeDelayTask(10, () => { });
                        }
                        bar.Value = 0;
                        DialogHost.Close("RootDialog");

                        MessageBoxResult ok = MessageBox.Show("未查询到会员卡信息，请重新刷卡或确认是否需要补发卡", null,MessageBoxButton.YesNo);
                        // Only Yes issues the card. The outcome appears in the top message, and
                        // the card data is not reloaded on this path.
                        if(ok==MessageBoxResult.Yes)
                        {
                            //补发卡
                            var modelhand=this.ser.IssueCard(this.cardNo);
                            if (modelhand.Result)
                            {
                                this.ShowErrMsg("补发卡成功", true);
                            }
                            else
                            {
                                this.ShowErrMsg("补发卡失败xxx", false);
                            }
                        }
                    });
                }
            }
            else
            this.view.HandCard.IsEnabled = true;
        }
        #endregion

        #region
        /// <summary>
        /// 监听回车手环卡号
        /// </summary>
        private async void OnListenEnter(object e)
        {
           //获取卡信息数据关联
            var model=this.ser.GetCardInfo(this.InputHandCard);
            // With no matching card, only the error message is shown and all current state stays
            // as it was.
            if(model!=null)
            {
                //查询个人信息
                var person=this.ser.GetPersonInfo(model.SysNo);
                //关联数据
                this.HandModel = model;
                //查看是否发卡
                var s=this.ser.Checkissued(model.SysNo);
                //重新赋值 
                this.HandModel = s;
                //保存卡号
                this.CardNo=this.HandModel.CardNo;
                //刷卡的时候默认关联
                this.IsEnableClick = false;
                //--------获取押金列表---- -
                this.SourceDepositPay = this.ser.GetDepositPayDetail(this.cardNo);
                //计算总的金额加减
                double total = 0;
                // Same signed sum as in Init and GetHandInfo, and it is stored in TotalAmount
                // below.
                foreach (var dep in this.SourceDepositPay)
                {
                    if (dep.IsAplus)
                    {
                        total += dep.Amt;
                    }
                    else
                    {
                        total -= dep.Amt;
                    }
                }
                //赋值
                this.TotalAmount = total;
            }
            else
            {
                ShowErrMsg("未查询到卡号信息，请确认", false);
            }
        }

        /// <summary>
        /// 查询手环卡基本信息
        /// </summary>
        public void GetHandInfo(string cardNo)
        {
            //--------获取卡信息-----
            //执行查询卡信息
            var model = this.ser.GetCardInfoByCardno(cardNo);
            //执行查询个人信息
            this.ser.GetPersonInfo(model.SysNo);
            //获取卡的信息
            this.HandModel = this.ser.Checkissued(model.SysNo);
            //获取卡号赋值相关的 操作
            this.CardNo = this.HandModel.CardNo;
            //--------获取押金列表---- -             
            this.SourceDepositPay = this.ser.GetDepositPayDetail(this.cardNo);
            //计算总的金额加减
            double total = 0;
            // Used after a successful issue; GetCardInfoByCardno must find the card, since its
            // SysNo is read without a check. The total is summed the same way as elsewhere.
            foreach (var dep in this.SourceDepositPay)
            {
                if (dep.IsAplus)
                {
                    total += dep.Amt;
                }
                else
                {
                    total -= dep.Amt;
                }
            }
            //赋值
            this.TotalAmount = total;
        }

        /// <summary>
        /// 错误提示信息
        /// </summary>
        public void ShowErrMsg(string msg,bool isSuccess=false)
        {
            ColorZoneMode mode;

            // Success messages use the Accent colour zone and failures use Light.
            if(isSuccess)
                mode = ColorZoneMode.Accent;
            else
                mode = ColorZoneMode.Light;

            // Replaces whatever the top message area held, so only the latest message is shown.
            this.view.topMessage.Content = new ColorZone()
            {
                Margin = new Thickness(0, 14, 0, 0),
                Padding = new Thickness(16),
                CornerRadius = new CornerRadius(4),
                Mode = mode,
                Content = new TextBlock
                {
                    Text = msg,
                    Style = (Style)Application.Current.FindResource("MaterialDesignBody1TextBlock")
                }
            };
        }
        #endregion
    }
}

/*
 * Modal payment-progress window that plays a staggered highlight animation over seven rectangles
 * while a PayingViewModel handles the payment. The constructor stores the request, snackbar and
 * use type and passes them on with the window itself. OnCloseAsTrue and OnCloseAsFalse set the
 * shared flag read through Result and then close. The cancel button sets that flag to false, posts
 * a cancel message and sets DialogResult according to the use type. The title also depends on the
 * use type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BN_Utils.Utils;
using MaterialDesignThemes.Wpf;
using System.Windows.Media.Animation;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using MemberCtrl.APIRepository;
using System.Timers;
using Timer = System.Timers.Timer;

namespace MemberCtrl.Views
{
    /// <summary>
    /// PayingView.xaml 的交互逻辑
    /// </summary>
    public partial class PayingView : Window
    {
        /// <summary>
        /// Backs Result. OnCloseAsTrue sets it to true, while OnCloseAsFalse and the cancel button
        /// set it to false. Its default is false, so closing the window any other way reads as
        /// false.
        /// </summary>
        private bool _cancelAction = false;
        /// <summary>
        /// Same snackbar instance that is passed to the view model; the property below can replace
        /// it after construction.
        /// </summary>
        private MaterialDesignThemes.Wpf.Snackbar _snackbar;

        /// <summary>
        /// 上个接口返回值
        /// </summary>
        object _payRes;

        /// <summary>
        /// 使用情景
        /// </summary>
        private int _payway;

        /// <summary>
        /// 支付信息
        /// </summary>
        private object _req;

        /// <summary>
        /// 上个接口返回值
        /// </summary>
        public object payRes
        {
            // Plain pass-through to _payRes; nothing in this window assigns the field itself, so
            // callers or the view model fill it.
            get { return this._payRes; }
            set { _payRes = value; }
        }

        /// <summary>
        /// 支付是否成功
        /// </summary>
        public bool Result { get { return _cancelAction; } set { _cancelAction = value; } }

        /// <summary>
        /// Snackbar 通知
        /// </summary>
        public MaterialDesignThemes.Wpf.Snackbar snackbar { get { return _snackbar; } set { _snackbar = value; } }


        /// <summary>
        /// 使用情景
        /// </summary>
        public int UseType
        {
            // Reads the same field that the cancel button compares with 12 when it picks
            // DialogResult.
            get { return this._payway; }
            set { _payway = value; }
        }
        /// <summary>
        /// 支付信息
        /// </summary>
        public object req
        {
            // Exposes the object given to the constructor; setting it later does not change what
            // the view model already received.
            get { return this._req; }
            set { _req = value; }
        }
        /// <summary>
        /// A.构造支付动画界面
        /// </summary>
        /// <param name="req">B.支付方法体</param>
        /// <param name="snackbar">C.会员卡提示</param>
        /// <param name="useType">D.使用情景</param>
        public PayingView(object req, MaterialDesignThemes.Wpf.Snackbar snackbar, int useType)
        {
            // The fields are stored before InitializeComponent, so the properties already return
            // the constructor arguments while the view model is being built.
            _req = req;
            _snackbar = snackbar;
            _payway = useType;
            InitializeComponent();
            // The view model gets this window so that it can reach the close methods and
            // properties; it gets the same request, snackbar and use type as the fields.
            this.DataContext = new ViewModels.PayingViewModel(this, req, snackbar, useType);
            // This has to run after InitializeComponent, because rec1 to rec7 are the named
            // elements created there.
            this.AnimationStart_High1();
            // The window title is chosen from the use type, so the same window serves every
            // payment scenario.
            this.Title = PanelTitle.GetTitleMemberAtOper(useType);
        }

        /// <summary>
        /// 点击是，关闭界面
        /// </summary>
        public void OnCloseAsTrue()
        {
            // The flag is set before Close, so a caller that reads Result after ShowDialog returns
            // gets true.
            _cancelAction = true;
            this.Close();
        }

        /// <summary>
        /// 点击否，关闭界面
        /// </summary>
        public void OnCloseAsFalse()
        {
            _cancelAction = false;
            this.Close();
        }



        /// <summary>
        /// 取消按钮触发
        /// </summary>
        /// <param name="d"></param>
        /// <param name="o"></param>
        void btn_cancel_Click(object d, RoutedEventArgs o)
        {
            // Result is set before the message and the close, so any code reacting to the close
            // already sees false.
            this.Result = false; //状态变为取消

            // Reports the cancel through the board-message extension with the PayingCancel status
            // code.
            this.WriteBoardMsg(this, "支付已取消", MessageBoardStatusCode.PayingCancel);

            // Ends with DialogResult true when the use type is 12 and false for every other value,
            // so ShowDialog returns true on cancel only in that scenario. In WPF, setting
            // DialogResult on a window shown with ShowDialog also closes it.
            this.DialogResult = this._payway == 12 ? DialogResult = true : DialogResult = false;
            this.Close();
        }

        #region 动画值
        /// <summary>
        /// 单个方块高亮式动画 效果2
        /// </summary>
        private void AnimationStart_High1()
        {

            // Each rectangle fades from 0 to 1 opacity over 10 ms. The start times are staggered
            // (0, 80, 160, 240, 330, 410, 490 ms), so the squares light up one after another and
            // the last one is fully lit at 500 ms.
            DoubleAnimation baoming1 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            // No RepeatBehavior is set, so the sequence plays once; with WPF's default HoldEnd
            // fill, each rectangle then stays at opacity 1.
            rec1.BeginAnimation(OpacityProperty, baoming1);

            DoubleAnimation baoming2 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = TimeSpan.FromMilliseconds(80),
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            rec2.BeginAnimation(OpacityProperty, baoming2);

            DoubleAnimation baoming3 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = TimeSpan.FromMilliseconds(160),
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            rec3.BeginAnimation(OpacityProperty, baoming3);

            DoubleAnimation baoming4 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = TimeSpan.FromMilliseconds(240),
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            rec4.BeginAnimation(OpacityProperty, baoming4);

            DoubleAnimation baoming5 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = TimeSpan.FromMilliseconds(330),
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            rec5.BeginAnimation(OpacityProperty, baoming5);

            DoubleAnimation baoming6 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = TimeSpan.FromMilliseconds(410),
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            rec6.BeginAnimation(OpacityProperty, baoming6);

            DoubleAnimation baoming7 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = TimeSpan.FromMilliseconds(490),
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            rec7.BeginAnimation(OpacityProperty, baoming7);
        }


        /// <summary>
        /// 单个方块高亮式动画 效果3
        /// </summary>
        private void AnimationStart_High2()
        {

            // Uses the same 10 ms fades as AnimationStart_High1, but at starts 0, 80, 160, 240,
            // 320, 400 and 480 ms, grouped in one Storyboard.
            DoubleAnimation baoming1 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            // Target and property have to be attached to each animation because the Storyboard,
            // not the rectangle, starts them.
            Storyboard.SetTarget(baoming1, rec1);
            Storyboard.SetTargetProperty(baoming1, new PropertyPath(OpacityProperty));

            DoubleAnimation baoming2 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = TimeSpan.FromMilliseconds(80),
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            Storyboard.SetTarget(baoming2, rec2);
            Storyboard.SetTargetProperty(baoming2, new PropertyPath(OpacityProperty));

            DoubleAnimation baoming3 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = TimeSpan.FromMilliseconds(160),
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            Storyboard.SetTarget(baoming3, rec3);
            Storyboard.SetTargetProperty(baoming3, new PropertyPath(OpacityProperty));

            DoubleAnimation baoming4 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = TimeSpan.FromMilliseconds(240),
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            Storyboard.SetTarget(baoming4, rec4);
            Storyboard.SetTargetProperty(baoming4, new PropertyPath(OpacityProperty));

            DoubleAnimation baoming5 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = TimeSpan.FromMilliseconds(320),
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            Storyboard.SetTarget(baoming5, rec5);
            Storyboard.SetTargetProperty(baoming5, new PropertyPath(OpacityProperty));

            DoubleAnimation baoming6 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = TimeSpan.FromMilliseconds(400),
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            Storyboard.SetTarget(baoming6, rec6);
            Storyboard.SetTargetProperty(baoming6, new PropertyPath(OpacityProperty));

            DoubleAnimation baoming7 = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = TimeSpan.FromMilliseconds(480),
                Duration = new Duration(TimeSpan.FromMilliseconds(10)),
                AutoReverse = false
            };
            Storyboard.SetTarget(baoming7, rec7);
            Storyboard.SetTargetProperty(baoming7, new PropertyPath(OpacityProperty));

            // RepeatBehavior.Forever on the Storyboard repeats the whole seven-step sequence. Each
            // cycle lasts about 490 ms, which is the last start time plus its 10 ms fade.
            Storyboard sb = new Storyboard
            {
                RepeatBehavior = RepeatBehavior.Forever
            };

            sb.Children.Add(baoming1);
            sb.Children.Add(baoming2);
            sb.Children.Add(baoming3);
            sb.Children.Add(baoming4);
            sb.Children.Add(baoming5);
            sb.Children.Add(baoming6);
            sb.Children.Add(baoming7);

            // Begin without a containing element relies on the targets set on each child
            // animation.
            sb.Begin();
        }

        #endregion
    }
}

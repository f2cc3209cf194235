/*
 * Code-behind for the main takeout view. It creates TakeoutMainViewModel with itself as the owner
 * and turns key presses into payment actions. Each PreviewKeyUp stores the key and enables a 400
 * ms timer; when the timer elapses, the last stored key is handled and the UI work is sent to the
 * dispatcher. Enter simulates a click on the checkout button and then tries the pay hot key.
 * Ctrl+J tries the pay hot key and then focuses the checkout button.
 */
using System;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using BN_Base.BaseControls;
using MaterialDesignThemes.Wpf;
using BN_Base.Model;
using BN_Base.Utils;
using TakeOutCtrl.ViewModels;
using BN_Base.DataCache;


namespace TakeOutCtrl.Views
{
    /// <summary>
    /// TakeoutMainView.xaml 的交互逻辑
    /// </summary>
    public partial class TakeoutMainView : UserControl
    {

        /// <summary>
        /// The getter always returns true, and any value assigned to it is discarded.
        /// </summary>
        public bool isFirst { get { return true; } set { } }

        private Timer timer1 { get; set; }

        /// <summary>
        /// Only the newest key is kept, so of several keys released within one timer period, only
        /// the last one is handled.
        /// </summary>
        public KeyEventArgs inputKey { get; set; }


        public TakeoutMainView()
        {          
            InitializeComponent();         
            this.DataContext = new TakeoutMainViewModel(this);
            this.PreviewKeyUp += HandleWholeHotKey;
        }


        /// <summary>
        /// 处理全局快捷健
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void HandleWholeHotKey(object e, KeyEventArgs o)
        {
            if (timer1 == null)
            {
                // System.Timers.Timer raises Elapsed on a thread-pool thread, not on the UI
                // thread.
                timer1 = new Timer(400);
                timer1.Start();
                timer1.Elapsed += Timer_Elapsed;
            }
            else if (timer1.Enabled == false)
            {
                // Re-enables the timer after Elapsed has stopped it. If the timer is still
                // running, the period is not restarted, so the key is handled when the current 400
                // ms period ends.
                timer1.Enabled = true;
            }
            
            inputKey = o;
             
        }

        /// <summary>
        /// 时间执行过后触发
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Disabled first so that a repeat Elapsed does not fire while this key is being
            // handled.
            timer1.Enabled = false;
            if(inputKey.Key == Key.Enter)
            {
                // Controls may only be touched on the UI thread, hence the dispatcher call.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (btn_sumAccount != null)
                    {
                        //模拟点击结账按钮
                        RoutedEventArgs args = new RoutedEventArgs(System.Windows.Controls.Button.ClickEvent, btn_sumAccount);
                        btn_sumAccount.RaiseEvent(args);
                        // Handing Enter to HotKeyPay opens the account only if the configured pay
                        // hot key is itself Enter.
                        HotKeyPay(inputKey);
                    }
                }));
            }
            else if(inputKey.Key == Key.J && inputKey.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    HotKeyPay(inputKey);
                    System.Windows.Input.Keyboard.Focus(btn_sumAccount);
                }));
            }
           
            // Cleared and stopped until the next key up enables the timer again.
            inputKey = null;
            timer1.Stop();
        }


        /// <summary>
        /// 快捷键触发 支付事件
        /// </summary>
        /// <param name="e"></param>
        private void HotKeyPay(KeyEventArgs e)
        {
            TakeoutMainViewModel viewMdoel = this.DataContext as TakeoutMainViewModel;

            // The position of the entry whose FuncCodeName is "271" is used to index FuncCodeIcon,
            // so both lists must keep the same order.
            if (EnumRuntimeData.SelectItemsEnumItem.FirstOrDefault(x => x.FuncCodeName == "271") != null)
            {
                int index = EnumRuntimeData.SelectItemsEnumItem.IndexOf(EnumRuntimeData.SelectItemsEnumItem.FirstOrDefault(x => x.FuncCodeName == "271"));
                // HotKey is stored as a number and cast to Key. For example, if it holds the
                // numeric value of Key.J, then Ctrl+J opens the account.
                if (viewMdoel.FuncCodeIcon != null && e.Key == (Key)viewMdoel.FuncCodeIcon[index].HotKey)
                {
                    viewMdoel.OpenAccountCommand.Execute(null);
                }

            }
        }
        /// <summary>
        /// 滚动条触发事件
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void scrollViewer1_MouseWheel(object e, MouseWheelEventArgs o)
        {
            //判断是否已经滚动到最大滚动条位置

            if (scrollViewer1.ScrollableHeight > 0)
            {
                // At the top while scrolling up, or at the bottom while scrolling down, the event
                // is marked handled so it stops bubbling to the parent controls.
                if (scrollViewer1.VerticalOffset == 0 && o.Delta > 0)
                {
                    o.Handled = true;
                }
                else if (scrollViewer1.VerticalOffset == scrollViewer1.ScrollableHeight && o.Delta < 0)
                {
                    o.Handled = true;
                }
            }
        }

        /// <summary>
        /// 关闭右侧菜单
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void border_MouseDown(object e, RoutedEventArgs o)
        {
            // Clicking the border closes the right drawer and clears the selected menu by setting
            // ExcuteType to null.
            TakeoutMainViewModel viewModel = this.DataContext as TakeoutMainViewModel;
            //关闭右侧菜单
            drawerHost.IsRightDrawerOpen = false;
            //清除所有 选中的菜单
            viewModel.ExcuteType = null;
        }


        private void btn_sumAccount_Click(object sender, RoutedEventArgs o)
        {

        }


        private void takeOutSnackeBar_MessageQueueChanged(object sender, RoutedEventArgs e)
        {

        }
    }
}

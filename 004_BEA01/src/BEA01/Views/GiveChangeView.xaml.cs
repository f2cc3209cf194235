/*
 * Shows a change-due window with the given amount and a countdown, and asks PrintBillHandler to
 * run GiveChangeAlwaysShow at startup, logging any exception it throws. A System.Timers.Timer
 * ticks on a worker thread, updates textTime through the Dispatcher, and closes the window with a
 * true dialog result when the count runs out. Escape and the close button close the window the
 * same way at any time.
 */
using BN_Utils;
using BN_Utils.Utils;
using System;
using System.Timers;
using System.Windows;
using System.Windows.Input;

namespace BEA01.Views
{
    /// <summary>
    /// GiveChangeView.xaml 的交互逻辑
    /// </summary>
    public partial class GiveChangeView : Window
    {
        //记录时间
        public int currentCount = 0;

        //为了方便，选择使用Timer进行计时
        private Timer timeDown;

        public GiveChangeView(double amount)
        {
            InitializeComponent();
            Keyboard.AddKeyDownHandler(this, OnKeyDown);

            currentCount = 9;
            textTime.Text = currentCount.ToString();

            this.timeDown = new System.Timers.Timer(1000);//每秒执行一次
            this.timeDown.Elapsed += new System.Timers.ElapsedEventHandler(this_time);
            timeDown.AutoReset = true;
            timeDown.Enabled = true;
            timeDown.Start();

            DataContext = this;
            txtAmount.Text = amount.ToString(Str.Common.NumberFormat) + " 元";

            try
            {
                PrintBillHandler print = new PrintBillHandler();
                print.GiveChangeAlwaysShow();
            }
            catch (Exception ex)
            {
                LogHelper.WriteEx(ex);             
            }
        }

        private void this_time(object source, ElapsedEventArgs e)
        {
            //1秒之后执行的代码    
            this.timeDown.Stop();
            // The post-decrement compares the old value. Starting from 9, the label shows 8, 7 … 0
            // over nine ticks, and the tenth tick (old value 0) closes the window about ten
            // seconds after it opened.
            if (currentCount-- > 0)
            {
                this.Dispatcher.Invoke(() =>
                {
                    textTime.Text = currentCount.ToString();
                });

                timeDown.Start();
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    DialogResult = true;
                    Close();
                });
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                OnCloseWindow();
        }
        private void OnCloseWindow()
        {
            DialogResult = true;
            Close();
        }

        private void btnCloseClick(object sender, RoutedEventArgs e)
        {
            OnCloseWindow();
        }
    }
}

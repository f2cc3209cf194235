/*
 * A dialog for entering a custom pay amount and bonus amount as text. Typed characters pass
 * through BN_Com.CheckIsValidDecimalText and the space key is blocked. The OK button checks both
 * fields before closing with DialogResult true, after which the caller reads PayMoney and
 * GiveMoney as doubles.
 */
using BN_Base.Config;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MemberCtrl.Views
{
    /// <summary>
    /// SelfDefineView.xaml 的交互逻辑
    /// </summary>
    public partial class SelfDefineView : Window
    {
        #region 属性

        /// <summary>
        /// 支付金额
        /// </summary>
        public double PayMoney
        {
            get
            {
                try
                {
                    return Convert.ToDouble(payMoney.Text);
                }
                catch (Exception e)
                {
                    return 0;
                }
            }
            set
            {
                payMoney.Text = value + "";
            }
        }

        /// <summary>
        /// 赠送金额
        /// </summary>
        public double GiveMoney
        {
            get
            {
                try
                {
                    return Convert.ToDouble(giveMoney.Text);
                }
                catch(Exception e)
                {
                    return 0;
                }
            }
            set
            {
                giveMoney.Text = value + "";

            }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public SelfDefineView()
        {
            InitializeComponent();
        }

        #endregion

        #region 事件

        private void btn_ok_Click(object sender, RoutedEventArgs e)
        {
            //确认按钮
            double outPay;
            // A lone "." passes this check even though TryParse fails, and PayMoney then reads it
            // as 0.
            if (Double.TryParse(payMoney.Text, out outPay) == false && !payMoney.Text.Equals("."))
            {
                CommonError.OpeErrorBar(this, msg: "输入支付金额不是数字类型");
                payMoney.Focus();
                return;
            }

            double outGive;
            if (Double.TryParse(giveMoney.Text, out outGive) == false && !giveMoney.Text.Equals("."))
            {
                CommonError.OpeErrorBar(this, msg: "输入赠送金额不是数字类型");
                giveMoney.Focus();
                return;
            }

            // Uses the getters, so "." or unconvertible text counts as 0; "." with "5" passes, "."
            // with "0" is refused.
            if(PayMoney == 0 && GiveMoney == 0)
            {
                CommonError.OpeErrorBar(this, msg: "支付金额和赠送金额不能同时为0");
                return;
            }

            // DialogResult true is what SelectRcgGiveView's btn_self_Click waits for before adding
            // the custom rule.
            DialogResult = true;
            Close();
        }

        //只能输入数字
        private void payMoney_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the input handled discards the typed text before it reaches the box.
            if (!BN_Com.CheckIsValidDecimalText((TextBox)sender, e.Text))
                e.Handled = true;
        }
        private void payMoney_KeyDown(object sender, KeyEventArgs e)
        {
            // Space is blocked here in KeyDown, apart from the character filter.
            if (e.Key == Key.Space)
                e.Handled = true;
        }
        private void giveMoney_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!BN_Com.CheckIsValidDecimalText((TextBox)sender, e.Text))
                e.Handled = true;
        }
        private void giveMoney_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
                e.Handled = true;
        }

        #endregion

        private void ResestRule(object sender, RoutedEventArgs e)
        {
            // Both setters write "0" into the text boxes.
            PayMoney = 0;
            GiveMoney = 0;
        }
    }
}

/*
 * Window code-behind for a credit payment that builds a CreditPayViewModel from the payment model,
 * request dictionary and parent view model. The cancel button runs the view model's close logic
 * before closing the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using BCA01;
using BEA01.ViewModels.CreditPay;

namespace BEA01.Views
{
    /// <summary>
    /// CreditPayView.xaml 的交互逻辑
    /// </summary>
    public partial class CreditPayView : Window
    {
        public object payRes { get; set; }

        public CreditPayView(Object payModel, Dictionary<string, Object> req,object parentViewModel)
        {
            InitializeComponent();
            // The as cast yields null when payModel is not a PayMethodModel, and that null is
            // passed on to the view model.
            DataContext = new CreditPayViewModel(this, payModel as BEA01.Models.BillOperatorModel.PayMethodModel, req, parentViewModel);
        }

        void Window_KeyDown(object sender, KeyEventArgs e)
        {
        }

        void Btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            OnCloseWindow();
            this.Close();
        }

        public void OnCloseWindow()
        {
            ((CreditPayViewModel)DataContext).OnCloseWindow();
        }
    }
}

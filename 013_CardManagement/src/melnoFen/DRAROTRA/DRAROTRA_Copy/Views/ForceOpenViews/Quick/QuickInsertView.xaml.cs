using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BN_Utils.Utils.LogHelp;
using DRAROTRA.Tools;
using DataBindTools.Tools;
using StorageData.Tools;
using MaterialDesignThemes.Wpf;
using Autofac;
using DRAROTRA.ApiModel;
using MefsAop.Tools.HttpRequest;
using BACUN.Tools;
using System.Net.Http;
using Newtonsoft.Json;

namespace DRAROTRA.Views
{
    /// <summary>
    /// QuickInsertView.xaml 的交互逻辑
    /// </summary>
    public partial class QuickInsertView : Window
    {
        public QuickInsertView(string cardNo)
        {
            InitializeComponent();
            quickInsertSnackeBar.MessageQueue = new SnackbarMessageQueue(TimeSpan.FromSeconds(5));
            App.OpenForm(this, "QuickInsertView");
            newCardNo.Text = cardNo;
            if (cardNo != "")
            {
                btnConfirm_Click(null, null);
            }
        }

        private void KeyUp_Enter(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                btnConfirm_Click(null, null);
            }
        }

        private void ResetFocus(object sender, MouseButtonEventArgs e)
        {
            GetInputFocus();
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseFunc();
        }

        public void OnCloseFunc()
        {
            this.Close();
        }
    }
}

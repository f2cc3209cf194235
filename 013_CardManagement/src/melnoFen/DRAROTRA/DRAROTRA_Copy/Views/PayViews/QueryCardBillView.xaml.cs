using Autofac;
using DRAROTRA.ApiModel;
using DRAROTRA.Tools;
using BACUN.Tools;
using BN_Base;
using BN_Utils.Utils;
using BN_Utils.Utils.LogHelp;
using DataBindTools;
using DataBindTools.Tools;
using MaterialDesignThemes.Wpf;
using MefsAop.Tools.HttpRequest;
using Newtonsoft.Json;
using StorageData.Tools;
using System;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DRAROTRA.Views
{
    /// <summary>
    /// QueryCardBillView.xaml 的交互逻辑
    /// </summary>
    public partial class QueryCardBillView : Window
    {
        public QueryCardBillView(string cardNo)
        {
            InitializeComponent();
            queryCardBillSnackeBar.MessageQueue = new SnackbarMessageQueue(TimeSpan.FromSeconds(5));
            App.OpenForm(this, "QueryCardBillView");
            newCardNo.Text = cardNo;
            if(cardNo!="")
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

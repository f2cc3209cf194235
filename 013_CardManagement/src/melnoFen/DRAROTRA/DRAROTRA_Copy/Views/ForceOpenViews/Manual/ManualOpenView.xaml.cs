using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BN_Utils.Utils.LogHelp;
using MaterialDesignThemes.Wpf;
using DataBindTools.Tools;
using DRAROTRA.Tools;
using StorageData.Tools;
using Autofac;
using BACUN.Tools;
using MefsAop.Tools.HttpRequest;
using System.Net.Http;
using Newtonsoft.Json;
using NLog;
using NLog.Targets;
using NLog.Config;
using DRAROTRA.ApiModel;

namespace DRAROTRA.Views
{
    /// <summary>
    /// ManualOpenView.xaml 的交互逻辑
    /// </summary>
    public partial class ManualOpenView : Window
    {
        public ManualOpenView(int mode = 0)
        {
            InitializeComponent();
            manualOpenViewSnackeBar.MessageQueue = new SnackbarMessageQueue(TimeSpan.FromSeconds(5));
            App.OpenForm(this, "ManualOpenView");
            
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

        private void ResetFocus(object sender, MouseButtonEventArgs e)
        {
            GetInputFocus();
        }

        public void GetInputFocus()
        {
            if(newCardNo.IsFocused==false)
                QuerySyFunc();
        }
    }
}

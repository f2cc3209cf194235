/*
 * Reads the install and update directories from the command line into Common, then opens
 * MainWindow and registers it as Common.MainView.
 */
using BnAutoUpdater.Comm;
using BnAutoUpdater.Views;
using System;
using System.Windows;

namespace BnAutoUpdater
{
    /// <summary>
    /// 更新程序入口: BnAutoUpdater.exe [程序目录] [更新目录]
    /// 不带参数时两者都是本程序所在目录
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // With no arguments appDir is the executable's base directory, and with fewer than two
            // arguments updateDir falls back to appDir.
            Common.appDir = e.Args.Length > 0 ? e.Args[0] : AppDomain.CurrentDomain.BaseDirectory;
            Common.updateDir = e.Args.Length > 1 ? e.Args[1] : Common.appDir;

            MainWindow view = new MainWindow();
            Common.MainView = view;
            view.Show();
        }
    }
}

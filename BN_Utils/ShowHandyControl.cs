/*
 * Growl-style notices that all go through Utils.MessageUtil.ShowErrorAsync. Warning, WarningGlobal
 * and Info use the title "提示", and Error uses "错误", so the title is the only difference between
 * levels.
 */
using System.Windows;

namespace BN_Utils
{
    /// <summary>
    /// 提示 (Growl) => MessageBoxDlg
    /// </summary>
    public static class ShowHandyControl
    {
        public static class Growl
        {
            public static void Warning(string msg)
            {
                Utils.MessageUtil.ShowErrorAsync(msg, "提示");
            }

            public static void WarningGlobal(string msg)
            {
                Utils.MessageUtil.ShowErrorAsync(msg, "提示");
            }

            public static void Info(string msg)
            {
                Utils.MessageUtil.ShowErrorAsync(msg, "提示");
            }

            public static void Error(string msg)
            {
                Utils.MessageUtil.ShowErrorAsync(msg, "错误");
            }
        }
    }
}

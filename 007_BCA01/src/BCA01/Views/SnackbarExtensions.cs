/*
 * Adds a ShowTips call on a MaterialDesign Snackbar that hands the message and the snackbar to
 * SnackbarTools.ShowTip.
 */
using BN_Utils;
using MaterialDesignThemes.Wpf;

namespace BCA01.Views
{
    public static class SnackbarExtensions
    {
        /// <summary>
        /// 在提示条上显示 msg
        /// </summary>
        public static void ShowTips(this Snackbar snackbar, string msg)
        {
            SnackbarTools.ShowTip(msg, snackbar);
        }
    }
}

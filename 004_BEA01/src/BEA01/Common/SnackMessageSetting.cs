/*
 * Shows tip text on the Snackbar that the current checkout screen registered, coloring it on
 * request. Without a registered Snackbar the text only goes to the log. The background is changed
 * on the Snackbar's dispatcher before the tip is shown.
 */
using System.Windows.Media;
using BN_Utils;
using MaterialDesignThemes.Wpf;

namespace BEA01.Common
{
    /// <summary>
    /// 结账界面的提示条: 结账界面载入时挂上它的 Snackbar
    /// </summary>
    public static class SnackMessageSetting
    {
        /// <summary>
        /// 当前结账界面的提示条
        /// </summary>
        public static Snackbar Snackbar { get; set; }

        /// <summary>
        /// 显示提示 (color: 提示条的底色, 缺省为原色)
        /// </summary>
        public static void MessageSetting(string msg, System.Drawing.Color color = default(System.Drawing.Color))
        {
            Snackbar snackbar = Snackbar;
            if (snackbar == null)
            {
                LogHelper.Info(msg);
                return;
            }
            snackbar.Dispatcher.Invoke(() =>
            {
                // default(Color) is empty, so a call without a color restores the style's
                // background through ClearValue instead of keeping an earlier tip's color.
                if (!color.IsEmpty)
                {
                    // Copies each channel across, so System.Drawing.Color.Red becomes ARGB 255,
                    // 255, 0, 0.
                    snackbar.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
                }
                else
                {
                    snackbar.ClearValue(System.Windows.Controls.Control.BackgroundProperty);
                }
            });
            SnackbarTools.ShowTip(msg, snackbar);
        }
    }
}

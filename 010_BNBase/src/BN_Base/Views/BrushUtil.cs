/*
 * Turns a colour string into a SolidColorBrush using WPF's ColorConverter.
 */
using System.Windows.Media;

namespace BN_Base.Views
{
    public static class BrushUtil
    {
        /// <summary>
        /// "#RRGGBB" / 颜色名 => 画刷 (无法识别时为 null)
        /// </summary>
        public static SolidColorBrush Conver2SolidColorBrush(string color)
        {
            // Both "#FF0000" and "Red" give a red brush. Text the converter cannot parse raises a
            // FormatException, which becomes null here, so callers must check the result.
            try
            {
                return new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            }
            catch (System.FormatException)
            {
                return null;
            }
        }
    }
}

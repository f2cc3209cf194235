using System.Windows;
using MaterialDesignThemes.Wpf;

namespace BN_Utils.UI
{
    /// <summary>
    /// 窗口的提示条: PseudoParent 为它所属的窗口
    /// </summary>
    public class BnSnackbar : Snackbar
    {
        public Window PseudoParent { get; set; }
    }
}

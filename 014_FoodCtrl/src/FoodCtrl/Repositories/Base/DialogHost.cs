/*
 * Shows content in the MaterialDesign dialog host registered as RootDialog; the task finishes when
 * that dialog closes.
 */
using System.Threading.Tasks;

namespace FoodCtrl.Repositories.Base
{
    /// <summary>
    /// 在主窗口的 RootDialog 中显示对话内容
    /// </summary>
    public static class DialogHost
    {
        public static Task<object> Show(object content)
        {
            return MaterialDesignThemes.Wpf.DialogHost.Show(content, "RootDialog");
        }
    }
}

using System.Windows.Controls;

namespace BN_Base.Views
{
    /// <summary>
    /// 程序的主窗口: 授权成功后在 baseMainGrid 上换背景 (FuncAuthView)
    /// </summary>
    public interface BaseAdmin
    {
        Grid baseMainGrid { get; }
    }
}

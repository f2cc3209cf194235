// 另一版本 (餐饮/零售) 的菜单视图: 首次提交中没有, 在本程序中不显示内容
using System.Windows.Controls;

namespace BNManagerProject.Dailydinershop
{
    /// <summary>
    /// These classes declare no members; FKMK and RXT names here are distinct types from the same
    /// names in the Retail namespace.
    /// </summary>
    public class FKMK : UserControl
    {
    }

    public class RXTCheckInView : UserControl
    {
    }

    public class RXTJFY : UserControl
    {
    }

    public class RXZJFView : UserControl
    {
    }

    public class RXZQDView : UserControl
    {
    }
}

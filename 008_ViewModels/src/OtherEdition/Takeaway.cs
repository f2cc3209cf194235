// 另一版本 (餐饮/零售) 的菜单视图: 首次提交中没有, 在本程序中不显示内容
using System.Windows.Controls;

namespace BNManagerProject.Takeaway
{
    /// <summary>
    /// Every class here is an empty UserControl with a parameterless constructor, so it can be
    /// placed in XAML or created in code.
    /// </summary>
    public class BackgroundMgrView : UserControl
    {
    }

    public class BasisForReview : UserControl
    {
    }

    public class CheckWord : UserControl
    {
    }

    public class CheckoutView : UserControl
    {
    }

    public class ForSuccOrderView : UserControl
    {
    }

    public class GoodsView : UserControl
    {
    }

    public class PayOrderView : UserControl
    {
    }

    public class RepeatTheWord : UserControl
    {
    }

    public class SettlementView : UserControl
    {
    }
}

// 另一版本 (餐饮/零售) 的菜单视图: 首次提交中没有, 在本程序中不显示内容
using System.Windows.Controls;

namespace BNManagerProject.Retail
{
    /// <summary>
    /// FKMK, RXTCheckInView, RXTJFY, RXZJFView and RXZQDView also exist in the Dailydinershop
    /// namespace. Code that imports both namespaces must qualify these names, or the compiler
    /// reports an ambiguous reference.
    /// </summary>
    public class CounterView : UserControl
    {
    }

    public class FKMK : UserControl
    {
    }

    public class FUHEGJCS : UserControl
    {
    }

    public class RXTCheckInView : UserControl
    {
    }

    public class RXTFSZF : UserControl
    {
    }

    public class RXTFSZF2 : UserControl
    {
    }

    public class RXTJFY : UserControl
    {
    }

    public class RXTRetailView : UserControl
    {
    }

    public class RXZJFView : UserControl
    {
    }

    public class RXZLSKDS : UserControl
    {
    }

    public class RXZLSView : UserControl
    {
    }

    public class RXZLSXJSY : UserControl
    {
    }

    public class RXZQDView : UserControl
    {
    }

    public class RetailInformationView : UserControl
    {
    }

    public class SCRetailShopDayOpenClose : UserControl
    {
    }

    public class ShopDayOpenClose : UserControl
    {
    }
}

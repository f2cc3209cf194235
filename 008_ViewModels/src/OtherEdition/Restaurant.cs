// 另一版本 (餐饮/零售) 的菜单视图: 首次提交中没有, 在本程序中不显示内容
using System.Windows.Controls;

namespace BNManagerProject.Restaurant
{
    public class BasicSetView : UserControl
    {
    }

    public class BoardCustomerView : UserControl
    {
    }

    public class CaptainSetView : UserControl
    {
    }

    public class CustomerPortraitView : UserControl
    {
    }

    public class DataAnalyseView : UserControl
    {
    }

    public class DeskSetView : UserControl
    {
    }

    /// <summary>
    /// This class has only a constructor that takes a model, so XAML, which needs a parameterless
    /// constructor, cannot create it.
    /// </summary>
    public class GtyOrderingView : UserControl
    {
        /// <summary>
        /// The model argument is not stored and the control stays empty.
        /// </summary>
        public GtyOrderingView(GtyOrderingModel model)
        {
        }
    }

    public class MarketingHallAllView : UserControl
    {
    }

    public class MarketingHallAllView2 : UserControl
    {
    }

    public class MarketingHallBarcodeView : UserControl
    {
        /// <summary>
        /// rat is not stored; creating this control requires passing a double.
        /// </summary>
        public MarketingHallBarcodeView(double rat)
        {
        }
    }

    public class MarketingHallKCJSTONGView : UserControl
    {
    }

    public class MerchantsWarningView : UserControl
    {
    }

    public class OpeningClosingStatistics : UserControl
    {
    }

    public class ParameterSetView : UserControl
    {
    }

    public class PaymentCannelView : UserControl
    {
    }

    public class RoomsControllerView : UserControl
    {
    }

    public class ShopOpeningClosingView : UserControl
    {
    }

    public class VariousPrompt : UserControl
    {
        /// <summary>
        /// None of the three strings is kept; the control shows nothing whatever values are passed.
        /// </summary>
        public VariousPrompt(string title, string content, string seconds)
        {
        }
    }

    public class WWDWZView : UserControl
    {
    }

    public class YStatistics : UserControl
    {
    }

    public class YXJKView : UserControl
    {
    }
}

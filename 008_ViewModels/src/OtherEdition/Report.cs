// 另一版本 (餐饮/零售) 的菜单视图: 首次提交中没有, 在本程序中不显示内容
using System.Windows.Controls;

namespace BNManagerProject.Report
{
    /// <summary>
    /// Every report class here only derives from UserControl with a parameterless constructor. It
    /// can therefore be created from code or XAML, but it adds no content or properties of its own.
    /// </summary>
    public class DrinkStatView : UserControl
    {
    }

    public class FundsFlowView : UserControl
    {
    }

    public class GoodStatementView : UserControl
    {
    }

    public class GoodsBidBillView : UserControl
    {
    }

    public class JJTX : UserControl
    {
    }

    public class ManagementReportView : UserControl
    {
    }

    public class OnPlatStatView : UserControl
    {
    }

    public class OperateStatisticsView : UserControl
    {
    }

    public class OperationReport_DetaView : UserControl
    {
    }

    public class ReportView : UserControl
    {
    }

    public class SMTX : UserControl
    {
    }

    /// <summary>
    /// ShopReportView, ShopReport2View and ShopReport3View are three separate types and cannot be
    /// substituted for one another in type checks.
    /// </summary>
    public class ShopReport2View : UserControl
    {
    }

    public class ShopReport3View : UserControl
    {
    }

    public class ShopReportView : UserControl
    {
    }

    public class StoreView : UserControl
    {
    }

    public class TakeAwayReportView : UserControl
    {
    }

    public class WineListGoodsStandbyReportView : UserControl
    {
    }

    public class WorkOnDarenAccountDetailReportView : UserControl
    {
    }
}

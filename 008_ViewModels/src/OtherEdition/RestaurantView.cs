// 另一版本 (餐饮) 的大厅视图: 首次提交中没有, 在本程序中不显示内容
using System.Windows.Controls;

namespace BNManagerProject.Views.RestaurantView
{
    public class MarketingHallAllView : UserControl
    {
        /// <summary>
        /// 该视图的功能开关的视图编号
        /// </summary>
        public const string AF63E1C0EF00399Fb76C5D525B7E274A = "AF63E1C0EF00399Fb76C5D525B7E274A";
    }
}

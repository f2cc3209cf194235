// 另一版本 (餐饮/零售) 的菜单视图: 首次提交中没有, 在本程序中不显示内容
using System.Windows.Controls;

namespace BNManagerProject.Order
{
    public class OrderControllerView : UserControl
    {
    }
}

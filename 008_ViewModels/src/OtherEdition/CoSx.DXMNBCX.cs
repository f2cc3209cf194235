// 另一版本 (餐饮/零售) 的菜单视图: 首次提交中没有, 在本程序中不显示内容
using System.Windows.Controls;

namespace BNManagerProject.CoSx.DXMNBCX
{
    /// <summary>
    /// Each class adds no members, so it can be created wherever a UserControl of that name is
    /// referenced.
    /// </summary>
    public class DXBJQD : UserControl
    {
    }

    public class DXMNBCX : UserControl
    {
    }

    public class DXMNBCX_1 : UserControl
    {
    }

    public class DXMNBCX_2 : UserControl
    {
    }

    public class DXXDXP : UserControl
    {
    }
}

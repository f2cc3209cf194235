namespace BNManagerProject.ViewModel
{
    /// <summary>
    /// 菜单项视图的上下文: 收到 mqtt 同步的数据后刷新
    /// </summary>
    public interface ISecondaryViewModel
    {
        void WangLuoTongYiYanzheng(ToolBarViewModel value, ISecondaryViewModel viewModel);
    }
}

namespace BN_Base.IStates
{
    /// <summary>
    /// 视图模型的一个状态 (BaseViewModel.change 依次进入)
    /// </summary>
    public abstract class Status
    {
    }
}

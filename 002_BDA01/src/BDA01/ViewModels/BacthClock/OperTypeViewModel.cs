/*
 * Pairs a numeric operation type with its display name for selection.
 */
namespace BDA01.ViewModels.BacthClock
{
    /// <summary>
    /// 批量封账操作类型
    /// </summary>
    public class OperTypeViewModel
    {
        public int type { get; set; }
        public string typeName { get; set; }
    }
}

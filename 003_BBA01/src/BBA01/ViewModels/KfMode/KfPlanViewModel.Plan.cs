/*
 * Row for a selectable rate plan. PlanNo and PlanName return a value set directly when there is
 * one, else the one from planModel, else null.
 */
namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 可选的房价方案
    /// </summary>
    public partial class KfPlanViewModel
    {
        public KfPlanViewModel()
        {
        }

        /// <summary>
        /// Null means not set, so the getters fall through to planModel. Setting null brings that
        /// fallback back.
        /// </summary>
        private string planNo;
        private string planName;

        /// <summary>
        /// 方案编号与名称: 未另设时为房价方案的
        /// </summary>
        public string PlanNo { get { return planNo ?? planModel?.PlanNo; } set { planNo = value; } }

        public string PlanName { get { return planName ?? planModel?.PlanName; } set { planName = value; } }

        /// <summary>
        /// 续住: 房间当前的方案, 调价后的方案及其名称
        /// </summary>
        public bool IsSelected { get; set; }

        public bool IsChgPrice { get; set; }

        public string FirstItemName { get; set; }
    }
}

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

        public string PlanNo { get; set; }

        public string PlanName { get; set; }

        /// <summary>
        /// 续住: 房间当前的方案, 调价后的方案及其名称
        /// </summary>
        public bool IsSelected { get; set; }

        public bool IsChgPrice { get; set; }

        public string FirstItemName { get; set; }
    }
}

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
    }
}

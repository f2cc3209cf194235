/*
 * Wraps one RoomPlanModel for a plan picker. PlanName reads the model's name on each access, while
 * IsChecked and BackColor are local view state, with BackColor starting as #999999.
 */
using BBA01.Models;
using BN_Base.ViewModels;

namespace BBA01.ViewModels
{
    public partial class RoomPlanViewModel : BaseViewModel
    {
        /// <summary>
        /// 当前方案详情模型 
        /// </summary>

        public RoomPlanModel model;

        public string PlanName
        {
            get { return this.model.name; }
        }

        public bool IsChecked { get; set; } = false;

        private string _backColor = "#999999";

        public string BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }
    }
}

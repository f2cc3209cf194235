/*
 * Two view models wrap occupancy-type and room-plan models as selectable items that belong to an
 * OpenRoom1ViewModel. Each one exposes its wrapped model's name, a checked flag and a back color,
 * and the flag and color raise change notifications through SetProperty. Each also carries a
 * command whose handler unchecks every other item in the parent's matching collection and leaves
 * the invoking item's own flag unchanged.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using BBA01.ViewModels.OpenRoom1;

namespace BBA01.Models.OpenRoom1
{
    public partial class RoomOccupyViewModel : BaseViewModel
    {
        /// <summary>
        /// Must be assigned before RoomOccName is read, because that getter dereferences it without
        /// a null check.
        /// </summary>
        public RoomOccupyModel model;
        #region
        private bool _IsChecked = false;
        private string _BackColor;
        #endregion
        #region Commands
        private DelegateCommand _OnSelectOccTypeCommand;
        #endregion
        OpenRoom1ViewModel _viewModel;

        #region property
        public string RoomOccName { get => model.RoomOccName;}
        public bool IsChecked { get => _IsChecked; set => SetProperty(ref _IsChecked, value); }
        public string BackColor { get => _BackColor; set => SetProperty(ref _BackColor, value); }
        public DelegateCommand OnSelectOccTypeCommand { get => _OnSelectOccTypeCommand; set => _OnSelectOccTypeCommand = value; }
        public OpenRoom1ViewModel viewModel { get => _viewModel; set => _viewModel = value; }
        #endregion property

        #region method
        public RoomOccupyViewModel(OpenRoom1ViewModel viewModel) {
            this.viewModel = viewModel;
            // The can-execute predicate always returns true, so the command is never disabled.
            this.OnSelectOccTypeCommand = new DelegateCommand(onSelectedOccType, (o) => true);
        }
        /// <summary>
        /// Relies on viewModel and its Collection_Occ being set. With items A, B and C, invoking
        /// the command on B sets IsChecked false on A and C and does not change B's flag.
        /// </summary>
        private void onSelectedOccType(object e) {
            foreach (RoomOccupyViewModel vm in viewModel.Collection_Occ) {
                if(vm != this) {
                    vm.IsChecked = false;
                }                
            }
        }
        #endregion method

    }

    public class RoomPlanViewModel : BaseViewModel
    {
        /// <summary>
        /// PlanName reads this without a null check, so it must be set first.
        /// </summary>
        public RoomPlanModel model;
        #region Fields
        private bool _IsChecked = false;
        private string _BackColor;
        #endregion
        #region Commands
        private DelegateCommand _OnSelectPlanCommand;
        #endregion
        OpenRoom1ViewModel _viewModel;

        #region property
        public string PlanName { get => model.PlanName; }
        public bool IsChecked { get => _IsChecked; set => SetProperty(ref _IsChecked, value); }
        public string BackColor { get => _BackColor; set => SetProperty(ref _BackColor, value); }
        public DelegateCommand OnSelectPlanCommand { get => _OnSelectPlanCommand; set => _OnSelectPlanCommand = value; }
        public OpenRoom1ViewModel viewModel { get => _viewModel; set => _viewModel = value; }
        #endregion property

        #region method
        public RoomPlanViewModel(OpenRoom1ViewModel viewModel) {
            this.viewModel = viewModel;
            this.OnSelectPlanCommand = new DelegateCommand(onSelectedPlan,(o)=>true);
        }
        private void onSelectedPlan(object e) {
            // Applies the same exclusion over Collection_RoomEnterPlans, so selecting a plan does
            // not affect the occupancy items.
            foreach(RoomPlanViewModel vm in viewModel.Collection_RoomEnterPlans) {
                    if(vm != this) {
                        vm.IsChecked = false;
                    }
            }

        }
        #endregion method

    }

}

/*
 * Wraps a single LockerModel so it can be placed in the locker screen's bound lists.
 */
using BN_Base.Model.LockerAndDoorModel;

namespace BN_Base.ViewModels.LockerAndDoor
{
	public class LockerViewModel : BaseViewModel
	{
		
		private LockerModel _model;
		public LockerModel model
		{
			get => _model;
			set => _model = value;
		}
		public LockerViewModel(LockerModel model)
		{
			this.model = model;
		}
	}
}

/*
 * Wraps one room-group record as a selectable list entry and toggles its checked state when its
 * command runs. The handler flips the item's flag, passes the item to the owning merge-room view
 * model to merge or unmerge it, then rebuilds that owner's selected list from the checked entries
 * of its result list. The owner is stored as a plain object and cast back in the handler, so
 * construction has to pass the merge-room view model.
 */
using System.Linq;
using BN_Base.ViewModels;
using BBA01.ViewModels;
using BBA01.ViewModels.RoomDetial1;
using BN_Utils;
using Newtonsoft.Json.Linq;
using BN_Base.Commands;

namespace BBA01.Models
{
    public class GroupRoomViewModel : BaseViewModel
    {
        public GroupRoomModel model
        {
            get
            {
                return this._model;
            }
            set
            {
                this._model = value;
            }
        }

        private GroupRoomModel _model;

        public bool IsChecked
        {
            get
            {
                return this._isChecked;
            }
            set
            {
                this._isChecked = value;
            }
        }

        private bool _isChecked;

        public object viewModel
        {
            get
            {
                return this._viewModel;
            }
            set
            {
                this._viewModel = value;
            }
        }

        private object _viewModel;


        public DelegateCommand OnSelectedGroupRoomCommand
        {
            get
            {
                return this._onSelectedGroupRoomCommand;
            }
            set
            {
                this._onSelectedGroupRoomCommand = value;
            }
        }

        private DelegateCommand _onSelectedGroupRoomCommand;

        public GroupRoomViewModel(object viewModel, GroupRoomModel model)
        {
            // The predicate always allows execution, and the handler works on the command
            // parameter rather than on this, so bindings must pass the GroupRoomViewModel item
            // itself.
            this.OnSelectedGroupRoomCommand = new DelegateCommand(this.OnSelectedGroupRoom, o => true);
            this.model = model;
            this.viewModel = viewModel;
        }

        private void OnSelectedGroupRoom(object e)
        {
            GroupRoomViewModel item = e as GroupRoomViewModel;
            // The flag is flipped first so the merge or unmerge call below sees the item's new
            // state.
            item.IsChecked = !item.IsChecked;
            MergeRoomViewModel mergeViewModel = item.viewModel as MergeRoomViewModel;
            if (item.IsChecked)
            {
                mergeViewModel.doMergeRoomAction(item);
            }
            else
            {
                mergeViewModel.unMergeRoomAction(item);
            }
            // The selection is rebuilt from scratch: with five results of which two are checked,
            // SelectedRoomList becomes a new list holding those two.
            mergeViewModel.SelectedRoomList = (from a in mergeViewModel.resultRoomList
                                               where a.IsChecked == true
                                               select a).ToList();
        }
    }
}

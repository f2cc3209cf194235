/*
 * Wraps one room call record as a list row and exposes a command that handles that single call
 * through the owning DealCallingViewModel. The command raises the owner's progress flag and passes
 * the call's ID to the owner's DealCallingService on a thread-pool thread. It clears the flag once
 * that call returns.
 */
using BBA01.Models;
using BBA01.Views;
using BN_Base.Commands;
using BN_Base.Model;
using BN_Base.ViewModels;
using BN_Utils;
using System.Threading.Tasks;
using System.Windows;

namespace BBA01.ViewModels.DealRoomCalling
{
    public class CallingViewModel : BaseViewModel
    {
        #region Properties
        private RoomCallingInfoModel _model;

        public RoomCallingInfoModel model
        {
            get => _model;
            set => _model = value;
        }

        private DelegateCommand _OnClickDealCommand;
        public DelegateCommand OnClickDealCommand
        {
            get => _OnClickDealCommand;
            set => _OnClickDealCommand = value;
        }
        private DealCallingViewModel viewModel { get; set; }
        #endregion

        public CallingViewModel(DealCallingViewModel viewModel, RoomCallingInfoModel model)
        {
            this.OnClickDealCommand = new DelegateCommand(this.DealCalling);
            this.viewModel = viewModel;
            this.model = model;
        }

        /// <summary>
        /// Awaiting the worker keeps the UI thread free, and the flag is cleared only after the
        /// service call returns, including any reload it dispatches.
        /// </summary>
        private async void DealCalling(object e)
        {
            this.viewModel.IsShowProgress = true;
            await Task.Run(() => this.DealCalling());
            this.viewModel.IsShowProgress = false;
        }

        private void DealCalling()
        {
            this.viewModel.DealCallingService(this.model.ID);
        }
    }
}

/*
 * Represents one checked room as a bindable row that holds the room's RoomModel, number and id and
 * keeps the KfSelectRoomViewModel it belongs to. Its delete command routes back to that parent,
 * handing over the parent's SourceCheckedRoom collection and this row so the parent does the
 * removal.
 */
using BBA01.IServices;
using BBA01.Models;
using BBA01.Views.OpenRoom2;
using BN_Base.Commands;
using BN_Base.ViewModels;

using BCA01;
using System.Runtime.CompilerServices;


namespace BBA01.ViewModels.KfMode
{
    public partial class KfCheckedViewModel : BaseViewModel
    {
        public RoomModel model
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string RoomNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string RoomId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }


        /// <summary>
        /// Parent view model given to the constructor; OnDeleteRoom needs it to be non-null.
        /// </summary>
        public KfSelectRoomViewModel viewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public DelegateCommand OnDeleteRoomCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public KfCheckedViewModel(KfSelectRoomViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.OnDeleteRoomCommand = new DelegateCommand(OnDeleteRoom);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDeleteRoom(object e)
        {
            // The command parameter is ignored. The row identifies itself by passing this, and the
            // collection argument is read from the parent rather than held here.
            viewModel.DelCheckRoom(viewModel.SourceCheckedRoom, this);
        }
    }
}

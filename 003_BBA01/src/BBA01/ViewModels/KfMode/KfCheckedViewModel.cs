using BBA01.IServices;
using BBA01.Models;
using BBA01.Views.OpenRoom2;
using BBA01.Reports;
using BN_Base.Commands;
using BN_Base.ViewModels;

using BN_Utils.Extends;
using BCA01;
using BN_Utils.Print;
using System.Runtime.CompilerServices;
using BEA01.Util;


namespace BBA01.ViewModels.KfMode
{
    public class KfCheckedViewModel : BaseViewModel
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
            viewModel.DelCheckRoom(viewModel.SourceCheckedRoom, this);
        }
    }
}

/*
 * Describes one guest row on the room-change finish screen, with display strings and a back
 * reference to the KfChgRoomFinishViewModel that owns it. The owner sets vm and FuncName after
 * building the rows, and its deposit command reads Param and FuncName from each row. The row's own
 * command takes a card device as its parameter and passes Param to that device's ac21.Composite
 * call with AesCode.Code51.
 */
using BN_Base.ViewModels;
using Newtonsoft.Json;
using BN_Base.Commands;
using BBA01.IServices;
using BBA01.Views.OpenRoom2;
using MaterialDesignThemes.Wpf;
using System.Windows;
using BN_Base.Views;
using BN_Utils.Data;
using BEA01;
using System.Runtime.CompilerServices;

namespace BBA01.ViewModels.KfMode
{
    public class KfChgRoomFinishCustInfo : BaseViewModel
    {
        public string RoomNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string CustName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string LeaveTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// The owner chooses this button label, 修改 or 制卡, from ModeType and the length of Param.
        /// </summary>
        public string FuncName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string Param { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public KfChgRoomFinishViewModel vm { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public DelegateCommand OnMakeRoomCardCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public KfChgRoomFinishCustInfo(KfChgRoomFinishViewModel vm)
        {
            this.vm = vm;
            this.OnMakeRoomCardCommand = new DelegateCommand(OnMakeRoomCard);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMakeRoomCard(object e)
        {
            // A parameter that is not an AcDevice_AES2, including null, makes the command do
            // nothing.
            if (e is AcDevice_AES2)
            {
                var dev = e as AcDevice_AES2;
                dev.ac21.Composite(AesCode.Code51, Param, "解析字符串" + "!");
            }
        }
    }

}

/*
 * Holds one guest row listed by KfAddDayFinishViewModel: room number, guest name, leave time,
 * action label and card parameter. Its command passes this row and the row's room and leave time
 * to the owning view model's MakeRoomCard.
 */
using System.Collections.Generic;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BBA01.ViewModels.KfMode
{
    public class KfAddDayFinishCustInfo : BaseViewModel
    {
        public string RoomNo { get; set; }
        public string CustName { get; set; }
        public string LeaveTime { get; set; }
        public string FuncName { get; set; }
        public string Param { get; set; }

        public KfAddDayFinishViewModel vm { get; set; }
        public DelegateCommand OnMakeRoomCardCommand { get; set; }

        public KfAddDayFinishCustInfo(KfAddDayFinishViewModel vm)
        {
            this.vm = vm;
            this.OnMakeRoomCardCommand = new DelegateCommand((e) =>
            {
                // The rfid entry is always an empty string here. The row itself is passed along
                // with the dictionary, so MakeRoomCard can tell which guest the request came from.
                Dictionary<string, string> dic = new Dictionary<string, string>
                {
                    { "roomId", this.RoomNo },
                    { "endTime", this.LeaveTime },
                    { "rfid", "" }
                };

                this.vm.MakeRoomCard(this, dic);
            });
        }
    }
}

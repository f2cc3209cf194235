/*
 * Fills the room-change choices when the screen opens. Rooms are fetched on a background task.
 * Those with a null or empty start_time, other than the guest's current room, replace SourceRoom,
 * and a change is raised. Open type, reasons and guarantee types then load on another background
 * task. Any exception from these steps is shown in a message window, since async void leaves no
 * task to observe it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BBA01.Models;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 换房的可选项: 空房, 来店方式, 换房原因, 担保类型
    /// </summary>
    public partial class KfChgRoomViewModel
    {
        /// <summary>
        /// 可换入的空房
        /// </summary>
        public ObservableCollection<RoomModel> SourceRoom { get; set; } = new ObservableCollection<RoomModel>();

        /// <summary>
        /// 界面打开时取可选项
        /// </summary>
        public async void LoadChoices()
        {
            try
            {
                var rooms = await Task.Run(() => this.bba01Service.GetRoomList(new { status = "" }) ?? new List<RoomModel>());
                this.SourceRoom = new ObservableCollection<RoomModel>(rooms.Where(r => string.IsNullOrEmpty(r.start_time) && r.code != this.model?.RoomNo));
                this.RaisePropertyChanged(nameof(SourceRoom));
                await Task.Run(() =>
                {
                    this.OnChgOpenType(null);
                    this.GetChgReasonList();
                    this.GetListGuarantee();
                });
            }
            catch (System.Exception ex)
            {
                WindowMessage.MessageMixedShow(ex.Message);
            }
        }
    }
}

/*
 * Lets the user pick rooms to join a group with the given room, then submits them through the
 * service. The constructor loads the candidate rooms into SourceRoom and subscribes to messenger
 * messages, whose room numbers build up selectedRooms. On submit, rooms whose rows are unchecked
 * are dropped, the rest are sent to the service, and the dialog closes. Closing the view ends the
 * messenger subscription.
 */
using BN_Base.Commands;
using BN_Base.Messaging;
using BN_Base.ViewModels;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace BBA01.ViewModels.KfMode
{
    public class KfAddGroupViewModel : BaseViewModel
    {
        public bool IsCheckedStay { get; set; }
        public bool IsCheckedGroup { get; set; }
        public string IsVisStay { get; set; }
        public string IsVisGroup { get; set; }
        public ObservableCollection<KfInUseViewModel> SourceRoom { get; set; }
        public BBA01.Views.OpenRoom2.KfAddGroupView view { get; set; }
        public BBA01.IServices.IBBA01Service bba01Service { get; set; }
        public string RoomId { get; set; }
        public DelegateCommand OnSubmitCommand { get; set; }
        public KfAddGroupViewModel(BBA01.Views.OpenRoom2.KfAddGroupView view, string roomId)
        {
            this.view = view;
            this.RoomId = roomId;
            this.bba01Service = new BBA01.Services.BBA01Service();
            this.OnSubmitCommand = new DelegateCommand(OnSubmit);
            this.IsCheckedStay = true;
            this.IsVisStay = "Visible";
            this.IsVisGroup = "Collapsed";
            // Only messages keyed "GetRoomData" are handled; the subscription stays live until
            // PreProcessBeforeClosing unregisters it.
            Messenger.Default.Register<KeyValuePair<string, object>>(this, m => { if (m.Key == "GetRoomData") OnRoomSelected(m.Value); });
            view.Closed += (s, e) => PreProcessBeforeClosing();
            GetRoomList();
        }

        /// <summary>
        /// 选中加入团体的房号
        /// </summary>
        private readonly List<string> selectedRooms = new List<string>();

        private void OnRoomSelected(object roomNo)
        {
            // Non-string values and numbers already held are ignored, so receiving "101" twice
            // keeps a single entry.
            if (roomNo is string no && !selectedRooms.Contains(no))
            {
                selectedRooms.Add(no);
            }
        }

        public void GetRoomList()
        {
            try
            {
                // A null result becomes an empty list, so the grid shows no rows instead of
                // failing.
                var list = bba01Service.KfGetEnterRoomList(new { roomId = RoomId }) ?? new List<KfInUseModel>();
                SourceRoom = new ObservableCollection<KfInUseViewModel>(list.Select(m => new KfInUseViewModel(m)));
                OnPropertyChanged(nameof(SourceRoom));
            }
            catch (System.Exception ex)
            {
                ShowErrMsg(ex.Message);
            }
        }
        private async void OnSubmit(object e)
        {
            // Room numbers are only ever added by messages, so rows unchecked since then are
            // removed here. For example, with "101" and "102" selected and row "102" unchecked,
            // only "101" is sent. Numbers with no matching row are kept.
            selectedRooms.RemoveAll(no => SourceRoom.Any(r => r.model.roomNo == no && !r.IsChecked));
            if (selectedRooms.Count == 0)
            {
                ShowErrMsg("请选择房间");
                return;
            }
            try
            {
                // The service call runs off the UI thread. Because the method is async void, its
                // errors must be caught here to reach the user.
                await Task.Run(() => bba01Service.KfConnGroup(new { roomId = RoomId, roomNos = selectedRooms }));
                PreProcessBeforeClosing();
                // Setting DialogResult closes the dialog, which also raises Closed.
                view.DialogResult = true;
            }
            catch (System.Exception ex)
            {
                ShowErrMsg(ex.Message);
            }
        }

        public void ShowErrMsg(string msg)
        {
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "提示", MessageBoxButton.OK);
         }
        private void OnRecoveryData()
        {
        }
        private void PreProcessBeforeClosing()
        {
            Messenger.Default.Unregister(this);
        }
    }
}

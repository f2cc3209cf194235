using BN_Base.Commands;
using BN_Base.ViewModels;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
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

        }
        public void GetRoomList()
        {
        }
        private async void OnSubmit(object e)
        {
        }

        public void ShowErrMsg(string msg)
        {
         }
        private void OnRecoveryData()
        {
        }
        private void PreProcessBeforeClosing()
        {

        }
    }
}

/*
 * Wraps each supplied room in a RoomViewModel and collects the checked cards from all rooms into
 * the view's cardInfoList, either through the submit command or through the hand-card Execute
 * entry point. The view's DialogResult is then set true only when at least one card was checked.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils;
using BN_Utils.Utils.HandCard;
using BEA01.Models.GroupCards;
using BEA01.Views;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BEA01.ViewModels.GroupCards
{
    public partial class GroupCardViewModel : BaseViewModel, IHandCardExecute
    //Group卡Card卡中的，团体查询
    {
        private ObservableCollection<RoomViewModel> _SourceRoomNo;
        public ObservableCollection<RoomViewModel> SourceRoomNo
        {
            get { return _SourceRoomNo; }
            set { _SourceRoomNo = value; RaisePropertyChanged(); }
        }
        private GroupCardView _view;
        public GroupCardView View
        {
            get { return _view; }
            set { _view = value; RaisePropertyChanged(); }
        }
        private DelegateCommand _OnClickSubmitCommand;
        public DelegateCommand OnClickSubmitCommand
        {
            get { return _OnClickSubmitCommand; }
            set { _OnClickSubmitCommand = value; RaisePropertyChanged(); }
        }
        /// <summary>
        /// Each RoomViewModel gets a back-reference to this instance. A null rooms list throws
        /// here, and an empty one produces an empty room collection.
        /// </summary>
        public GroupCardViewModel(GroupCardView view, List<RoomModel> rooms)
        {
            this.View = view;
            var data = new List<RoomViewModel>();
            rooms.ForEach(room =>
            {
                data.Add(new RoomViewModel(room) { viewModel = this });
            });
            this.SourceRoomNo = new ObservableCollection<RoomViewModel>(data);
            this.OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);
        }
        public void OnClickSubmit(object obj)
        {
            GetMemberAllInfo();
        }
        /// <summary>
        /// Runs the same selection as the submit button and always returns true, whether or not any
        /// card was checked.
        /// </summary>
        public bool Execute(Dictionary<string, object> parameters)
        {
            GetMemberAllInfo();
            return true;
        }
        private void GetMemberAllInfo()
        {
            PrepareRoomSqls();
            return;
        }
        /// <summary>
        /// Shows a single OK error box with the fixed error text, a blank line, and then msg. The
        /// close callback does nothing.
        /// </summary>
        private void ShowErrMsg(string msg)
        {
            ShowDlg.GetInstance().Show(Properties.Resources.CM_001, Properties.Resources.CM_E0015 + "\r\n\r\n" + msg, ErrorMessageBox.MessageType.Error, ErrorMessageBox.MessageBoxButtons.OK, (dlg) =>
            {
            });
        }
        private void PrepareRoomSqls()
        {
            // Flattens the cards of every room, keeps the ones whose IsCardNoChecked is true, and
            // stores their models in room order. For example, two rooms with one checked card each
            // give a list of two.
            this.View.cardInfoList = this.SourceRoomNo.SelectMany(r => r.SourceCardNo).Where(c => c.IsCardNoChecked).Select(c => c.model).ToList();
            // Setting DialogResult closes the view if it was shown as a dialog. With no checked
            // cards it becomes false.
            this.View.DialogResult = this.View.cardInfoList.Count > 0;
        }
    }
}

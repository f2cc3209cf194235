/*
 * Lets the user pick rooms and submit them: each RoomModel passed in becomes a RoomViewModel in
 * SourceRoomNo, and IsRoomNoChecked on each one holds its ticked state. Submitting shows a Wait
 * screen in the parent panel and sends the RoomUid of every ticked room to
 * PanelGroup.group.OpenRooms. On success it moves on to a new PanelList, and on failure it puts
 * this same view back and shows the error. Every content swap and dialog goes through
 * View.Dispatcher, because WPF controls can only be changed from the thread that owns them.
 */
using BEA01.Models.GroupCards;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using MessageBoxDlg;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace BEA01.ViewModels.GroupKfRoom
{
    //这是被 GroupKfRoom.xaml 的时候调用的，其中数据声明都对应了xaml中的控件
    public class GroupKfRoomViewModel : BaseViewModel
    {
        private DelegateCommand _OnClickSubmitCommand;
        public GroupKfRoomViewModel(GroupKfRoomView view, List<RoomModel> rooms)
        {
            //保存父view
            this.View = view;
            //声明自己需要使用的列表
            SourceRoomNo = new ObservableCollection<RoomViewModel>();
            //赋值给列表
            rooms.ForEach(model =>
            {
                // SourceRoomNo keeps the same order as the rooms list.
                SourceRoomNo.Add(new RoomViewModel(model));
            });
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);
        }

        //列表
        private ObservableCollection<RoomViewModel> _SourceRoomNo;
        public ObservableCollection<RoomViewModel> SourceRoomNo
        {
            get { return _SourceRoomNo; }
            set { _SourceRoomNo = value; }
        }


        //父层
        private GroupKfRoomView _view;
        public GroupKfRoomView View
        {
            get { return _view; }
            set { _view = value; }
        }


        public DelegateCommand OnClickSubmitCommand
        {
            get { return _OnClickSubmitCommand; }
            set { _OnClickSubmitCommand = value; }
        }



        //提交点击命令
        public void OnClickSubmit(object obj)
        {
            //展示wait的table
            View.GetParentPanel().view.Content = new Wait();
            //调用接口
            PanelGroup.group.OpenRooms(
                SourceRoomNo.Where(it => it.IsRoomNoChecked).Select(it => it.model.RoomUid).ToList(),
                ()=> {
                    // The list sent to OpenRooms is a copy of the ticked RoomUids made at submit
                    // time, and it is still sent when no room is ticked.
                    View.Dispatcher.Invoke(() =>
                    {
                        //进入list
                        View.GetParentPanel().view.Content = new PanelList();
                    });
                },
                msg =>
                {
                    View.Dispatcher.Invoke(() =>
                    {
                        // Putting back the same view instance keeps the user's ticks for another
                        // try.
                        View.GetParentPanel().view.Content = View;
                    });
                    // Dispatcher.Invoke waits for its work to finish, so the view is back in place
                    // before the error dialog is shown.
                    ShowErrMsg(msg);
                });
        }

        //消息提示
        private void ShowErrMsg(string msg)
        {
            View.Dispatcher.Invoke(() =>
            {
                MbDlg.Show("Err", msg);
            });
        }
    }
}

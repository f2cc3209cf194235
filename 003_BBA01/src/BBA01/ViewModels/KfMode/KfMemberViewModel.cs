/*
 * Backs a member-picking window: it lists the given KfMemberModel entries and, on submit, moves to
 * the chosen room and closes the window. Submission runs on a new thread that sends MoveRoom with
 * the room number, then marshals the FromKfMember message and the window's Close onto the view's
 * dispatcher, in that order. SubmitRoom follows the same steps with a room number passed in
 * instead of the selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BN_Base.Commands;
using BN_Base.Messaging;
using BBA01.Models;
using System.Threading;
using BBA01.Views.OpenRoom2;

namespace BBA01.ViewModels.KfMode
{
    public class KfMemberViewModel : BN_Base.ViewModels.BaseViewModel
    {

        private ObservableCollection<KfMemberModel> _SourceMemberList;
        private KfMemberModel _SelectItem;
        private DelegateCommand _OnSubmitCommand;
        private KfMemberView _view;


        public ObservableCollection<KfMemberModel> SourceMemberList
        {
            get { return _SourceMemberList; }
            set { _SourceMemberList = value;
                OnPropertyChanged("SourceMemberList");
            }
        }

        public KfMemberModel SelectItem
        {
            get { return _SelectItem; }
            set { _SelectItem = value;
                OnPropertyChanged("SelectItem");
            }
        }

        public DelegateCommand OnSubmitCommand
        {
            set { _OnSubmitCommand = value;
                OnPropertyChanged("OnSubmitCommand");
            }
            get
            {
                if (_OnSubmitCommand == null)
                    _OnSubmitCommand = new DelegateCommand(OnSubmit, o => true);
                return _OnSubmitCommand;
            }
        }

        public KfMemberView view
        {
            set { _view = value; OnPropertyChanged("view"); }
            get { return _view; }
        }

        public KfMemberViewModel(KfMemberView view,List<KfMemberModel> list)
        {
            // An empty list leaves SourceMemberList null rather than empty, and a null list throws
            // here.
            if(list.Count != 0)
            {
                SourceMemberList = new ObservableCollection<KfMemberModel>(list);
            }
            this.view = view;

        }

        private void SubmitRoom(string e)
        {
            Thread thrd = new Thread(() =>
            {
                //移動狀態欄
                String roomNo = e;
                Messenger.Default.Send(new KeyValuePair<string, object>("MoveRoom", roomNo));
                #region Send到控制器
                // Invoke blocks the worker until the UI thread has sent FromKfMember, so the Close
                // below always runs after it.
                view.Dispatcher.Invoke(() =>
                {
                    Messenger.Default.Send(new KeyValuePair<string, object>("FromKfMember", "1"));
                });
                #endregion
                view.Dispatcher.Invoke(() =>
                {
                    view.Close();
                });
            });
            thrd.Start();
        }

        private void OnSubmit(object e)
        {
            Thread thrd = new Thread(() =>
            {
                // Read on the worker thread, so SelectItem must be set. Otherwise the exception is
                // raised on that thread instead of the UI thread.
                String roomNo = SelectItem.roomNo;
                Messenger.Default.Send(new KeyValuePair<string, object>("MoveRoom", roomNo));

                #region Send到控制器
                view.Dispatcher.Invoke(() =>
                {
                    Messenger.Default.Send(new KeyValuePair<string, object>("FromKfMember", "1"));
                });
                #endregion
                view.Dispatcher.Invoke(() =>
                {
                    view.Close();
                });
            });

            thrd.Start();
        }


    }
}

/*
 * Loads and shows the queued consultations for one room, and reorders them on request. The
 * constructor stores the room id and uid, creates the service and loads the list at once.
 * GetRoomCons turns each returned record into a ConsViewModel that points back here, then binds
 * the new collection to the view. Menu items on those rows call ChangePushNo, which asks the
 * service to move a record and shows the service message. On success it reloads the list with the
 * stored room ids and hooks a close confirmation onto the view once.
 */
using BBA01.IServices;
using BBA01.Services;
using BBA01.Models;
using BN_Base.ViewModels;
using BN_Utils;
using BN_Utils.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using BBA01.Views;

namespace BBA01.ViewModels.QueryRoomOrder
{
    public class QueryRoomOrderViewModel : BaseViewModel
    {
        #region 变量

        /// <summary>
        /// 房间服务接口
        /// </summary>
        private IBBA01Service m_iBBA01Service = null;

        /// <summary>
        /// 房间ID
        /// </summary>
        private string m_strRoomId = string.Empty;

        /// <summary>
        /// Room uid that is passed with RoomId on every reload.
        /// </summary>
        private string m_strRoomUid = string.Empty;

        /// <summary>
        /// 房间病人集合
        /// </summary>
        private ObservableCollection<ConsViewModel> m_sourceRoomCons;

        /// <summary>
        /// 界面
        /// </summary>
        private QueryRoomOrderView m_view;

        /// <summary>
        /// 关闭确认是否已挂接
        /// </summary>
        private bool m_bClosingHooked = false;

        #endregion 变量

        #region  属性

        /// <summary>
        /// 房间病人列表
        /// </summary>
        public ObservableCollection<ConsViewModel> SourceRoomCons
        {
            get { return m_sourceRoomCons; }
            set { m_sourceRoomCons = value; }
        }
        public QueryRoomOrderView view { get => m_view; set => m_view = value; }
        public IBBA01Service bba01Service { get => m_iBBA01Service; set => m_iBBA01Service = value; }
        public string RoomId { get => m_strRoomId; set => m_strRoomId = value; }
        public string RoomUid { get => m_strRoomUid; set => m_strRoomUid = value; }

        #endregion  属性

        #region 构造

        /// <summary>
        /// 构造函数
        /// </summary>
        public QueryRoomOrderViewModel(QueryRoomOrderView view, string roomId, string roomUid)
        {
            // The service is created here rather than passed in, so it exists before GetRoomCons
            // runs a few lines below.
            this.bba01Service = new BBA01Service();

            this.RoomId = roomId;
            this.RoomUid = roomUid;
            this.view = view;
            this.GetRoomCons(roomId, roomUid);
        }

        #endregion 构造

        #region 方法

        /// <summary> 
        /// 获取房间病人列表
        /// </summary>
        public void GetRoomCons(string roomId, string roomUid)
        {
            m_iBBA01Service.GetRoomConsList(roomId, roomUid, (req =>
             {
                 // A Code above zero counts as success; zero or a negative Code shows req.Msg in
                 // an error dialog instead.
                 if (req.Code > 0)
                 {
                     List<ConsViewModel> listConsViewModel = new List<ConsViewModel>();

                     ConsViewModel consViewModel = null;

                     foreach (var rec in req.Data)
                     {
                         consViewModel = new ConsViewModel(this, rec);



                         listConsViewModel.Add(consViewModel);
                     }

                     // A new collection replaces the old one rather than being updated in place,
                     // and it is handed straight to the view.
                     SourceRoomCons = new ObservableCollection<ConsViewModel>(listConsViewModel);

                     // Child elements are cleared before the new list is bound as the items
                     // source.
                     view.cons.Children.Clear();
                     view.cons.ItemsSource = SourceRoomCons;
                 }
                 else
                 {
                     UIHelper.ShowMessageDialog(string.Format("会诊查询出现错误，错误信息：{0}", req.Msg));
                 }
             }));
        }


        /// <summary>
        /// 改变排队序号
        /// </summary>
        /// <param name="type">0:向前；1：向后 </param>
        public void ChangePushNo(object req, int type)
        {
            // type goes to the service as its decimal string, so FuncType 2 becomes "2"; req is
            // the row's model object.
            m_iBBA01Service.ChangeRoomPushNo(req, type.ToString(), (req1 =>
            {
                // The service message is shown whether or not the change succeeded.
                UIHelper.ShowMessageDialog(req1.Msg);
                if (req1.Code > 0)
                {
                    // Reloads with the stored room ids so the new order is shown.
                    GetRoomCons(this.RoomId, this.RoomUid);
                    ShowPatientName();
                }
            }));
        }


        private void ShowPatientName()
        {
            // The flag makes the Closing handler attach only once, however many reorders succeed.
            if (m_bClosingHooked) return;
            m_bClosingHooked = true;


            this.view.Closing += delegate (object sender, System.ComponentModel.CancelEventArgs e)
            {
                MessageWindow messageWindow = new MessageWindow();

                messageWindow.MessageBoxResultAction += delegate (object m, EventArgs ev)
                {
                };
                // Closing is cancelled unless the user picks OK; the default result passed in is
                // No.
                e.Cancel = messageWindow.ShowMessageBox("提  示", "\n确定要关闭消息吗?", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.OK;
            };

        }

        #endregion
    }
}

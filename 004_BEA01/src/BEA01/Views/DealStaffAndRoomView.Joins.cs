/*
 * The parameterless constructor starts the staff-and-room dialog with empty lists and then asks
 * the view model to fill them. The static constructor, which runs once, merges the dialog's
 * strings and subscribes to socket notifications.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BEA01.Common;
using BEA01.Models.DealStaffAndRoom;
using BEA01.ViewModels.DealStaffAndRoom;

namespace BEA01.Views
{
    public partial class DealStaffAndRoomView
    {
        /// <summary>
        /// 离场处理的提示文字
        /// </summary>
        private static readonly Uri StringsUri = new Uri("pack://application:,,,/BEA01;component/src/BEA01/Resources/DealStaffAndRoomStrings.xaml");

        /// <summary>
        /// 从服务端读取在钟的技师与房间 (转房时选择房间)
        /// </summary>
        public DealStaffAndRoomView()
            : this(new List<DealJSStaffModel>(), new List<DealRoomModel>(), new List<string>(), new List<string>(), new List<string>())
        {
            ((DealStaffAndRoomViewModel)this.DataContext).UpdateStaffAndRoom();
        }

        static DealStaffAndRoomView()
        {
            // Without a running Application the strings are not merged.
            if (Application.Current != null)
            {
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = StringsUri });
            }
            // BeginInvoke queues each notification on the UI dispatcher, so the sender does not
            // wait for the box to close. With no Application the message is dropped.
            Messenger.Default.Register<NotificationMessage>("disPlayFromActiveSocket",
                m => Application.Current?.Dispatcher.BeginInvoke(new Action(() => MessageBoxDlg.MessageBoxDlg.Show(m.Notification))));
        }

        private void Btn_ok_Click(object sender, RoutedEventArgs e)
        {
            this.OnCloseWindow();
        }
    }
}

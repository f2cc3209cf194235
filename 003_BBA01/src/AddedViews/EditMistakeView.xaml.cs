/*
 * A dialog that marks a room's order as a mistake, with a remark. It shows the room number and the
 * current remark. On OK it sends them to the service and closes with a true result; if the call
 * throws, it shows the error text and stays open.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using BBA01.Models;
using BBA01.Services;

namespace BBA01.Views
{
    /// <summary>
    /// EditMistakeView.xaml 的交互逻辑
    /// </summary>
    public partial class EditMistakeView : Window
    {
        private readonly RoomDetailModel model;

        /// <summary>
        /// 勾违和: 标记房间违和并记下说明
        /// </summary>
        public EditMistakeView(RoomDetailModel model)
        {
            InitializeComponent();
            this.model = model;
            txtRoom.Text = model?.roomNo;
            txtRemark.Text = model?.remark;
        }

        private void OnClickOk(object sender, RoutedEventArgs e)
        {
            try
            {
                // With a null model the request carries a null roomId; the flag is sent as the
                // enum member's name string.
                new BBA01Service().ChangeOrderInfo(new { roomId = model?.id, isMistake = IsMistakeEnum.True.ToString(), remark = txtRemark.Text });
                // Setting DialogResult closes a window opened with ShowDialog and hands true back
                // to the caller.
                DialogResult = true;
            }
            catch (Exception ex)
            {
                txtMessage.Text = ex.Message;
            }
        }

        private void OnClickClose(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}

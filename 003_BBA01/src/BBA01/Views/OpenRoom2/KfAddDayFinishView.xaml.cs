/*
 * Shows the confirmation window after a room extension. The constructor builds a view model with a
 * new service, loads customer info and fills the labels from the room model and the passed days,
 * money and expected leave time. It also sets the main activity's IsTool flag for as long as the
 * window is open. When type is 3 it clears CloseDoor and opens the room door in a background task.
 * Every close path resets IsTool; all paths except OnCloseFunc also set DialogResult to true.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using BBA01.Models;
using BBA01.ViewModels.KfMode;
using BN_Utils;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// 续房成功的界面
    /// </summary>
    public partial class KfAddDayFinishView : Window
    {
        public KfAddDayFinishView(KfDRoomModel model, int type, int days, double money, string expectTime)
        {
            InitializeComponent();
            // The service is assigned in the object initializer, so it is already set when
            // LoadCustInfo is called on the next line.
            var vm = new KfAddDayFinishViewModel(this, model, type, days, money, expectTime) { bba01Service = new BBA01.Services.BBA01Service() };
            vm.LoadCustInfo();
            DataContext = vm;
            // Stays true until one of the close handlers below sets it back to false.
            Method.MainActivity.IsTool = true;
            labelRoomNo.Content = model.RoomNo;
            labelRoomTypeName.Content = model.OrdeTtypeName;
            labelDays.Content = days;
            labelMoney.Content = money;
            labelExpectTime.Content = expectTime;
            if (!string.IsNullOrEmpty(model.ExpectCheckoutTime))
            {
                // A non-empty value must parse as a date, or DateTime.Parse throws; the display
                // keeps minutes and drops seconds.
                KfTime.Content = $"{DateTime.Parse(model.ExpectCheckoutTime):yyyy-MM-dd HH:mm}";
            }

            if (!string.IsNullOrEmpty(model.Note))
            {
                textBlockRemark.Text = model.Note;
                // The remark ring is shown only when a note exists; otherwise it keeps its XAML
                // visibility.
                RingRemark.Visibility = Visibility.Visible;
            }

            textBlockMember.Text = model.MbrName;
            // Converted to decimal and rounded to two places, e.g. 128.456 shows as 128.46.
            textBlockRoomPrice.Text = Math.Round(Convert.ToDecimal(model.RoomPrice), 2).ToString();

            // Focusing OK lets the Space key in OnKeyDownHandler confirm right away.
            btn_ok.Focus();

            lockBtn();

            //打开门锁
            if (type == 3)
            {
                // The flag change runs on the UI dispatcher, while OpenDoor runs in a started
                // Task, so the constructor does not wait for the door.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    lock (Method.MainActivity.CloseDoor)
                    {
                        Method.MainActivity.CloseDoor = false;
                    };
                   new Task(new Action(() => BBA01.Method.MainActivity.OpenDoor(model.RoomNo, OpenDoorType.NormalOpen))).Start(); });
            }
        }

        /// <summary>
        /// Space behaves like the OK button.
        /// </summary>
        private void OnKeyDownHandler(object e, KeyEventArgs m)
        {
            if (m.Key == Key.Space)
            {
                OnBackUp(null, null);
            }
        }

        private void OnBackUp(object e, RoutedEventArgs m)
        {
            Method.MainActivity.IsTool = false;
            this.DialogResult = true;
            Close();
        }

        private void BtnBackHome(object e, RoutedEventArgs m)
        {
            Method.MainActivity.IsTool = false;
            DialogResult = true;
            Close();
        }

        private void BtnBackHome2(object e, RoutedEventArgs m)
        {
            Method.MainActivity.IsTool = false;
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Leaves DialogResult unset, so ShowDialog returns false here, unlike the other handlers.
        /// </summary>
        private void OnCloseFunc(object e, RoutedEventArgs m)
        {
            Method.MainActivity.IsTool = false;
            Close();
        }
    }
}

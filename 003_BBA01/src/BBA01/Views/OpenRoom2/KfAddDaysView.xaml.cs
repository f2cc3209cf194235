/*
 * Collects a room extension. The constructor keeps the room model, creates the view model, fills
 * the room labels and puts the rounded day price in an editable price field. It then selects the
 * first duration entry. BtnAddDays checks the price and calls AddHouse with the warehouse code,
 * price and day count. If InfoCode is 0, it stores the days, money, expected leave time and type 2
 * in the public properties, sets DialogResult true and closes. Any other code shows InfoMessage
 * and keeps the window open. Escape closes without a result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BBA01.Models;
using BBA01.ViewModels.KfMode;
using BN_Utils;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// 续房的界面
    /// </summary>

    public partial class KfAddDaysView : Window
    {
        /// <summary>
        /// BtnAddDays needs its WhseCode.
        /// </summary>
        private KfDRoomModel Petone;//房间信息缓存
        private readonly KfAddDaysViewModel viewModel;
        /// <summary>
        /// Stays 0 unless an extension succeeds; then it is 2.
        /// </summary>
        private int _type;
        /// <summary>
        /// 续房类型
        /// </summary>
        public int ChargeType
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _days;

        /// <summary>
        /// 续房时间
        /// </summary>
        public int DayCount
        {
            get { return _days; }
            set { _days = value; }

        }

        private double _money;
        public double money
        {
            get { return _money; }
            set { _money = value; }
        }

        private string _expectTime;
        /// <summary>
        /// 续房预计离开时间
        /// </summary>
        public string expectTime
        {
            get { return _expectTime; }
            set { _expectTime = value; }
        }


        public KfAddDaysView(KfDRoomModel model)
        {
            InitializeComponent();
            Petone = model;
            DataContext = viewModel = new KfAddDaysViewModel(this, model);

            HotelName.Text = MarqueTools.HotelName;
            labelRoomNo.Content = model.RoomNo;
            labelRoomTypeName.Content = model.OrdeTtypeName;

            if (!string.IsNullOrEmpty(model.ExpectCheckoutTime))
            {
                KfTime.Content = $"{DateTime.Parse(model.ExpectCheckoutTime):yyyy-MM-dd HH:mm}";
            }

            if (!string.IsNullOrEmpty(model.Note))
            {
                textBlockRemark.Text = model.Note;
                RingRemark.Visibility = Visibility.Visible;
            }


            textBlockMember.Text = model.MbrName;

            textBlockRoomPrice.Text = Math.Round(Convert.ToDecimal(model.RoomPrice), 2).ToString();
            // The day price is the default extension price; BtnAddDays reads this field's text, so
            // the user can change it before submitting.
            textBlockPrice.Text = Math.Round(Convert.ToDecimal(model.DayPrice), 2).ToString();

            // Preselecting the first entry gives BtnAddDays a selected item and a day count from
            // the start.
            ComboBoxTime.SelectedIndex = 0;
        }

        private void OnKeyDownHandler(object e, KeyEventArgs m)
        {
            if (m.Key == Key.Escape) OnCloseWindow();
        }

        //添加时间
        private void BtnAddDays(object e, RoutedEventArgs m)
        {
            var items = ComboBoxTime.SelectedItem as ComboBoxItem;
            // Tag holds the day count as text; it is parsed with int.Parse below.
            var addDays = items?.Tag.ToString();
            var mins = textBlockPrice.Text.Trim();

            // The price must parse as a decimal and not be negative: "abc" or "-5" show a message
            // and return, while "0" passes.
            if (!decimal.TryParse(mins, out decimal mi))
            {
                Method.MessageBoxPage.Msg(this, "价格不正确");
                return;
            }
            else if (mi<0)
            {
                Method.MessageBoxPage.Msg(this, "价格不正确");
                return;
            }

            // On success (InfoCode 0), InfoMessage holds the new expected leave time instead of an
            // error text.
            var result = viewModel.AddHouse(Petone.WhseCode, Convert.ToDouble(mins), int.Parse(addDays));
            if (result.InfoCode == 0)
            {
                _days = Convert.ToInt32(addDays);
                _money = Convert.ToDouble(mins);
                _expectTime = result.InfoMessage;
                _type = 2; //正常续房
                DialogResult = true;
            }
            else
            {
                // On failure the window stays open, so the user can change the price or duration
                // and try again.
                Method.MessageBoxPage.Msg(this, result.InfoMessage);
                return;
            }
            Close();
        }

        //调价
        private void BtnChgPrice(object e, RoutedEventArgs m)
        {
            // Price changes are handled by the view model.
            viewModel.UpdateChgPriceList();
        }

        public void OnCloseWindow()
        {
            Close();
        }
    }
}

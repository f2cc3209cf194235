/*
 * Code-behind for a window that creates or edits a reservation from a party size and contact
 * details. The constructor builds a JsAppointEditViewModel1 with a resolved IBNBaseService and
 * loads it. When an order id is given, refreshReserve fills the text boxes from the stored
 * reservation. Key and text handlers limit phone and count input, open a numeric keypad dialog,
 * and split the total count into woman, man and other fields. Both confirm buttons run Reserve,
 * which copies the text boxes into the view model, verifies them, and then submits a new
 * reservation or updates the existing one.
 */
using BN_Utils;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BN_Base.Views
{
    public partial class JsAppointEditView1 : Window
    {

        /// <summary>
        /// Id of the reservation being edited. It stays null for a new reservation, which makes
        /// Reserve submit instead of update.
        /// </summary>
        string orderId1 = null;
        public string OrderId
        {
            get { return orderId1; }
            set
            {
                // Null is ignored, so an id once set is never cleared. Each non-null assignment
                // reloads the fields through the view model, which must already be the
                // DataContext.
                if(value != null)
                {
                    this.orderId1 = value;
                    refreshReserve();
                }
               
            }
        }

        public JsAppointEditView1(string title = null, string orderId = null)
        {
            InitializeComponent();
            var vm = new ViewModels.JsAppoint.JsAppointEditViewModel1(this, title, orderId) { bnbaseService = Ioc.Container.Instance.Resolve<IServices.IBNBaseService>() };
            // DataContext and Load must come before OrderId is set, because the OrderId setter
            // casts DataContext to read the stored reservation.
            this.DataContext = vm;
            vm.Load();
            this.OrderId = orderId;
            this.Title = title;
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseWindow();
        }

        private void appNum_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only top-row and numpad digits get through. Every other key, Backspace included, is
            // marked handled and swallowed.
            if (e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
            {
                e.Handled = false;
            }
            else e.Handled = true;
        }
        /// <summary>
        /// 确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            // The button stays disabled while Reserve runs synchronously, so a second click cannot
            // start a second submit.
            button.IsEnabled = false;

            Reserve();
            button.IsEnabled = true;
        }

        private void appNum_PreviewTextInput(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            Keyboard.ClearFocus();
            double defaultNum;
            // A failed parse leaves defaultNum at 0, so the keypad then opens with 0.
            double.TryParse(textBox.Text, out defaultNum);
            // The title carries the text box border colour before the colon, and KeyboardNumView
            // paints its own border with that part. After the modal dialog closes, its InputNo
            // replaces the text and the caret moves to the end.
            var window = new KeyboardNumView(textBox.BorderBrush.ToString() + ":" + textBox.Name, 0, defaultNum);
            window.ShowDialog();
            textBox.Text = window.InputNo.ToString();
            textBox.CaretIndex = textBox.Text.Length;
        }

        private void appNum_KeyDown(object sender, KeyEventArgs e)
        {
            var s = sender as TextBox;
            // The phone box accepts a digit only while it holds fewer than 11 characters. Every
            // other box takes any key.
            if (s.Name == "phone")
            {
                if (s.Text.Length < 11 && (e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
                {

                    e.Handled = false;
                }
                else e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }


        private void appNum_TextChanged(object sender, RoutedEventArgs e)
        {
            var s = sender as TextBox;
            // Splits the total evenly between woman and man, and an odd remainder goes to other: 7
            // gives 3, 3 and 1. Non-numeric text returns with no change, a count of 0 or less
            // leaves the fields as they are, and empty text resets all three to 0.
            if (s.Name == "appNum")
            {
                if (!s.Text.Equals(""))
                {
                    Console.WriteLine("预约人数=" + s.Text);
                    int num;
                    if (!int.TryParse(s.Text, out num))
                        return;
                    if (num > 0)
                    {
                        var textWoman = this.textWoman;
                        var textMan = this.textMan;
                        textWoman.Text = (num / 2).ToString();
                        if (num % 2 != 0)
                        {
                            textOther.Text = 1.ToString();
                        }
                        else
                        {
                            textOther.Text = 0.ToString();
                        }
                        textMan.Text = (num / 2).ToString();
                    }

                }
                else
                {
                    var textWoman = this.textWoman;
                    var textMan = this.textMan;
                    textWoman.Text = 0.ToString();
                    textMan.Text = 0.ToString();
                    textOther.Text = 0.ToString();
                }
            }


        }

        private void appNum_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;

            if (textBox.Name == "appNum")
            {
                int num;
                if (!int.TryParse(textBox.Text, out num))
                    return;
                var textWoman = this.textWoman;
                var textMan = this.textMan;
                // Every pair from 0..num/2 whose sum lies in num-2..num overwrites the fields, so
                // the last pair checked wins. For 5 that is i=2, j=2, giving 2, 2 and other 1. For
                // 1 it gives 0, 0 and 1. A negative count skips the loop.
                for (int i = 0; i <= num / 2; i++)
                {
                    for (int j = 0; j <= num / 2; j++)
                    {
                        if (i + j >= (num - 2) && i + j <= num)
                        {
                            textWoman.Text = i.ToString();
                            textMan.Text = j.ToString();
                            textOther.Text = (num - i - j).ToString();
                        }

                    }
                }
            }


        }
        /// <summary>
        /// Closes the first open JsAppointView found, not this window, by calling its closeWindow
        /// with true.
        /// </summary>
        public void OnCloseWindow()
        {
            var window = Application.Current.Windows.OfType<JsAppointView>().FirstOrDefault();
            window.closeWindow(true);
        }

        private void phone_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
            {
                e.Handled = false;
            }
            else e.Handled = true;
        }

        private void name_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = false;
        }

        private void btn_complete_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button)sender;
            btn.IsEnabled = false;
            Reserve();
            btn.IsEnabled = true;
        }

        private void Reserve()
        {
            var step = this;
            // The text box values are pushed into the view model before VerifyReserve, which
            // checks these properties.
            var JsAppointment=(ViewModels.JsAppoint.JsAppointEditViewModel1)this.DataContext;
            JsAppointment.PersonName = name.Text;
            JsAppointment.MobilePhone = phone.Text;
            JsAppointment.JsQuantity = appNum.Text;
            JsAppointment.WomanQuantity = textWoman.Text;
            JsAppointment.ManQuantity = textMan.Text;
            JsAppointment.OtherQuantity = textOther.Text;
           
            var result = JsAppointment.VerifyReserve();
            // Each view model call reports success with the string compared here. Any other string
            // is shown as a message in the snackbar, and the window stays open.
            if (result == "成功")
            {
                // Without an order id, the reservation is submitted under the window title and the
                // flow moves on through Next. With an id, it is updated by that id and the window
                // closes.
                if (string.IsNullOrEmpty(this.OrderId))
                {
                     result = JsAppointment.SubmitReserve(this.Title);
                    if(result == "成功")
                    {
                        step.Next();
                    }
                    else
                    {
                        SnackbarTools.ShowTip(result, jsAppointSnackeBar);
                    }
                }
                else
                {
                     result = JsAppointment.UpdateReserve(orderId1);
                    if (result == "成功")
                    {
                        this.closeWindow(true);
                    }
                    else
                    {
                        SnackbarTools.ShowTip(result, jsAppointSnackeBar);
                    }
                }

            }
            else
            {
                SnackbarTools.ShowTip(result, jsAppointSnackeBar);
            }
        }

        private void refreshReserve()
        {
            var js = (ViewModels.JsAppoint.JsAppointEditViewModel1)this.DataContext;
            var data = js.GetJsAppointById(OrderId);
            // The reservation comes back as a JObject, and each field is read by key and cast to
            // string.
            var jsa = (JObject)data;
            name.Text = (string)jsa["PersonName"];
            phone.Text = (string)jsa["MobilePhone"];
            appNum.Text = (string)jsa["JsQuantity"];
            textMan.Text = (string)jsa["ManQuantity"];
            textWoman.Text = (string)jsa["WomanQuantity"];
            textOther.Text = (string)jsa["OtherQuantity"];
        }

    }
}

using MaterialDesignThemes.Wpf;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BN_Base.Views
{
    public partial class JsAppointItemView : Window
    {
        string itemId1 = null;
        string itemName1 = null;
        string typeId1 = null;
        public string itemId
        {
            get { return itemId1; }
            set { itemId1 = value; }
        }
        public string itemName
        {
            get { return itemName1; }
            set { itemName1 = value; }
        }
        public string typeId
        {
            get { return typeId1; }
            set { typeId1 = value; }
        }
        public JsAppointItemView(string staffId, string itemId)
        {
            InitializeComponent();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back || e.Key == Key.Escape)
                OnCloseFunc();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }

        public void OnCloseFunc()
        {
            var window = Application.Current.Windows.OfType<JsAppointView>().FirstOrDefault();
            window.closeWindow(true);
        }

        private void btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            button.IsEnabled = false;

            JsAppoint jsapp = new JsAppoint
            {
                ItemId = itemId,
                ItemName = itemName,
                TypeId = typeId
            };

            var result = jsapp.IsAppointFunc();

            if (result == 0)
            {
                var parent = this.Parent as StepView;
                parent.JsOrderId = jsapp.OrderId;
                parent.Next();
            }
            else if (result == 1)
            {
                this.Hide();
                var addView = new AddWindow(itemId, itemName, typeId);
                addView.ShowDialog();
            }
            else
            {
                this.Hide();
                var shiftView = new ShiftWindow(itemId, itemName, typeId);
                shiftView.Owner = Application.Current.MainWindow;
                shiftView.ShowDialog();
            }

            button.IsEnabled = true;
        }
    }
}

/*
 * Code-behind for a window where an item and an item type are picked. The view model receives this
 * window together with the staff id and item id. On confirm, the current selection is copied into
 * itemId, itemName and typeId before OnClickSubmit is handed the window, so those properties hold
 * the choice it can read back.
 */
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
            this.DataContext = new ViewModels.JsAppoint.JsAppointItemViewModel(this, staffId, itemId);
        }

        /// <summary>
        /// Backspace or Escape runs OnCloseFunc, and a left-button press drags the window.
        /// </summary>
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

        /// <summary>
        /// Closes the first open JsAppointView found, not this window, by calling its closeWindow
        /// with true.
        /// </summary>
        public void OnCloseFunc()
        {
            var window = Application.Current.Windows.OfType<JsAppointView>().FirstOrDefault();
            window.closeWindow(true);
        }

        private void btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            button.IsEnabled = false;

            var vm = (ViewModels.JsAppoint.JsAppointItemViewModel)this.DataContext;
            // With nothing selected, the null-conditional chains leave these values null instead
            // of throwing.
            itemId = (string)vm.SelectItem?.model.id;
            itemName = vm.SelectItem?.ItemName;
            typeId = ((Model.JsAssign.ItemTypeModel)vm.SelectType?.model)?.id;
            vm.OnClickSubmit(this);

            button.IsEnabled = true;
        }
    }
}

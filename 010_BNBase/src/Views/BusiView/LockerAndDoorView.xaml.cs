/*
 * Dialog window driven by a LockerAndDoorViewModel that receives the window itself. Escape and the
 * close button end the dialog with false, and OnCloseWindow ends it with true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BN_Base.Views
{
    /// <summary>
    /// LockerAndDoorView.xaml 的交互逻辑
    /// </summary>
    public partial class LockerAndDoorView : Window
    {
        public LockerAndDoorView()
        {
            InitializeComponent();
            this.DataContext = new ViewModels.LockerAndDoor.LockerAndDoorViewModel(this);
            this.Loaded += delegate
            {
                // The snackbar's PseudoParent is set on Loaded.
                lockerAndDoorSnackeBar.PseudoParent = this;
            };
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape behaves like the close button; other keys are ignored here.
            if (e.Key == Key.Escape)
            {
                this.DialogResult = false;
                return;
            }
        }

        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Public, so code holding this window can end ShowDialog with true.
        /// </summary>
        public void OnCloseWindow()
        {
            this.DialogResult = true;
        }
    }
}

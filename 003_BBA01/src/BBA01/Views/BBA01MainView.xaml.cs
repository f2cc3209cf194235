/*
 * Code-behind for a user control that builds its view model on Loaded rather than in the
 * constructor, passing in the control's snackbar and then the control itself through Init.
 */
using BBA01.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace BBA01.Views
{
    /// <summary>
    /// BBA01MainView.xaml の相互作用ロジック
    /// </summary>
    public partial class BBA01MainView : UserControl
    {
        public int roomWidth { get; set; } = 0;
        public BBA01MainView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded( object sender, RoutedEventArgs e )
        {
            var viewModel = new BBA01MainViewModel(this.bba01SnackBar);
            DataContext = viewModel;
            viewModel.Init( this );
        }

        private void UserControl_Unloaded( object sender, RoutedEventArgs e )
        {
            // Unloaded reads the view model back from DataContext; if DataContext was never set or
            // holds another type, the cast gives null and Close is skipped.
            var viewModel = DataContext as BBA01MainViewModel;
            viewModel?.Close();
        }

    }
}

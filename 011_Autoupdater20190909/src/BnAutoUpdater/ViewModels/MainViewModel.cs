/*
 * Holds the main window for this view model; the constructor only stores that reference.
 */
using BnAutoUpdater.Comm;
using BnAutoUpdater.Views;

namespace BnAutoUpdater.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        public MainWindow view { get; set; }
        public MainViewModel(MainWindow view)
        {
            this.view = view;

        }
    }
}

/*
 * Base for view models: RaisePropertyChanged fires PropertyChanged and uses the caller's member
 * name when none is passed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BnAutoUpdater.Comm
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

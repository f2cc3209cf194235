/*
 * Implements INotifyPropertyChanged for bound models: SetProperty stores a changed value and then
 * raises PropertyChanged, and NotifyPropertyChanged only forwards to RaisePropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace BN_Base.Model
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private PropertyChangedEventHandler pt;
        /// <summary>
        /// With no subscribers, the null-conditional call does nothing; CallerMemberName fills in
        /// the name of the calling property.
        /// </summary>
        public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            RaisePropertyChanged(propertyName);
        }
        public virtual bool SetProperty<T>(ref T member, T value, [CallerMemberName] string propertyName = null)
        {
            bool isSet;

            // object.Equals treats two nulls as equal, so setting null over null raises no event
            // and returns false.
            if (!Equals(member, value))
            {
                member = value;
                isSet = true;
                RaisePropertyChanged(propertyName);
            }
            else
            {
                isSet = false;
            }

            return isSet;
        }

    }
}

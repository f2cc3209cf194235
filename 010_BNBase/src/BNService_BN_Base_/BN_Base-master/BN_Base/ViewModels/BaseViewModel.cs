using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BN_Base.ViewModels {
    public class BaseViewModel : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaisePropertyChanged([CallerMemberName] string propertyName = null) {
            var handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        //自动实现INotifyPropChanged的SetProperty方法
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool SetProperty<T>(T member, T value, [CallerMemberName] string propertyName = null) {
            return true;
        }

        //自动实现INotifyPropChanged的SetProperty方法(ref)
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool SetProperty1<T>(ref T member, T value, [CallerMemberName] string propertyName = null) {
            return true;
        }

    }
}

/*
 * Provides the property-change base for the view models. Every setter and notify helper ends in
 * RaisePropertyChanged, and the ref-based setters first compare the old and new values, so an
 * unchanged assignment raises nothing. It also holds an optional close callback given at
 * construction and a process-wide synchronized tips table. A static helper resolves IBNBaseService
 * from the container to check an authoriser's credentials.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using BN_Base.IServices;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace BN_Base.ViewModels {
    public partial class BaseViewModel : INotifyPropertyChanged {
        /// <summary>
        /// Raised with the changed property's name, or with an empty name from StateChanged to mean
        /// every property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 已弹出的提示 (键: 来源 + 时间)
        /// </summary>
        public static IDictionary TipsDictionary { get; } = Hashtable.Synchronized(new Hashtable());

        public BaseViewModel() {
        }

        /// <summary>
        /// closeAction: 关闭其界面
        /// </summary>
        public BaseViewModel(Action<object> closeAction) {
            // The property has no setter, so the callback can only come from this constructor and
            // stays null when the parameterless one is used.
            CloseAction = closeAction;
        }

        /// <summary>
        /// 关闭其界面
        /// </summary>
        public Action<object> CloseAction { get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaisePropertyChanged([CallerMemberName] string propertyName = null) {
            // Reading the event into a local first means a handler removed by another thread
            // between the null check and the call cannot turn the call into a null invocation.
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

        /// <summary>
        /// Uses static object.Equals, so two nulls count as equal. For example, member 5 and value
        /// 5 returns false without writing or notifying, while 5 to 6 writes 6, raises the caller's
        /// property name and returns true.
        /// </summary>
        public virtual bool SetProperty<T>(ref T member, T value, [CallerMemberName] string propertyName = null) {
            if (Equals(member, value)) {
                return false;
            }
            member = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Set, SetValue and ModifyProperty all forward to the ref SetProperty, so overriding that
        /// one method changes all of them.
        /// </summary>
        public bool Set<T>(ref T member, T value, [CallerMemberName] string propertyName = null) {
            return SetProperty(ref member, value, propertyName);
        }

        public bool Set<T>(string propertyName, ref T member, T value) {
            return SetProperty(ref member, value, propertyName);
        }

        public bool SetValue<T>(ref T member, T value, [CallerMemberName] string propertyName = null) {
            return SetProperty(ref member, value, propertyName);
        }

        public void SetValue(string propertyName) {
            RaisePropertyChanged(propertyName);
        }

        public void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            RaisePropertyChanged(propertyName);
        }

        public void OnPropertyChanged(PropertyChangedEventArgs e) {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Takes the name from a lambda such as () =&gt; Title, giving "Title". The body must be a
        /// plain member access, otherwise the cast throws InvalidCastException.
        /// </summary>
        public void OnPropertyChanged<T>(Expression<Func<T>> property) {
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        public void NotifyPropertyChanged([CallerMemberName] string propertyName = null) {
            RaisePropertyChanged(propertyName);
        }

        public void NotifyPropertyChanged(string propertyName, bool notify) {
            if (notify) {
                RaisePropertyChanged(propertyName);
            }
        }

        public void DoPropertyChanged(string propertyName) {
            RaisePropertyChanged(propertyName);
        }

        public void RefreshProperty(string propertyName) {
            RaisePropertyChanged(propertyName);
        }

        public bool ModifyProperty<T>(ref T member, T value, [CallerMemberName] string propertyName = null) {
            return SetProperty(ref member, value, propertyName);
        }

        /// <summary>
        /// 所有属性已变
        /// </summary>
        public void StateChanged() {
            // An empty property name is the INotifyPropertyChanged convention for all properties
            // changed, so bindings re-read every property.
            RaisePropertyChanged(string.Empty);
        }

        /// <summary>
        /// 授权员验证 (IBNBaseService.LoginMod): "ok" 是否通过, "msg" 未通过的原因
        /// </summary>
        public static Dictionary<string, object> AuthOperation(string userName, string password) {
            // The service reply is read by the keys "auth" and "ReturnValue" and renamed to "ok"
            // and "msg". A null "ReturnValue" becomes an empty string, so callers can show msg
            // without a null check.
            var res = Ioc.Container.Instance.Resolve<IBNBaseService>().RightCodeNoLogText(new Dictionary<string, object> { { "userName", userName }, { "password", password } });
            return new Dictionary<string, object> { { "ok", res["auth"] }, { "msg", res["ReturnValue"] ?? string.Empty } };
        }

    }

    public static class BaseViewModelExtensions {
        /// <summary>
        /// This is the typed form: vm.NotifyPropertyChanged(x =&gt; x.Title) raises "Title", with
        /// the same member-access rule for the lambda body.
        /// </summary>
        public static void NotifyPropertyChanged<TViewModel, T>(this TViewModel viewModel, Expression<Func<TViewModel, T>> property) where TViewModel : BaseViewModel {
            viewModel.RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}

/*
 * Holds the bindable state of the main window: connection indicators, store name, version, a date
 * string, visibility of the close and back controls, and the content currently shown. Each
 * instance setter stores its value and raises PropertyChanged with the property's name so that
 * bound controls refresh. The static timer is the exception.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Timers;
using PrideTro.Views;
using System.Windows;
using System.Windows.Threading;

namespace PrideTro.ViewModel
{
    public partial class MainWindowViewModel : BaseViewModel
    {
        private string _WifiOn;
        private string _WifiOff;
        private string _StoreName;
        private string _Version;
        private string _LocalDate;
        private string _IsVisClose;
        private string _IsVisBack;
        private object _SelectViewContent;
        /// <summary>
        /// Because this field is static, one timer is shared by every instance of this view model.
        /// </summary>
        private static Timer _aTimer;
        private object _DefaultObject;

        public string WifiOn
        {
            get { return _WifiOn; }
            set
            {
                _WifiOn = value;
                RaisePropertyChanged("WifiOn");
            }
        }

        public string WifiOff
        {
            get { return _WifiOff; }
            set
            {
                _WifiOff = value;
                RaisePropertyChanged("WifiOff");
            }
        }

        public string StoreName
        {
            get { return _StoreName; }
            set
            {
                _StoreName = value;
                RaisePropertyChanged("StoreName");
            }
        }

        public string Version
        {
            get { return _Version; }
            set
            {
                _Version = value;
                RaisePropertyChanged("Version");
            }
        }

        /// <summary>
        /// Kept as a string, so any date formatting is done by the code that assigns it.
        /// </summary>
        public string LocalDate
        {
            get { return _LocalDate; }
            set
            {
                _LocalDate = value;
                RaisePropertyChanged("LocalDate");
            }
        }

        public string IsVisClose
        {
            get { return _IsVisClose; }
            set
            {
                _IsVisClose = value;
                RaisePropertyChanged("IsVisClose");
            }
        }

        public string IsVisBack
        {
            get { return _IsVisBack; }
            set
            {
                _IsVisBack = value;
                RaisePropertyChanged("IsVisBack");
            }
        }

        /// <summary>
        /// Typed as object so that any content can be assigned to it. The notification on set lets
        /// a binding pick up the new content.
        /// </summary>
        public object SelectViewContent
        {
            get { return _SelectViewContent; }
            set
            {
                _SelectViewContent = value;
                RaisePropertyChanged("SelectViewContent");
            }
        }

        /// <summary>
        /// A static setter cannot call the instance RaisePropertyChanged, so bindings are not told
        /// when the timer is replaced. A System.Timers.Timer raises Elapsed on a thread-pool thread
        /// by default.
        /// </summary>
        public static Timer aTimer
        {
            get { return _aTimer; }
            set { _aTimer = value; }
        }

        public object DefaultObject
        {
            get { return _DefaultObject; }
            set
            {
                _DefaultObject = value;
                RaisePropertyChanged("DefaultObject");
            }
        }

        /// <summary>
        /// This plain auto-property raises no change notification, so it must be assigned before
        /// the view binds to it.
        /// </summary>
        public DelegateCommand OnCancelCommand { get; set; }
    }
}

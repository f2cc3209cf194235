/*
 * Holds the main window's bindable state: a login name, the selected toolbar view model, a date
 * string and two wifi strings. Each setter stores the value and then calls NotifyPropertyChanged
 * with that property's own name, so bound views refresh.
 */
using BN_Base.Model;
using ToolBarModel = BNManagerProject.ViewModel.ToolBarViewModel;


namespace BNManagerProject.Models
{
    public class MainWindowModel : BaseModel
    {
        //门店名称
        private string _loginName;
        //上级菜单
        private ToolBarModel _selectedView;
        #region
        public string loginName
        {
            get { return _loginName; }
            set { _loginName = value; NotifyPropertyChanged("loginName"); }
        }
        public ToolBarModel selectedView
        {
            get { return _selectedView; }
            set { _selectedView = value; NotifyPropertyChanged("selectedView"); }
        }
        #endregion
        private string _localDate;
        public string localDate
        {
            get { return _localDate; }
            set { _localDate = value; NotifyPropertyChanged("localDate"); }
        }
        /// <summary>
        /// wifiOn and wifiOff are separate strings with independent setters, and nothing here keeps
        /// them consistent with each other.
        /// </summary>
        private string _wifiOn;
        public string wifiOn
        {
            get { return _wifiOn; }
            set { _wifiOn = value; NotifyPropertyChanged("wifiOn");}
        }
        private string _wifiOff;
        public string wifiOff
        {
            get { return _wifiOff; }
            set { _wifiOff = value; NotifyPropertyChanged("wifiOff");}
        }
    }
}

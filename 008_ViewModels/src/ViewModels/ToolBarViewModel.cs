using BN_Base.Constant;
using BN_Base.ViewModels;
using BN_Base.Commands;
using System.ComponentModel;
using BAA00.DataModel;
using BN_Base.Enums;
using System.Net.Http;
using System.Net.Http.Headers;
namespace BNManagerProject.ViewModel
{
    public class ToolBarViewModel : BN_Base.ViewModels.BaseViewModel
    {
        private string _content = "";
        private string _keyEnter = "";
        private string _param = "";
        private string _menuIcon = "";
        private string _menuColor = "";
        private object _viewContent = null;
        private bool _isSelected = false;

        private BN_Base.Commands.DelegateCommand _onBtnClickedCommand;
        private MainWindowViewModel _viewModel;

        public string Content {
            get => _content;
            set
            {
                _content = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Content"));
            }
        }
        public string KeyEnter {
            get => _keyEnter;
            set
            {
                _keyEnter = value;
                OnPropertyChanged(new PropertyChangedEventArgs("KeyEnter"));
            }
        }
        public string Param {
            get => _param;
            set
            {
                _param = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Param"));
            }
        }
        public object ViewContent
        {
            get { return _viewContent; }
            set
            {
                _viewContent = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ViewContent"));
            }
        }
        public string MenuIcon {
            get => _menuIcon;
            set
            {
                _menuIcon = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MenuIcon"));
            }
        }
        public string MenuColor {
            get => _menuColor;
            set
            {
                _menuColor = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MenuColor"));
            }
        }
        public bool IsSelected {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsSelected"));
            }
        }

		#region Command
        public BN_Base.Commands.DelegateCommand OnBtnClickedCommand
        {
            get => _onBtnClickedCommand;
            set
            {
                _onBtnClickedCommand = value;
                OnPropertyChanged(new PropertyChangedEventArgs("OnBtnClickedCommand"));
            }
        }
		#endregion
		public MainWindowViewModel viewModel { get => _viewModel; set => _viewModel = value; }

        public ToolBarViewModel(MainWindowViewModel viewModel)
        {
            this.viewModel = viewModel;
        }
        

    }
}

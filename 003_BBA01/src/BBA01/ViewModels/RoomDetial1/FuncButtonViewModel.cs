/*
 * Models one selectable function button on the room detail screen. Each button holds a panel
 * object and a link to its owning RoomDetail1ViewModel. Its always-enabled command runs
 * OnSelectFuncButton, which does four things in order: it scrolls the panel to the top if the
 * panel is a ScrollViewer, greys out every button in the owner's FuncItemViewModelList, highlights
 * itself, and sets the owner's CurrentFuncView to the panel. Only BackColor and ForeColor raise
 * change notifications, so bindings follow the highlight but not later changes to the other
 * properties.
 */
namespace BBA01.ViewModels.RoomDetial1
{
    #region using

    using BN_Base.Commands;
    using BN_Base.ViewModels;

    #endregion using

    public class FuncButtonViewModel : BaseViewModel
    {
        #region Private Fields

        private string _funcName;

        private string _funcCode;

        private string _tip;

        private string _backColor;

        private object _funcView;

        private string _foreColor;

        /// <summary>
        /// The owning screen model, whose button list and current panel this button rewrites when
        /// selected.
        /// </summary>
        private RoomDetail1ViewModel _vm;

        private DelegateCommand _onSelectFuncButtonCommand;

        #endregion Private Fields

        #region Public Properties

        public string FuncName
        {
            get { return this._funcName; }
            set
            {
                this._funcName = value;
            }
        }

        public string FuncCode
        {
            get { return this._funcCode; }
            set
            {
                this._funcCode = value;
            }
        }

        public string Tip
        {
            get { return this._tip; }
            set
            {
                this._tip = value;
            }
        }

        public string BackColor
        {
            get { return this._backColor; }
            set
            {
                this._backColor = value;
                this.OnPropertyChanged();
            }
        }

        public object FuncView
        {
            get { return this._funcView; }
            set
            {
                this._funcView = value;
            }
        }

        public string ForeColor
        {
            get { return this._foreColor; }
            set
            {
                this._foreColor = value;
                this.OnPropertyChanged();
            }
        }

        public RoomDetail1ViewModel vm
        {
            get { return this._vm; }
            set
            {
                this._vm = value;
            }
        }

        public DelegateCommand OnSelectFuncButtonCommand
        {
            get { return this._onSelectFuncButtonCommand; }
            set
            {
                this._onSelectFuncButtonCommand = value;
            }
        }

        #endregion Public Properties
        #region Contructors

        public FuncButtonViewModel(RoomDetail1ViewModel vm, object funcView)
        {
            this.FuncView = funcView;
            this.vm = vm;

            // The second delegate always returns true, so the button can always be clicked.
            this.OnSelectFuncButtonCommand = new DelegateCommand(OnSelectFuncButton, (o) => true);
        }

        public void OnSelectFuncButton(object obj)
        {
            // An "as" cast gives null for any other panel type, so such panels are not scrolled.
            System.Windows.Controls.ScrollViewer control = FuncView as System.Windows.Controls.ScrollViewer;
            if (control != null)
            {
                if (control is System.Windows.Controls.ScrollViewer)
                {
                    control.ScrollToTop();
                }
            }

            // The owner passed to the constructor must be non-null, because this line reads its
            // button list directly.
            var list = this.vm.FuncItemViewModelList;
            if (list != null && list.Count > 0)
            {
                foreach (var item in list)
                {
                    // Every button is reset before this one is recoloured. If this button is in
                    // the list and the order were reversed, the loop would overwrite its
                    // highlight.
                    item.BackColor = "#737373";
                    item.ForeColor = "#ffffff";
                }
            }

            this.BackColor = "#80cbc4";
            this.ForeColor = "#FF332611";

            // An "as" cast gives null here, so a panel that is not a UserControl is assigned to
            // CurrentFuncView as null.
            this.vm.CurrentFuncView = this.FuncView as System.Windows.Controls.UserControl;
        }
        #endregion Contructors
    }
}

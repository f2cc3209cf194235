/*
 * Wraps one WmItemModel as a bindable row for the takeout view, holding display state such as
 * TextIcon, Num, WarnNote, ForeColor and whether plus and minus clicks are enabled, each raising
 * change notification through SetProperty. The row does not act on clicks itself: its three
 * commands hand this instance back to the owning TakeoutMainViewModel, which does the delete,
 * button and OnClickSingleDisc handling. The owner and model come in through the constructor and
 * are set before the commands are built.
 */
using System;
using TakeOutCtrl.Models;
using System.Windows;
using BN_Utils;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.Utils;

namespace TakeOutCtrl.ViewModels
{
    public class ItemViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the wrapped line data; StaffNo reads straight through it, so StaffNo throws if
        /// this is null.
        /// </summary>
        WmItemModel _model;
        string _textIcon;
        double _num;
        string _warnNote;
        string _foreColor;
        bool _isEnableClickPlus;
        bool _isEnableClickSub;
        TakeoutMainViewModel _viewModel;

        public WmItemModel model
        {
            get
            {
                return _model;
            }
            set
            {
                SetProperty(ref _model, value);
            }
        }

        public string TextIcon
        {
            get
            {
                return _textIcon;
            }
            set
            {
                SetProperty(ref _textIcon, value);
            }
        }

        public string StaffNo
        {
            // Has no backing field and raises no notification of its own, so a binding to StaffNo
            // does not refresh when model is replaced.
            get { return _model.staffNo; }
        }
        public double Num
        {
            get
            {
                return _num;
            }
            set
            {
                SetProperty(ref _num, value);
            }
        }

        public string WarnNote
        {
            get
            {
                return _warnNote;
            }
            set
            {
                SetProperty(ref _warnNote, value);
            }
        }
        public string ForeColor
        {
            get
            {
                return _foreColor;
            }
            set
            {
                SetProperty(ref _foreColor, value);
            }
        }
        public bool IsEnableClickPlus
        {
            get
            {
                return _isEnableClickPlus;
            }
            set
            {
                SetProperty(ref _isEnableClickPlus, value);
            }
        }
        public bool IsEnableClickSub
        {
            get
            {
                return _isEnableClickSub;
            }
            set
            {
                SetProperty(ref _isEnableClickSub, value);
            }
        }

        public DelegateCommand OnDeleteItemCommand { get; set; }
        public DelegateCommand OnClickButtonCommand { get; set; }
        public DelegateCommand OnClickSingleDiscCommand { get; set; }

        /// <summary>
        /// This private owner reference is not exposed for binding; each command handler forwards
        /// through it.
        /// </summary>
        TakeoutMainViewModel viewModel
        {
            get
            {
                return _viewModel;
            }
            set
            {
                _viewModel = value;
            }
        }

        public ItemViewModel(TakeoutMainViewModel viewModel, WmItemModel model)
        {
            this.viewModel = viewModel;
            this.model = model;

            // All three handlers ignore the command parameter and pass this row to the owner
            // instead.
            OnDeleteItemCommand = new DelegateCommand(async o => OnDeleteItem(o));
            OnClickButtonCommand = new DelegateCommand(async o => OnClickButton(o));
            OnClickSingleDiscCommand = new DelegateCommand(o => OnClickSingleDisc(o));
        }

        /// <summary>
        /// Being async void, this returns to the command at its first await, so the command does
        /// not wait for the owner's delete to finish.
        /// </summary>
        async void OnDeleteItem(object e)
        {
            await viewModel.OnDeleteItem(this);
        }

        async void OnClickButton(object obj)
        {
            await viewModel.OnClickButton(this);
        }

        /// <summary>
        /// Unlike the other two handlers, this calls the owner without await and finishes when the
        /// owner's method returns.
        /// </summary>
        void OnClickSingleDisc(object obj)
        {
            viewModel.OnClickSingleDisc(this);
        }
    }
}

/*
 * Backs one clickable entry in the function menu owned by a FuncMethodViewModel. Its one command
 * reacts to a button press according to the main window view model's UISource. For "Func" it greys
 * out the entry whose code matches the button's Tag. When no user is logged in yet, it also
 * verifies the credentials carried by the button through the owner's LoginMod before opening the
 * home method window. Every other case just queues that window on the WPF dispatcher.
 */
using PrideTro.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace PrideTro.ViewModel
{
    public class FuncItemViewModel :BaseViewModel
    {
        private string _FuncName;
        private string _FuncIcon;
        private string _FuncCode;
        private string _BackColor;
        /// <summary>
        /// FuncMethodViewModel fills this with the same right code as FuncCode, and the click
        /// handler matches on both.
        /// </summary>
        private object _obj;
        /// <summary>
        /// Gives the command access to the shared menu list, LoginMod and the main window view
        /// model, so it must be set before the command runs.
        /// </summary>
        private FuncMethodViewModel _viewmodel;
        private DelegateCommand _OnSelectMenuItemCommand;
        public string FuncName
        {
            get { return _FuncName; }
            set
            {
                _FuncName = value;
                OnPropertyChanged("FuncName");
            }
        }

        public string FuncIcon
        {
            get { return _FuncIcon; }
            set
            {
                _FuncIcon = value;
                OnPropertyChanged("FuncIcon");
            }
        }

        public string FuncCode
        {
            get { return _FuncCode; }
            set
            {
                _FuncCode = value;
                OnPropertyChanged("FuncCode");
            }
        }

        public string BackColor
        {
            get { return _BackColor; }
            set
            {
                _BackColor = value;
                OnPropertyChanged("BackColor");
            }
        }

        public object Obj
        {
            get { return _obj; }
            set
            {
                _obj = value;
                OnPropertyChanged("Obj");
            }
        }

        public FuncMethodViewModel viewModel
        {
            get
            {
                return this._viewmodel;
            }
            set
            {
                this._viewmodel = value;
            }
        }

        public DelegateCommand OnSelectMenuItemCommand
        {
            get
            {
                return this._OnSelectMenuItemCommand;
            }
            set
            {
                this._OnSelectMenuItemCommand = value;
            }
        }
        
        public FuncItemViewModel(FuncMethodViewModel viewModel)
        {
            this._viewmodel = viewModel;
            // The parameter is expected to be the pressed Button. When it is not, the no-user
            // branch does nothing, while the other branches still open the window with a null
            // argument.
            this._OnSelectMenuItemCommand = new DelegateCommand(async (e) =>
            {
                // "Func" is the only source that greys entries or requires a login.
                if (this._viewmodel.vm.UISource == "Func")
                {
                    if (this._viewmodel.vm.UserInfo == null)
                    {
                        Button btn_temp = (e as Button);
                        if(btn_temp != null)
                        {
                            // Code and comparison value both come from Tag, so an entry matches
                            // only when FuncCode and Obj both equal it. A non-string Tag makes the
                            // cast throw.
                            string funcname = (string)btn_temp.Tag;
                            string password = (string)btn_temp.Tag;
                            if (this._viewmodel.SourceFuncMenu != null && this._viewmodel.SourceFuncMenu.Count > 0)
                            {
                                // Only the first match is greyed, and an empty menu or no match
                                // leaves colors unchanged.
                                List<FuncItemViewModel> list_temp = this._viewmodel.SourceFuncMenu.Where(o => (o.FuncCode == funcname) && (o.Obj == password)).ToList();
                                if (list_temp != null && list_temp.Count > 0)
                                {
                                    list_temp[0].BackColor = "DimGray";
                                }
                            }
                            // The DataContext must be a string dictionary with "UserNo" and
                            // "UserPwd" keys. Anything else skips the login, and the window stays
                            // closed.
                            Dictionary<string, string> dic_temp = (e as Button).DataContext as Dictionary<string, string>;
                            if (dic_temp != null)
                            {
                                if (this._viewmodel.LoginMod(dic_temp["UserNo"], dic_temp["UserPwd"], "", ""))
                                {
                                    Button button = (e as Button);
                                    button.IsEnabled = false;
                                    // The button stays disabled for one second after a successful
                                    // login, blocking repeat clicks before the window opens.
                                    await Task.Delay(1000);
                                    button.IsEnabled = true;
                                    this._viewmodel.vm.v_OnShowHomeMethodWindowCommand(e as Button);
                                }
                            }
                        }
                    }
                    else
                    {
                        Button btn_temp = (e as Button);
                        if (btn_temp != null)
                        {
                            string funcname = (string)btn_temp.Tag;
                            string password = (string)btn_temp.Tag;
                            if (this._viewmodel.SourceFuncMenu != null && this._viewmodel.SourceFuncMenu.Count > 0)
                            {
                                List<FuncItemViewModel> list_temp = this._viewmodel.SourceFuncMenu.Where(o => (o.FuncCode == funcname) && (o.Obj == password)).ToList();
                                if (list_temp != null && list_temp.Count > 0)
                                {
                                    list_temp[0].BackColor = "DimGray";
                                }
                            }
                        }
                        // Task.Run only posts the call back through BeginInvoke, so the await ends
                        // once it is queued, not once the window is shown.
                        await Task.Run(()=> {
                            System.Windows.Application.Current.Dispatcher.BeginInvoke((Action) delegate
                            {
                                this._viewmodel.vm.v_OnShowHomeMethodWindowCommand(e as Button);
                            });
                        });
                    }

                }
                else
                {
                   // Same dispatcher hand-off, but the task is started without awaiting, so the
                   // command returns at once.
                   new Task(()=> {
                       System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)delegate
                       {
                           this._viewmodel.vm.v_OnShowHomeMethodWindowCommand(e as Button);
                          });
												}).Start();

                }
            });
        }

        public void OnClose()
        {
            
        }
    }
}

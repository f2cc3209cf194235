/*
 * Builds the function menu for the main window view model and prints queue tickets. The
 * constructor makes this object the customer dialog's data context and wires two ticket commands.
 * It then loads a name-to-right-code map from MethodRight, and builds the menu from that map, so
 * InitAuthCodeMap must finish before InitFuncMenu reads AuthCodeMap. The menu is built on a
 * background task, and its items are colored on the dispatcher from the rows of QS_RightsConfig.
 * FuncItemViewModel entries call back into SourceFuncMenu and LoginMod.
 */
using PrideTro.Model;
using PrideTro.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace PrideTro.ViewModel
{
    public class FuncMethodViewModel :BaseViewModel
    {
        private ObservableCollection<FuncItemViewModel> _SourceFuncMenu;
        private MainWindowViewModel _vm;
        private DelegateCommand _OnShowPersonNumCommand;
        private DelegateCommand _OnShowPersonSumCommand;

        /// <summary>
        /// Maps each trimmed MethodRight description to its right code, with the first row winning
        /// for duplicate descriptions.
        /// </summary>
        private Dictionary<string, string> _AuthCodeMap;

        public ObservableCollection<FuncItemViewModel> SourceFuncMenu
        {
            get
            {
                return this._SourceFuncMenu;
            }
            set
            {
                this._SourceFuncMenu = value;
                OnPropertyChanged("SourceFuncMenu");
            }
        }

        public MainWindowViewModel vm
        {
            get
            {
                return this._vm;
            }
            set
            {
                this._vm = value;
            }

        }

        public DelegateCommand OnShowPersonNumCommand
        {
            get
            {
                return this._OnShowPersonNumCommand;
            }
            set
            {
                this._OnShowPersonNumCommand = value;
            }
        }

        public DelegateCommand OnShowPersonSumCommand
        {
            get
            {
                return this._OnShowPersonSumCommand;
            }
            set
            {
                this._OnShowPersonSumCommand = value;
            }
        }

        public Dictionary<string, string> AuthCodeMap
        {
            get
            {
                return this._AuthCodeMap;
            }
            set
            {
                this._AuthCodeMap = value;
            }
        }


        public FuncMethodViewModel(MainWindowViewModel vm)
        {

            this._vm = vm;
            // The main window shows its customer dialog as popup content, and that dialog binds to
            // this view model.
            this._vm.PopDialogWindowContent = this._vm.CustomerDialog;
            this._vm.CustomerDialog.DataContext = this;

            this._SourceFuncMenu = new ObservableCollection<FuncItemViewModel>();
            // Issues a ticket for a single pending queue number. For example, with
            // vquene_person_num at 3 it prints and voices 3, leaves 2, then refreshes the customer
            // view.
            this._OnShowPersonNumCommand = new DelegateCommand(async (e) => {
                Button temp_button = e as Button;

                if (temp_button == null)
                {
                    return;
                }

                // Nothing is printed when no number is pending.
                if (this.vm.vquene_person_num <= 0)
                {
                    return;
                }
                temp_button.IsEnabled = false;

                // The one-second disable blocks double clicks, and printing waits until the button
                // is re-enabled.
                await Task.Delay(1000);
                temp_button.IsEnabled = true;

                int quene_id = this.vm.vquene_person_num;
                QS_DataModel.PrintQueueTempCodeJson(this.vm, quene_id);

                // Voice output runs only when the QueenVoice setting is exactly "1".
                if (App.quene_model.Settings["QueenVoice"] == "1")
                {
                    App.quene_voice_Model.VoiceText(this.vm, quene_id);
                }
                --this.vm.vquene_person_num;
                this.vm.v_OnShowCustomerCommand(null);
            });

            // Issues a ticket for the current pending number and then clears the counter. For
            // example, with 3 pending it prints 3 and sets the count to 0. Unlike the
            // single-number command it does not check for zero first.
            this._OnShowPersonSumCommand = new DelegateCommand((obj) => {
                Button temp_button = obj as Button;

                if (temp_button == null)
                {
                    return;
                }

                temp_button.IsEnabled = false;

                // The re-enable runs on its own task and is marshalled back through the button's
                // dispatcher. Printing below therefore starts immediately rather than after the
                // delay.
                new Task(async () =>
                {
                    int d = 1;
                    int ms = d * 1000;
                    await Task.Delay(ms);
                    temp_button.Dispatcher.InvokeAsync(() => { temp_button.IsEnabled = true; });
                }).Start();

                int quene_id = this.vm.vquene_person_num;
                QS_DataModel.PrintQueueTempCodeJson(this.vm, quene_id);

                if (App.quene_model.Settings["QueenVoice"] == "1")
                {
                    App.quene_voice_Model.VoiceText(this.vm, quene_id);
                }
                this.vm.vquene_person_num = 0;

                this.vm.v_OnShowCustomerCommand(null);
            });

            this.InitAuthCodeMap();
            this.InitFuncMenu();
        }

        public void InitAuthCodeMap()
        {
            this.AuthCodeMap = new Dictionary<string, string>();
            // Each MethodRight row contributes its Descp as the menu name and its RightCode as the
            // menu code.
            var temData = DbHandler.GetInstance().Query("select Descp,RightCode    from MethodRight");
            List<string> keyList = new List<string>();
            foreach (var item in temData.Tables[0].AsEnumerable())
            {

                PrideTro.Utils.LogHelper.Instance.WriteLog(item["Descp"].ToString(), BN_Base.Enums.LogLevel.Error);
                // Duplicates are checked after trimming, so rows differing only in surrounding
                // spaces collapse into the first one. This also keeps Dictionary.Add from throwing
                // on a repeated key.
                if (!keyList.Contains(item["Descp"].ToString().Trim()))
                {
                    PrideTro.Utils.LogHelper.Instance.WriteLog(item["Descp"].ToString().Trim(), BN_Base.Enums.LogLevel.Error);
                    keyList.Add(item["Descp"].ToString().Trim());
                    this.AuthCodeMap.Add(item["Descp"].ToString().Trim(), item["RightCode"].ToString().Trim());
                }
            }
        }



        private void InitFuncMenu()
        {
            // The menu is built off the UI thread. SourceFuncMenu is replaced here, while item
            // colors are assigned later on the dispatcher.
            new Task(async () => {

                List<FuncItemViewModel> tempList = new List<FuncItemViewModel>();
                foreach (var auth in this.AuthCodeMap)
                {
                    // FuncName gets the description, while FuncCode and Obj both get the right
                    // code. This pairing is what the item's click handler matches against.
                    tempList.Add(new FuncItemViewModel(this) { FuncName = auth.Key, FuncCode = auth.Value, Obj = auth.Value });
                }
                SourceFuncMenu = new ObservableCollection<FuncItemViewModel>(tempList);

                List<Dictionary<string, string>> dic_list = new List<Dictionary<string, string>>();
                {
                    var temData = DbHandler.GetInstance().Query("select fxOperCode,fcLicense from QS_RightsConfig");
                    // The relation links a row's fxOperCode to other rows whose fcLicense equals
                    // it within the same table. Adding it with default constraints requires
                    // fxOperCode values to be unique.
                    var childrenList = temData.Tables[0].ChildRelations.Add("children", temData.Tables[0].Columns["fxOperCode"], temData.Tables[0].Columns["fcLicense"]);
                    foreach (var item in temData.Tables[0].AsEnumerable())
                    {
                        Dictionary<string, string> temp_map = new Dictionary<string, string>();
                        temp_map["fxOperCode"] = item["fxOperCode"].ToString().Trim();
                        temp_map["fcLicense"] = item["fcLicense"].ToString().Trim();

                        // Each Check/Add/Reduce/Cancel flag becomes "True" when a child row with
                        // that fxOperCode exists, and "False" otherwise.
                        var childrens = item.GetChildRows(childrenList);
                        {
                            var children = childrens.FirstOrDefault(o => o["fxOperCode"].ToString() == "CHECK");
                            temp_map["Check"] = (children != null) ? "True" : "False";
                        }
                        {
                            var children = childrens.FirstOrDefault(o => o["fxOperCode"].ToString() == "ADD");
                            temp_map["Add"] = (children != null) ? "True" : "False";
                        }
                        {
                            var children = childrens.FirstOrDefault(o => o["fxOperCode"].ToString() == "REDUCE");
                            temp_map["Reduce"] = (children != null) ? "True" : "False";
                        }

                        {
                            var children = childrens.FirstOrDefault(o => o["fxOperCode"].ToString() == "CANCEL");
                            temp_map["Cancel"] = (children != null) ? "True" : "False";
                        }

                        dic_list.Add(temp_map);
                    }
                }
           


                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)delegate()
                {
                    foreach (var item in this.SourceFuncMenu)
                    {
                        // Every item gets the #4C8BF5 color when the config table is empty or its
                        // code is one of these three. Otherwise it gets that color only when some
                        // config row's fxOperCode equals its FuncCode, and DimGray when none does.
                        if (dic_list == null || dic_list.Count == 0 || item.FuncCode == "22518" || item.FuncCode == "22525" ||item.FuncCode == "22514")
                        {
                            item.BackColor = "#4C8BF5";
                        }else
                        {
                            var temp_left_list = dic_list.Where(o => o["fxOperCode"].ToString() == item.FuncCode).ToList();
                            if (temp_left_list != null && temp_left_list.Count > 0)
                            {
                                item.BackColor = "#4C8BF5";
                            }
                            else
                            {
                                item.BackColor = "DimGray";
                            }
                        }
                    }
                });
            }).Start();

           
        }

        public bool LoginMod(string username, string pwd, string cardUid, string mode)
        {
            try
            {
                // Only the user name and password are forwarded, with empty strings sent in place
                // of cardUid and mode.
                var flag = DAL.UserDAO.LoginVerific(username, pwd, "", "");
                // A result of 0 means the login failed, and any other value counts as success.
                if (flag == 0)
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {

                // Exceptions are logged with their stack trace and reported as a failed login
                // instead of propagating.
                PrideTro.Utils.LogHelper.Instance.WriteLog(e.StackTrace, e, BN_Base.Enums.LogLevel.Error);
                return false;
            }
        }

    }
}

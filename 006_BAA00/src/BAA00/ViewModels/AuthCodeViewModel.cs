/*
 * Lets a user enter an authorization code and, when GlobalHelper.AuthCodeCheck accepts it, stores
 * it through the IBAA00Service that App.My68HostService provides. AuthCodeView creates this view
 * model with itself as owner and binds AuthCode, Content and OnClickSubmitCommand. Submitting runs
 * OnClickSubmit on the UI thread. The service calls and the pauses are awaited, so the window
 * stays responsive, and every exception is caught and shown in a message box.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using BAA00.IServices;
using BAA00.Views;
using BAA00_Shared;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.Logs;
using BN_Base.ViewModels;

namespace BAA00.ViewModels
{
    public class AuthCodeViewModel : BaseViewModel
    {
        private string _AuthCode;

        public string AuthCode
        {
            get
            {
                return this._AuthCode;
            }
            set
            {
                this._AuthCode = value;
                OnPropertyChanged();
            }
        }

        private string _Content;
        public string Content
        {
            get
            {
                return _Content;
            }
            set
            {
                _Content = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts true, and the submit command's can-execute check reads it, so the command runs
        /// only while it is true.
        /// </summary>
        private bool _IsEnabled = true;
        public bool IsEnabled
        {
            get
            {
                return this._IsEnabled;
            }
            set
            {
                this._IsEnabled = value;
                OnPropertyChanged();
            }
        }

        private DelegateCommand _OnClickSubmitCommand;

        public DelegateCommand OnClickSubmitCommand
        {
            get
            {
                return this._OnClickSubmitCommand;
            }
            set
            {
                this._OnClickSubmitCommand = value;
                OnPropertyChanged();
            }
        }

        private IBAA00Service _ParentMybatisServer;

        private IBAA00Service ParentMybatisServer
        {
            get
            {
                return this._ParentMybatisServer;
            }
            set
            {
                this._ParentMybatisServer = value;
                OnPropertyChanged();
            }
        }
        private AuthCodeView _ParentWindow;

        private AuthCodeView ParentWindow
        {
            get
            {
                return this._ParentWindow;
            }
            set
            {
                this._ParentWindow = value;
                OnPropertyChanged();
            }
        }

        public AuthCodeViewModel(AuthCodeView authCodeView)
        {
            this.ParentWindow = authCodeView;
            this.ParentMybatisServer = App.My68HostService.GetMybatisService<IBAA00Service>();
            // The command passes its parameter on to OnClickSubmit and reads IsEnabled each time
            // WPF asks whether it can execute.
            this.OnClickSubmitCommand = new DelegateCommand((d) => this.OnClickSubmit(d), (o) => this.IsEnabled);
        }

        /// <summary>
        /// Because this is async void, nothing awaits it, and the two catch blocks keep exceptions
        /// from reaching the dispatcher. A null AuthCode makes Trim throw, so the general catch
        /// shows its fixed error text.
        /// </summary>
        private async void OnClickSubmit(object d)
        {
            try
            {
                if (GlobalHelper.AuthCodeCheck(this.AuthCode.Trim()))
                {
                    // The record carries the trimmed code both as typed and as its MD5 hash from
                    // GlobalHelper, plus fixed verflag, frm and verno values.
                    BAA0001_Data baa0001_Data = new BAA0001_Data
                    {
                        vensigntext = GlobalHelper.CreateMD5Hash(this.AuthCode.Trim()),
                        verflag = 0u,
                        frm = "BAA00",
                        verno = "3",
                        vercode = this.AuthCode.Trim()
                    };
                    BAA0001_Data data = baa0001_Data;
                    // The clear is awaited before the save, so the save starts only after the
                    // clear completes. If either call throws, Content is left unchanged and the
                    // matching catch runs.
                    await this.ParentMybatisServer.ClearAllVerCode(data);
                    await this.ParentMybatisServer.SaveVerCode(data);
                    this.Content = "授权码正确，请重新启动程序";
                    // The three-second sleep runs on a pool thread, and awaiting it lets the
                    // message sit in the window before the box repeats it.
                    Task task = Task.Factory.StartNew(
                        new Action(
                            delegate
                            {
                                System.Threading.Thread.Sleep(3000);
                            }));
                    await task;
                    MessageBoxResult result = MessageBox.Show(this.Content);
                }
                else
                {
                    this.Content = "授权码错误";
                    // A rejected code shows its message through a two-second pause, and no box
                    // follows.
                    Task task2 = Task.Factory.StartNew(
                        new Action(
                            delegate
                            {
                                System.Threading.Thread.Sleep(2000);
                            }));
                    await task2;
                }
            }
            catch(BnException exception)
            {
                // BnException is caught first so its own text from HandleException.GetMessageInfos
                // is shown, while any other exception gets the fixed text below. Both paths record
                // the error through HandleException and LogHelp before the box appears.
                HandleException.CatchException(exception, AboutMessage.GetHashCodeString());
                LogHelp.WriteErrMsg(exception.Message, AboutMessage.GetHashCodeString());
                MessageBoxResult result2 = MessageBox.Show(HandleException.GetMessageInfos(exception), "错误");
            }
            catch(Exception innerObj)
            {
                HandleException.CatchException(innerObj, AboutMessage.GetHashCodeString());
                LogHelp.WriteErrMsg(innerObj.Message, AboutMessage.GetHashCodeString());
                string errorContent = "授权码设置错误";
                MessageBoxResult result3 = MessageBox.Show(errorContent, "错误");
            }
        }
    }
}

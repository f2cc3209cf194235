/*
 * Drives the change-password form. The view binds the three password fields and the submit
 * command. OnSubmit checks the plain inputs, hashes them and sends them through the BAA00 service
 * for the logged-in user. On success it shows a timed dialog and closes the form. Errors go
 * through ShowErrMsg. Both timed closes run on background threads that return to the UI thread
 * through the window's Dispatcher.
 */
using System;
using BN_Base.Comm;
using BN_Base.Encryption;
using BAA00.IServices;
using BAA00.Services;

namespace BNManagerProject.ViewModel
{
    public class ResetPassViewModel : BN_Base.ViewModels.BaseViewModel
    {
        private string _oldPasswd = "";
        private string _newPasswd = "";
        private string _confirmPasswd = "";
        private BN_Base.Commands.DelegateCommand _onSubmitCommand;
        private Views.ResetPassView _view;

        private BAA00.IServices.IBAA00Service _baa00Service;

        public string OldPasswd { get => _oldPasswd; set => _oldPasswd = value; }
        public string NewPasswd { get => _newPasswd; set => _newPasswd = value; }
        public string ConfirmPasswd { get => _confirmPasswd; set => _confirmPasswd = value; }
        public BN_Base.Commands.DelegateCommand OnSubmitCommand { get => _onSubmitCommand; set => _onSubmitCommand = value; }
        public Views.ResetPassView view { get => _view; set => _view = value; }
        public IBAA00Service baa00Service { get => _baa00Service; set => _baa00Service = value; }

        /// <summary>
        /// The view is kept so the success path can close it, and one service instance made here
        /// serves every submit.
        /// </summary>
        public ResetPassViewModel(BNManagerProject.Views.ResetPassView view)
        {
            this.view = view;
            this.baa00Service = new BAA00Service();
            this.OnSubmitCommand = new BN_Base.Commands.DelegateCommand(this.OnSubmit);
        }

        public async void OnSubmit(object obj)
        {
            // All three values are hashed before the checks, but the checks below compare the
            // unhashed text; only the hashes reach the service.
            string oldPasswd = MD5Helper.getMD5FromString(this.OldPasswd);
            string newPasswd = MD5Helper.getMD5FromString(this.NewPasswd);
            string confirmPasswd = MD5Helper.getMD5FromString(this.ConfirmPasswd);
            // The account code comes from the shared Common.userInfo, so login must have filled it
            // before a submit.
            string userName = Common.userInfo.code;

            if (this.NewPasswd != this.ConfirmPasswd)
            {
                Exception ex = new Exception("输入确认密码错误");
                ShowErrMsg(ex.Message);
                return;
            }

            // Both new values must be exactly 8 characters; an input of 7 or 9 characters shows
            // the notice and stops the submit here.
            if (this.NewPasswd.Length != 8 || this.ConfirmPasswd.Length != 8)
            {
                Exception ex = new Exception("密码长度必须为8位");
                ShowErrMsg(ex.Message);
                throw ex;
            }

            bool bSuccess = await baa00Service.ResetPass(userName, oldPasswd, newPasswd, confirmPasswd);

            if (bSuccess)
            {
                Views.MsgBoxView msgBoxView = new Views.MsgBoxView("重置密码成功", true);
                // The close thread starts before ShowDialog, which blocks until the dialog closes,
                // so this thread is what ends the modal loop after 5000 ms; IsBackground keeps it
                // from holding the process open.
                System.Threading.Thread checkStatus = new System.Threading.Thread(delegate()
                {
                    //5s后关闭该窗口
                    System.Threading.Thread.Sleep(5000);
                    view.Dispatcher.Invoke(new Action(delegate
                    {
                        msgBoxView.Close();
                        view.Close();
                    }));
                });
                checkStatus.IsBackground = true;
                checkStatus.Start();
                msgBoxView.ShowDialog();
            }
        }

        public void ShowErrMsg(string msg)
        {
            // Each call opens its own non-modal notice window, so repeated errors give separate
            // windows, each closed on its own five seconds later.
            Views.PdMonitorView pdMonitorView = new Views.PdMonitorView();

            pdMonitorView.DataContext = new PdMonitorViewModel(msg);
            pdMonitorView.Show();

            System.Threading.Thread checkStatus = new System.Threading.Thread(delegate()
            {

                //5s后关闭该窗口
                System.Threading.Thread.Sleep(5000);
                pdMonitorView.Dispatcher.Invoke(new Action(delegate
                {
                    pdMonitorView.Close();
                }));
            });
            checkStatus.IsBackground = true;
            checkStatus.Start();
        }
    }
}

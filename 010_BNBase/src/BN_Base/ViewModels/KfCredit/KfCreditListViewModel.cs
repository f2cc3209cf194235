/*
 * Loads the credit records queried with CancelFlag set to N through IBNBaseService and shows each
 * one as a KfCreditInfoViewModel in SourceCredit. The constructor resolves the service from the
 * IoC container and starts the load at once, so the view passed in must already exist.
 * GetCreditList runs the service call on a background task while the view is disabled and a
 * loading indicator is shown, then restores both on the UI dispatcher. The submit command opens a
 * modal KfCreditConfirmWindow owned by this view.
 */
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.Model;
using BN_Base.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace BN_Base.ViewModels.KfCredit
{
    /// <summary>
    /// KfCredit信息搜索ViewModel
    /// </summary>
    public class KfCreditListViewModel : BaseViewModel
    {

        private ObservableCollection<KfCreditInfoViewModel> _SourceCredit;
        private string _InputText;

        private KfCreditListView _view;

        private object _ParentVm;

        private IBNBaseService _bnService;


        private DelegateCommand _OnClickSubmitCommand;


        /// <summary>
        /// 构造KfCreditListViewModel类
        /// </summary>
        public KfCreditListViewModel(KfCreditListView view, object parentVm)
        {
            this._view = view;
            this._ParentVm = parentVm;
            // Resolved before GetCreditList below, which calls this service on a worker thread.
            this._bnService = Ioc.Container.Instance.Resolve<IBNBaseService>();
            _OnClickSubmitCommand = new DelegateCommand();
            this._OnClickSubmitCommand.ExecuteAction = o => OnClickSubmit();
            this._OnClickSubmitCommand.CanExecuteFunc = o => true;
            // Loading starts during construction, so view must be non-null here, or GetCreditList
            // fails on its first line.
            this.GetCreditList();
        }

        /// <summary>
        /// 预下单列表
        /// </summary>
        public ObservableCollection<KfCreditInfoViewModel> SourceCredit
        {
            get { return _SourceCredit; }
            set
            {
                this._SourceCredit = value;
                this.NotifyPropertyChanged(nameof(SourceCredit), false);
            }
        }

        /// <summary>
        /// 输入文本
        /// </summary>
        public string InputText
        {
            get { return _InputText; }
            set
            {
                this._InputText = value;
                this.NotifyPropertyChanged(nameof(InputText));
            }
        }

        /// <summary>
        /// View 界面引用
        /// </summary>
        public KfCreditListView view
        {
            get { return _view; }
            set { _view = value; }
        }

        public object ParentVm
        {
            get { return _ParentVm; }
            set { _ParentVm = value; }
        }

        public IBNBaseService bnService
        {
            get { return _bnService; }
            set { _bnService = value; }
        }


        /// <summary>
        /// 提交
        /// </summary>
        public DelegateCommand OnClickSubmitCommand
        {
            get { return _OnClickSubmitCommand; }
            set { this._OnClickSubmitCommand = value; }
        }


        /// <summary>
        /// 获取现金预下单列表
        /// </summary>
        public void GetCreditList()
        {
            // Disabled first so the list takes no further input while the request runs. The
            // continuation re-enables it.
            this.view.IsEnabled = false;
            BN_Utils.Helpers.UIHelper.ShowLoading();
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    param.Add("CancelFlag", "N");
                    // Runs on the worker thread. If the call throws, the exception goes to the
                    // catch below instead of faulting the task.
                    List<KfCreditListModel> rtnResult = this.bnService.KfGetCreditList(param);
                    if (rtnResult != null && rtnResult.Count > 0)
                    {
                        List<KfCreditInfoViewModel> PrintModel = new List<KfCreditInfoViewModel>();
                        for (int i = 0; i < rtnResult.Count; i++)
                        {
                            KfCreditInfoViewModel model = new KfCreditInfoViewModel(this, rtnResult[i]);
                            // Index is 1-based, so three records get 1, 2 and 3 in service order.
                            model.model.Index = i + 1;
                            PrintModel.Add(model);
                        }

                        // Assigned from the worker thread and replaces the whole collection at
                        // once. On the null or empty path SourceCredit keeps its previous value.
                        this.SourceCredit = new ObservableCollection<KfCreditInfoViewModel>(PrintModel);
                    }
                    else
                    {
                        //无记录
                        Application.Current.Dispatcher.Invoke((Action)delegate ()
                        {
                            // The message box goes through the dispatcher because this code runs
                            // off the UI thread.
                            this.ShowErrMsg("没有挂账记录");
                        });
                    }
                }
                catch (Exception ex)
                {
                    //失败
                    Application.Current.Dispatcher.Invoke((Action)delegate ()
                    {
                        this.ShowErrMsg("获取挂账列表失败:" + ex.Message);
                    });
                }
            }).ContinueWith((d) =>
            {
                // The continuation runs after both success and a caught failure, because the task
                // body catches every exception. UI state is restored through the dispatcher
                // because the continuation may run on a pool thread.
                Application.Current.Dispatcher.Invoke((Action)delegate ()
                {
                    this.view.IsEnabled = true;
                    BN_Utils.Helpers.UIHelper.CloseLoading();
                });
            });
        }

        /// <summary>
        /// 显示错误信息
        /// </summary>
        /// <param name="msg"></param>
        private void ShowErrMsg(string msg)
        {
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "提示", MessageBoxButton.OK);
        }

        /// <summary>
        /// 提交
        /// </summary>
        private void OnClickSubmit()
        {
            // The confirm window receives this view model itself, and ShowDialog blocks until it
            // closes. The list is not reloaded afterwards here.
            Window win = new KfCreditConfirmWindow(this);
            win.Owner = this.view;
            win.ShowDialog();
        }
    }
}

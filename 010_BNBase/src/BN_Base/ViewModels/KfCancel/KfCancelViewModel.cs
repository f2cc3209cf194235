using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Threading.Tasks;

using BN_Base.Views;
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.IServices.BNBaseService;
using BN_Base.Model;
namespace BN_Base.ViewModels.KfCancel
{
    public class KfCancelViewModel : BaseViewModel
    {
        #region 元数据
        private ObservableCollection<KfCancelInfoViewModel> _sourceKfCancel;

        public ObservableCollection<KfCancelInfoViewModel> SourceKfCancel
        {
            get
            {
                return this._sourceKfCancel;
            }
            set
            {
                this._sourceKfCancel = value; this.NotifyPropertyChanged(a => a.SourceKfCancel);
            }
        }
        #endregion
        #region 属性
        private string _inputText;

        public string InputText
        {
            get
            {
                return this._inputText;
            }
            set
            {
                this._inputText = value; this.NotifyPropertyChanged(a => a.InputText);
            }
        }

        public KfCancelList view
        {
            get;
            set;
        }

        public object ParentVm
        {
            get;
            set;
        }

        public IBNBaseService bnService
        {
            get;
            set;
        }

        public DelegateCommand OnClickSubmitCommand
        {
            get;
            set;
        }
        #endregion

        #region 构造函数
        public KfCancelViewModel(KfCancelList view, object parentVm)
        {
            this.view = view;
            this.ParentVm = parentVm;
            this.bnService = new BNBaseService();
            this.OnClickSubmitCommand = new DelegateCommand(OnClickSubmitFunc);
            // Runs synchronously inside the constructor, so the window's first list is loaded
            // before the constructor returns.
            this.GetKfCancelList();
        }
        #endregion
        #region 方法
        public void GetKfCancelList()
        {
            try
            {
                // A null service result becomes an empty list, so a successful query always
                // installs a collection, possibly empty.
                List<KfCancelModel> list = this.bnService.KfGetCancelList(new { keyword = this.InputText }) ?? new List<KfCancelModel>();
                // Replaces the whole collection, so the setter's notification rebinds the list
                // instead of raising per-item changes.
                this.SourceKfCancel = new ObservableCollection<KfCancelInfoViewModel>(list.Select(m => new KfCancelInfoViewModel(this, m)));
            }
            catch (Exception ex)
            {
                // On failure SourceKfCancel keeps its previous value and only the message is
                // shown.
                ShowErrMsg(ex.Message);
            }
        }
        #endregion
        #region 方法体

        private async void OnClickSubmitFunc(object d)
        {
            // A null command parameter sets InputText to null, so the search is sent with a null
            // keyword.
            this.InputText = d?.ToString();
            // Moves the query off the UI thread, so GetKfCancelList and its SourceKfCancel
            // assignment run on a worker thread.
            await Task.Run(() => this.GetKfCancelList());
        }

        private void ShowErrMsg(string msg)
        {
            // Dispatcher.Invoke is needed because this is reached from the Task.Run worker, and
            // dialogs must be created on the UI thread.
            Application.Current.Dispatcher.Invoke(() => MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "错误", MessageBoxButton.OK));
        }
        #endregion
        #region 单击事件

        private void OnMoveWindow()
        {
            this.MoveWindow(this.view);
        }

        private void OnMinSizeWindow()
        {
            this.MinSizeWindow(this.view);
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;

using BN_Base.Views;
using BN_Base.Commands;
using BN_Base.IServices;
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
            this.bnService = new BnBaseService();
            this.OnClickSubmitCommand = new DelegateCommand(OnClickSubmitFunc);
            this.GetKfCancelList();
        }
        #endregion
        #region 方法
        public void GetKfCancelList() { }
        #endregion
        #region 方法体

        private async void OnClickSubmitFunc(object d)
        {
            var lib = new wss.UniWidgets();
            try
            {
                Guid uuid = Guid.NewGuid();
                string version = new Stu_GetPreStringVersion().getversion("");
                var _tsk = lib.基础_取已删除当天数据(d.ToString(), version, base._staff.Data.client_no, base._staff.Data.database_code,
                    base._staff.Data.branch, base._staff.Data.ID, uuid.ToString(), "");
                var task = await _tsk;
                string result = task;
                if (!result.Contains("success") && result.IndexOf("0") == 0)
                {
                    ShowErrMsg(result.Split(';')[1]);
                    return;
                }
                List<KfCancelInfoViewModel> temp = new List<KfCancelInfoViewModel>();
                string[] detail = result.Split(';');
                int i = 0;
                while (i < detail.Length)
                {
                    if (detail[i].Contains("success"))
                    {
                        i++;
                        continue;
                    }
                    string[] detail_item = detail[i].Split(',');
                    var data = new KfCancelInfoViewModel()
                    {
                        ID = int.Parse(detail_item[0]),
                        Name = detail_item[1],
                        ItemNO = detail_item[2],
                        ProdNo = detail_item[3],
                        PUBLIC_CUT_PIECE_ID = int.Parse(detail_item[4]),
                        UNIT = detail_item[5],
                        CUTTING_WEIGHT = detail_item[6],
                        pcsFormat=detail_item[7],
                    };
                    temp.Add(data);
                    i += 1;
                }
                this.SourceKfCancel = new ObservableCollection<KfCancelInfoViewModel>(temp);
            }
            catch (Exception ex)
            {
                ShowErrMsg(ex.Message);
            }
        }

        private void ShowErrMsg(string msg)
        {
            Utility.ShowMessageBoxError(msg, "错误");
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

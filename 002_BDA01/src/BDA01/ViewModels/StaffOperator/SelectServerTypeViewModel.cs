namespace BDA01.ViewModels.StaffOperator
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using BDA01.Common;
    using BDA01.Views;
    using BN_Base.Commands;
    using BN_Base.ViewModels;

    /// <summary>
    /// サービス種類選択views
    /// </summary>
    public class SelectServerTypeViewModel : BaseViewModel
    {
        /// <summary>
        /// サービス種類
        /// </summary>
        private ObservableCollection<ServiceTypeViewModel> sourceServiceType = default(ObservableCollection<ServiceTypeViewModel>);

        /// <summary>
        /// サービス種類
        /// </summary>
        public ObservableCollection<ServiceTypeViewModel> SourceServiceType
        {
            get
            {
                return this.sourceServiceType;
            }
            set
            {
                this.sourceServiceType = value;
            }
        }

        /// <summary>
        /// サービス種類選択画面
        /// </summary>
        private SelectServerTypeView selectServerTypeView = default(SelectServerTypeView);

        /// <summary>
        /// サービス種類選択画面
        /// </summary>
        public SelectServerTypeView view
        {
            get
            {
                return this.selectServerTypeView;
            }
            set
            {
                this.selectServerTypeView = value;
            }
        }

        /// <summary>
        /// 確定ボタンCommand
        /// </summary>
        private DelegateCommand onClickSubmitCommand = default(DelegateCommand);

        /// <summary>
        /// 確定ボタンCommand
        /// </summary>
        public DelegateCommand OnClickSubmitCommand
        {
            get
            {
                return onClickSubmitCommand;
            }
            set
            {
                onClickSubmitCommand = value;
            }
        }

        public SelectServerTypeViewModel(SelectServerTypeView view, string oldType)
        {
            this.view = view;
            this.OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);
            // サービス種類: 钟工操作已加载的服务类型 (GetJsServiceItemTypeList)
            this.SourceServiceType = new ObservableCollection<ServiceTypeViewModel>(view.ServiceTypesList.Select(o => new ServiceTypeViewModel(this) { ServiceTypeCode = o.id, ServiceTypeName = o.name, IsChecked = o.id == oldType }));
        }

        /// <summary>
        /// 確定ボタンイベント
        /// </summary>
        /// <param name="obj">パラメータ</param>
        public void OnClickSubmit(object obj)
        {
            if (this.SourceServiceType.Count(item => item.IsChecked) == 0)
            {
                // 選択されていない場合にアラートを表示する
                do
                {
                    Util.ShowMessage("请选择服务类型");
                } while (false);
            }
            else
            {
                this.IsBusy = true;
                // 選択された場合、選んだ種類で閉じる
                this.view.typeCode = this.SourceServiceType.FirstOrDefault(item => item.IsChecked).ServiceTypeCode;
                this.view.DialogResult = true;
            }
        }
    }
}

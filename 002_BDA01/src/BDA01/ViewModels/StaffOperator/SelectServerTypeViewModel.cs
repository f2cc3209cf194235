/*
 * Builds the list of service types an operator can pick, and hands the chosen one to the item
 * selection screen. The constructor starts from a clone of the shared ServiceTypesList, and
 * depending on the accounting mode and order style may rebuild it. A rebuilt list holds a few
 * entries copied from that clone plus three fixed ones: table charge, consumption tax and other.
 * In after-leaving accounting it first fetches the changeable-table record from the server and
 * blocks until the reply arrives. Submitting with nothing checked speaks and shows a warning;
 * otherwise the first checked code is stored and the shared view group switches to the item view.
 */
namespace BDA01.ViewModels.StaffOperator
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using DRAROTRA.Models;
    using BDA01.Helper;
    using BDA01.Views;
    using BBA01.Models;
    using BN_Base.Commands;
    using BN_Base.ViewModels;
    using BN_Utils.Helpers;
    using BBA01.Helpers;
    using BDA01.Models;
    using BBA01.IServices;
    using System.Windows;
    using MaterialDesignThemes.Wpf;
    using DRAROTRA.Services;
    using Utility.Tool.Controls.MessageWindow;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Controls;
    using Utility.Tool.Controls;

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
            // Starting list. Every branch that rebuilds it reads entries from this collection by
            // code, and any path that rebuilds nothing leaves it as it is.
            this.SourceServiceType = MainWindowViewModel.GetInstance().StaffOperatorViewModel.ServiceTypesList.Clone();

            // 注文方式はメモリーからとり、会計方式はConfigからとり

            // 会計方式 T_EAT_ENV->window_style 1:退席前会計 2:退席後会計
            if (MainWindowViewModel.GetInstance().StaffOperatorViewModel.EatEnv.WindowStyle == "2")
            {
                // 退席後会計
                RequestModel requestModel = new RequestModel();
                // The request targets the BB_ACT service for this branch. It asks for the
                // T_CHANGEABLE_INFO row keyed by branch code, POS number and the current party's
                // Changeable_Id.
                requestModel.ServiceName = "BB_ACT";
                requestModel.BranchCode = SettingFileHelper.getBranchCode();

                WorkingDataModel parameter = new WorkingDataModel();
                parameter.TableType = WorkingDataModel.TableTypies.T_CHANGEABLE_INFO;

                T_CHANGEABLE_INFO TChnfoPar = new T_CHANGEABLE_INFO();
                TChnfoPar.Branch_Code = DataHelper.GetEatEnvInstance().BranchCode.ToString();
                TChnfoPar.Pos_No = DataHelper.GetEatEnvInstance().PosNubmer;
                // int.Parse throws if Changeable_Id is null or not numeric. Nothing in this
                // constructor catches that, so construction fails.
                TChnfoPar.Changeable_Id = int.Parse(DataHelper.GetEatEnvInstance().TSelfpayParty.Changeable_Id);

                parameter.Table = TChnfoPar;

                requestModel.Parameter = parameter;

                var task = BBAHelper.RequestDataAsync<List<WorkingDataModel>>(requestModel);

                // Reading Result blocks the calling thread until the request completes. An
                // exception from the request surfaces here wrapped in an AggregateException.
                var result = task.Result;

                // A null reply, or a first entry whose ErrorCode is not "0", returns early and
                // leaves SourceServiceType as the unfiltered clone. An empty reply list makes
                // First throw.
                if (result == null)
                {
                    return;
                }
                else
                {
                    if (result.First().ErrorCode != "0")
                    {
                        return;
                    }

                    // The cast expects the first entry's Table to be a T_CHANGEABLE_INFO; any
                    // other type throws InvalidCastException.
                    T_CHANGEABLE_INFO tChangeableInfo = (T_CHANGEABLE_INFO)result.First().Table;

                    // Order style "1" (evening) and "2" (lunch) build the same list. Any other
                    // value keeps the clone unchanged.
                    if (tChangeableInfo.Tbl_Changeable_Order_Style == "1")
                    {
                        // 夜会
                        Service_Type serviceType5 = new Service_Type();
                        Service_Type serviceType8 = new Service_Type();
                        Service_Type serviceType9 = new Service_Type();

                        // テーブルチャージ
                        serviceType5.Service_Type_Code = "COV";
                        serviceType5.Service_Type_Name = "テーブルチャージ";

                        // 消費税
                        serviceType8.Service_Type_Code = "TAX";
                        serviceType8.Service_Type_Name = "消費税";

                        // その他
                        serviceType9.Service_Type_Code = "OTH";
                        serviceType9.Service_Type_Name = "その他";

                        ObservableCollection<Service_Type> serviceTypesList = new ObservableCollection<Service_Type>();

                        // Each loop copies only the first entry with its code, and a missing code
                        // is simply skipped. The result is at most one MAN, one DRK and one MEM in
                        // that order, followed by COV, TAX and OTH. For example, a source of MEM,
                        // MAN, DRK yields MAN, DRK, MEM, COV, TAX, OTH.
                        foreach (ServiceTypeViewModel item in SourceServiceType)
                        {
                            if (item.ServiceTypeCode == "MAN")
                            {
                                serviceTypesList.Add(new Service_Type() { Service_Type_Code = item.ServiceTypeCode, Service_Type_Name = item.ServiceTypeName });
                                break;
                            }
                        }
                        foreach (ServiceTypeViewModel item in SourceServiceType)
                        {
                            if (item.ServiceTypeCode == "DRK")
                            {
                                serviceTypesList.Add(new Service_Type() { Service_Type_Code = item.ServiceTypeCode, Service_Type_Name = item.ServiceTypeName });
                                break;
                            }
                        }
                        foreach (ServiceTypeViewModel item in SourceServiceType)
                        {
                            if (item.ServiceTypeCode == "MEM")
                            {
                                serviceTypesList.Add(new Service_Type() { Service_Type_Code = item.ServiceTypeCode, Service_Type_Name = item.ServiceTypeName });
                                break;
                            }
                        }

                        serviceTypesList.Add(serviceType5);
                        serviceTypesList.Add(serviceType8);
                        serviceTypesList.Add(serviceType9);

                        // 以外の処理に使用しているため、そのまま作成している
                        this.SourceServiceType = new ObservableCollection<ServiceTypeViewModel>(serviceTypesList.Select(o => new ServiceTypeViewModel(this) { ServiceTypeCode = o.Service_Type_Code, ServiceTypeName = o.Service_Type_Name }));
                    }
                    else
                    if (tChangeableInfo.Tbl_Changeable_Order_Style == "2")
                    {
                        // ランチ
                        Service_Type serviceType5 = new Service_Type();
                        Service_Type serviceType8 = new Service_Type();
                        Service_Type serviceType9 = new Service_Type();

                        // テーブルチャージ
                        serviceType5.Service_Type_Code = "COV";
                        serviceType5.Service_Type_Name = "テーブルチャージ";

                        // 消費税
                        serviceType8.Service_Type_Code = "TAX";
                        serviceType8.Service_Type_Name = "消費税";

                        // その他
                        serviceType9.Service_Type_Code = "OTH";
                        serviceType9.Service_Type_Name = "その他";

                        ObservableCollection<Service_Type> serviceTypesList = new ObservableCollection<Service_Type>();

                        // Same selection as the evening branch: the first MAN, DRK and MEM found,
                        // in that order, then the three fixed types.
                        foreach (ServiceTypeViewModel item in SourceServiceType)
                        {
                            if (item.ServiceTypeCode == "MAN")
                            {
                                serviceTypesList.Add(new Service_Type() { Service_Type_Code = item.ServiceTypeCode, Service_Type_Name = item.ServiceTypeName });
                                break;
                            }
                        }
                        foreach (ServiceTypeViewModel item in SourceServiceType)
                        {
                            if (item.ServiceTypeCode == "DRK")
                            {
                                serviceTypesList.Add(new Service_Type() { Service_Type_Code = item.ServiceTypeCode, Service_Type_Name = item.ServiceTypeName });
                                break;
                            }
                        }
                        foreach (ServiceTypeViewModel item in SourceServiceType)
                        {
                            if (item.ServiceTypeCode == "MEM")
                            {
                                serviceTypesList.Add(new Service_Type() { Service_Type_Code = item.ServiceTypeCode, Service_Type_Name = item.ServiceTypeName });
                                break;
                            }
                        }

                        serviceTypesList.Add(serviceType5);
                        serviceTypesList.Add(serviceType8);
                        serviceTypesList.Add(serviceType9);

                        // 以外の処理に使用しているため、そのまま作成している
                        this.SourceServiceType = new ObservableCollection<ServiceTypeViewModel>(serviceTypesList.Select(o => new ServiceTypeViewModel(this) { ServiceTypeCode = o.Service_Type_Code, ServiceTypeName = o.Service_Type_Name }));
                    }
                }
            }
            else
            {
                // 退席前会計
                // メモリーから注文方式の値を取得
                // 注文方式==0 is 基本注文, 注文方式==1 is 非基本注文
                bool basicRate = MainWindowViewModel.GetInstance().StaffOperatorViewModel.EatEnv.OrderStyle == "0" ? true : false;

                // OrderStyle "0" means basic ordering. Any other value, including null, makes
                // basicRate false and takes this non-basic branch.
                if (basicRate == false)
                {
                    // 非基本注文を選択
                    // 夜会

                    Service_Type serviceType5 = new Service_Type();
                    Service_Type serviceType8 = new Service_Type();
                    Service_Type serviceType9 = new Service_Type();

                    // テーブルチャージ
                    serviceType5.Service_Type_Code = "COV";
                    serviceType5.Service_Type_Name = "テーブルチャージ";

                    // 消費税
                    serviceType8.Service_Type_Code = "TAX";
                    serviceType8.Service_Type_Name = "消費税";

                    // その他
                    serviceType9.Service_Type_Code = "OTH";
                    serviceType9.Service_Type_Name = "その他";

                    ObservableCollection<Service_Type> serviceTypesList = new ObservableCollection<Service_Type>();

                    // Non-basic ordering leaves out MAN: the list is the first DRK and MEM found,
                    // then COV, TAX and OTH. For example, a source of MAN, DRK, MEM gives DRK,
                    // MEM, COV, TAX, OTH.
                    foreach (ServiceTypeViewModel item in SourceServiceType)
                    {
                        if (item.ServiceTypeCode == "DRK")
                        {
                            serviceTypesList.Add(new Service_Type() { Service_Type_Code = item.ServiceTypeCode, Service_Type_Name = item.ServiceTypeName });
                            break;
                        }
                    }
                    foreach (ServiceTypeViewModel item in SourceServiceType)
                    {
                        if (item.ServiceTypeCode == "MEM")
                        {
                            serviceTypesList.Add(new Service_Type() { Service_Type_Code = item.ServiceTypeCode, Service_Type_Name = item.ServiceTypeName });
                            break;
                        }
                    }

                    serviceTypesList.Add(serviceType5);
                    serviceTypesList.Add(serviceType8);
                    serviceTypesList.Add(serviceType9);

                    // 以外の処理に使用しているため、そのまま作成している
                    this.SourceServiceType = new ObservableCollection<ServiceTypeViewModel>(serviceTypesList.Select(o => new ServiceTypeViewModel(this) { ServiceTypeCode = o.Service_Type_Code, ServiceTypeName = o.Service_Type_Name }));
                }
                else
                {
                    // 基本注文を選択
                    // 料理のみ

                    // その他
                    Service_Type serviceType1 = new Service_Type();
                    Service_Type serviceType2 = new Service_Type();
                    Service_Type serviceType3 = new Service_Type();

                    // Basic ordering copies only the first MEM from the source, so the list holds
                    // at most four entries: MEM, COV, TAX, OTH.
                    serviceType1.Service_Type_Code = "COV";
                    serviceType1.Service_Type_Name = "テーブルチャージ";

                    serviceType2.Service_Type_Code = "TAX";
                    serviceType2.Service_Type_Name = "消費税";

                    serviceType3.Service_Type_Code = "OTH";
                    serviceType3.Service_Type_Name = "その他";

                    ObservableCollection<Service_Type> serviceTypesList = new ObservableCollection<Service_Type>();

                    foreach (ServiceTypeViewModel item in SourceServiceType)
                    {
                        if (item.ServiceTypeCode == "MEM")
                        {
                            serviceTypesList.Add(new Service_Type() { Service_Type_Code = item.ServiceTypeCode, Service_Type_Name = item.ServiceTypeName });
                            break;
                        }
                    }

                    serviceTypesList.Add(serviceType1);
                    serviceTypesList.Add(serviceType2);
                    serviceTypesList.Add(serviceType3);

                    // As in the other branches, the fixed entries always appear, so this list is
                    // never empty even if the source held no MEM.
                    this.SourceServiceType = new ObservableCollection<ServiceTypeViewModel>(serviceTypesList.Select(o => new ServiceTypeViewModel(this) { ServiceTypeCode = o.Service_Type_Code, ServiceTypeName = o.Service_Type_Name }));
                }
            }
        }

        /// <summary>
        /// 確定ボタンイベント
        /// </summary>
        /// <param name="obj">パラメータ</param>
        public void OnClickSubmit(object obj)
        {
            // Counts checked entries across the final list. With zero, a warning is spoken and
            // shown, and no navigation or state change happens.
            if (this.SourceServiceType.Count(item => item.IsChecked) == 0)
            {
                // 選択されていない場合にアラートを表示する
                do
                {
                    // TTS断言
                    MainWindowViewModel.GetInstance().speaker.SetText("種類を選択して下さい");
                    // Speech uses the shared speaker on MainWindowViewModel, loaded with the same
                    // text the popup shows as its content.
                    MainWindowViewModel.GetInstance().speaker.Speak();

                    // Error-type popup with a single close button and hidden shift input. Its
                    // detail paragraph holds one coloured run with empty text.
                    MessageColorPopupModel popupModel = new MessageColorPopupModel()
                    {
                        MessageTitle = "警告",
                        MessageContent = "種類を選択して下さい",
                        CloseButtonContent = "はい",
                        ShiftInputEnable = true,
                        ShiftInputVisibility = Visibility.Hidden,
                        MessageType = MessageColorPopupModel.MessageTypes.Error,
                        Details = new List<Paragraph> { new Paragraph() { Inlines = { new Run(string.Format("{0}", "")) { Foreground = new SolidColorBrush(Color.FromRgb(230, 0, 8)) }, } } },
                    };

                    // Shown in the dialog host named Root. The callback passed here resolves the
                    // host from the event's original source together with the view's MyDialog.
                    DialogHostService.Instance.Show(new MessageWindow
                    {
                        Dialog_Information = { }
                    }, "Root", (obj1, eventArgs) => DialogHostService.GetInstance((IInputElement)eventArgs.OriginalSource, this.view.MyDialog), popupModel);
                } while (false);
            }
            else
            {
                // With several entries checked, FirstOrDefault takes the earliest in list order.
                // For example, if TAX and OTH are both checked, TAX is stored as
                // OrderMenuItemType.
                this.IsBusy = true;
                // 選択された場合、商品表示画面に遷移
                MainWindowViewModel.GetInstance().StaffOperatorViewModel.OrderMenuItemType = this.SourceServiceType.FirstOrDefault(item => item.IsChecked).ServiceTypeCode;

                // The first element of ModelGroup[1] is removed and the item view is appended.
                // RemoveAt(0) throws if that group is empty.
                MainWindowViewModel.GetInstance().ModelGroup[1].RemoveAt(0);
                MainWindowViewModel.GetInstance().ModelGroup[1].Add(MainWindowViewModel.GetInstance().SelectItemView);

                // OrderMenuItemType is set above before the item view model resets its grid and
                // reloads its data, so the reload runs after the new type is in place.
                MainWindowViewModel.GetInstance().StaffOperatorViewModel.SelectItemViewModel.ResetMenuGrid();
                MainWindowViewModel.GetInstance().StaffOperatorViewModel.SelectItemViewModel.GetItemData(true);

                // ロード画面を閉じる
                MainWindowViewModel.GetInstance().GetMainWindow().IsSpreadEnable = "Visible";
                // These two string flags on the main window make the spread visible again and hide
                // the loading movie.
                MainWindowViewModel.GetInstance().GetMainWindow().SpreadMovieEnable = "Hidden";
            }
        }
    }
}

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
            _OnClickSubmitCommand = new DelegateCommand();
            this._OnClickSubmitCommand.ExecuteAction = o => OnClickSubmit();
            this._OnClickSubmitCommand.CanExecuteFunc = o => true;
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
            this.view.IsEnabled = false;
            BN_ProcessBar pb = new BN_ProcessBar(this.view.grdMain);
            pb.CustomerTitle = "加载中,请稍候";
            this.bnService.ShowProcess(pb);
            Task.Factory.StartNew(async (d) =>
            {
                while (true)
                {
                    try
                    {
                        IBNBaseModel param = new IBNBaseModel();
                        param.Request = "GetCancelList";
                        param.Parameter.Add("CancelFlag", "N");
                        ApiResultInfo<List<KfCreditListModel>> rtnResult = await this.bnService.Api.PostApi<List<KfCreditListModel>>("api/KFGoodsInfo/v1/GetCancelList", null, param);
                        if (rtnResult.Success)
                        {
                            if (rtnResult.Result.Detail != null && rtnResult.Result.Detail.Count > 0)
                            {
                                List<KfCreditInfoViewModel> PrintModel = new List<KfCreditInfoViewModel>();
                                for (int i = 0; i < rtnResult.Result.Detail.Count; i++)
                                {
                                    KfCreditInfoViewModel model = new KfCreditInfoViewModel(this, rtnResult.Result.Detail[i]);
                                    model.model.Index = i + 1;
                                    PrintModel.Add(model);
                                }

                                this.IsEnabled = false;
                                this.SourceCredit = new ObservableCollection<KfCreditInfoViewModel>(PrintModel);
                                this.IsEnabled = true;
                            }
                            else
                            {
                                //无记录
                                App.CurrApp.Dispatcher.Invoke((Action)delegate ()
                                {
                                    PopContent titleContent = new PopContent();
                                    titleContent.lblKey.Content = Application.Current.TryFindResource("ST_Prompt_Title");
                                    titleContent.lblValue.Content = null;
                                    ConfirmContent contentContent = new ConfirmContent();
                                    contentContent.lblKey.Content = null;
                                    contentContent.lblValue.Content = Application.Current.TryFindResource("MST_String2022");
                                    Window win = new ConfirmWindow(titleContent, contentContent, Application.Current.TryFindResource("ST_Cancel") as string, Application.Current.TryFindResource("ST_Sure") as string, true);
                                    SkinManager.setupSkin(this.bnService.UserInfo.Defaultskin, win);
                                    win.ShowDialog();
                                });
                            }
                            break;
                        }
                        else
                        {
                            //失败
                            string msg = Application.Current.TryFindResource("MST_KFString3001") as string + ":" + Application.Current.TryFindResource("ST_ErrorReason") + ":{0}";

                            //重新登录
                            await this.bnService.ReLoginProcess(rtnResult.Error);

                            if (rtnResult.Error.StatusCode.ToString() == "502")
                            {
                                //重新登录
                                continue;
                            }

                            if (rtnResult.Error.ToString().Length >= 3000)
                            {
                                msg = msg.Replace("{0}", rtnResult.Error.ToString().Substring(0, 3000) + ";++++++...");
                            }
                            else
                            {
                                msg = msg.Replace("{0}", rtnResult.Error.ToString());
                            }
                            App.CurrApp.Dispatcher.Invoke((Action)delegate ()
                            {
                                this.ShowErrMsg(msg);
                            });
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        //失败
                        App.CurrApp.Dispatcher.Invoke((Action)delegate ()
                        {
                            this.ShowErrMsg(Application.Current.TryFindResource("MST_KFString3001") as string + ex.Message);
                        });
                        break;
                    }
                }
            }, this.view.grdMain).ContinueWith((d) =>
            {
                App.CurrApp.Dispatcher.Invoke((Action)delegate ()
                {
                    this.view.IsEnabled = true;
                    this.bnService.CloseProcess(pb);
                });
            });
        }

        /// <summary>
        /// 显示错误信息
        /// </summary>
        /// <param name="msg"></param>
        private void ShowErrMsg(string msg)
        {
            PopContent titleContent = new PopContent();
            titleContent.lblKey.Content = Application.Current.TryFindResource("ST_Prompt_Title");
            titleContent.lblValue.Content = null;
            ConfirmContent contentContent = new ConfirmContent();
            contentContent.lblKey.Content = null;
            contentContent.lblValue.Content = msg;
            Window win = new ConfirmWindow(titleContent, contentContent, Application.Current.TryFindResource("ST_Cancel") as string, Application.Current.TryFindResource("ST_Sure") as string, true);
            SkinManager.setupSkin(this.bnService.UserInfo.Defaultskin, win);
            win.ShowDialog();
        }

        /// <summary>
        /// 提交
        /// </summary>
        private void OnClickSubmit()
        {
            Window win = new KfCreditConfirmWindow(this);
            SkinManager.setupSkin(this.bnService.UserInfo.Defaultskin, win);
            win.ShowDialog();
        }
    }
}

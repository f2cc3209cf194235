/*
 * Loads the special hand types for one card number when it is built and exposes them as a
 * collection for binding. The constructor asks the service for the list, wraps each entry in a
 * HandTypeViewModel numbered from 1, and routes service errors to the view's message display. It
 * keeps the view so it can reach the scanned-card text box and show messages.
 */
using DRAROTRA.IServices;
using DRAROTRA.Models;
using DRAROTRA.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils.HandCard;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using BN_Base.Comm;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace DRAROTRA.ViewModels.SpecialCardType
{
    /// <summary>
    /// 特殊牌型视图模型类
    /// </summary>
    public class SpecialCardTypeViewModel: BaseViewModel, IHandCardExecute
    {
        #region 字段
        /// <summary>
        /// specialTypeList字段用于保存特殊牌型的数据源
        /// </summary>
        private ObservableCollection<HandTypeViewModel> specialTypeList;
        /// <summary>
        /// 手牌模型类
        /// </summary>
        private HandCardDetailModel modelDetail;
        /// <summary>
        /// 马牌字段
        /// </summary>
        private string _newHandCard;
        /// <summary>
        /// card字段用于保存手牌对象
        /// </summary>
        private string _card;

        /// <summary>
        /// IsShowProcess字段用于保存是否显示进度条
        /// </summary>
        private bool _isShowProcess;
        /// <summary>
        /// IsEnabled字段用于保存是否允许点击
        /// </summary>
        private bool _isEnabled;
        /// <summary>
        /// IsEnabledClick字段用于保存是否可以点击
        /// </summary>
        private bool _IsEnabledClick;
        /// <summary>
        /// ProcessDialog字段
        /// </summary>
        private object _ProcessDialog;
        /// <summary>
        /// BAA01HttpService对象用于发送请求
        /// </summary>
        private IBAA01Service _BAA01HttpService;
        /// <summary>
        /// OnListenEnterCommand字段
        /// </summary>
        private DelegateCommand _OnListenEnterCommand;
        /// <summary>
        /// 特殊牌型页面
        /// </summary>
        private SpecialCardTypeView _view;
        /// <summary>
        /// cardm字段用于保存CardNumber属性的值
        /// </summary>
        private string cardm;
        #endregion

        #region 属性
        #region SourceSpecialType属性+ObservableCollection<HandTypeViewModel> SourceSpecialType 特殊牌型数据源
        /// <summary>
        /// 特殊牌型数据源
        /// </summary>
        public ObservableCollection<HandTypeViewModel> SourceSpecialType
        {
            get;set;
        }
        #endregion

        #region cardModel属性+HandCardDetailModel cardModel 手牌模型类
        /// <summary>
        /// 手牌模型类
        /// </summary>
        public HandCardDetailModel cardModel
        {
            get;set;
        }
        #endregion

        #region NewHandCard属性+string NewHandCard 马牌
        /// <summary>
        /// 马牌
        /// </summary>
        public string NewHandCard
        {
            get;set;
        }
        #endregion

        #region CardNo属性+string CardNo 手牌编码
        /// <summary>
        /// 手牌编码
        /// </summary>
        public string CardNo
        {
            get;set;
        }

        #region IsEnableClick属性+bool IsEnabledClick 是否允许点击
        /// <summary>
        /// 是否允许点击
        /// </summary>
        public bool IsEnableClick
        {
            get { return true; }
            set { _IsEnabledClick = value; }
        }
        #endregion
        #endregion

        #region IsEnabled属性+bool IsEnabled 是否允许点击
        /// <summary>
        /// 是否允许点击
        /// </summary>
        public bool IsEnabled
        {
            get { return true; }
            // The setter stores the value and raises a notification under the IsEnabled name.
            set { _isEnabled = value;this.OnPropertyChanged(nameof(IsEnabled)); }
        }
        #endregion

        #region IsShowProgress属性+bool IsShowProgress 是否显示进度条
        /// <summary>
        /// 是否显示进度条
        /// </summary>
        public bool IsShowProgress
        {
            get { return true; }
            set { _isShowProcess = value;this.OnPropertyChanged(nameof(IsShowProgress)); }
        }
        #endregion

        #region ProgressDialog属性+object ProgressDialog 进度条对象
        /// <summary>
        /// 进度条对象
        /// </summary>
        public object ProgressDialog
        {
            get;set;
        }
        #endregion

        #region baa01Service属性+BAA01HttpService baa01Service BAA01HttpService对象
        /// <summary>
        /// BAA01HttpService对象
        /// </summary>
        public IBAA01Service baa01Service
        {
            get;set;
        }
        #endregion

        #region OnListenEnterCommand属性+DelegateCommand OnListenEnterCommand DelegateCommand
        /// <summary>
        /// OnListenEnterCommand属性
        /// </summary>
        public DelegateCommand OnListenEnterCommand
        {
            get; set;
        }
        #endregion

        /// <summary>
        /// 特殊牌型页面
        /// </summary>
        public SpecialCardTypeView View
        {
            get; set;
        }


        /// <summary>
        /// 扫码的卡号输入框
        /// </summary>
        public TextBox txtBarCodeText
        {
            // Reads the text box from the view passed to the constructor; without a view the
            // null-conditional returns null.
            get { return this._view?.newCardNo; }
        }

        #region CardNumber属性+string CardNumber 手牌字段
        /// <summary>
        /// 手牌字段
        /// </summary>
        public string CardNumber
        {
            get { return cardm; }
            // Any value is stored, but only a non-null one notifies, so setting null clears the
            // field without telling the view, which keeps the previous text.
            set { this.cardm = value; if(value != null) { this.OnPropertyChanged(nameof(CardNumber)); }; }
        }
        #endregion
        #endregion

        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="view">特殊牌型页面</param>
        /// <param name="cardNo">手牌编码</param>
        public SpecialCardTypeViewModel(SpecialCardTypeView view, string cardNo)
        {
            // The same view goes into both _view and View; txtBarCodeText reads _view while
            // ShowErrMsg uses View, so replacing View later changes where messages go but not
            // which text box is returned.
            this._view = view;
            this.View = view;
            // The service must exist before the list request further down, which calls it.
            this.baa01Service = new BAA01Service();
            _OnListenEnterCommand = new DelegateCommand(OnListenEnter
                , (o) => { return true; }
                );
            this.cardModel = new HandCardDetailModel();
            this.CardNo = cardNo;

            // The collection is created before the request, so SourceSpecialType is an empty
            // collection rather than null even when loading fails.
            this.SourceSpecialType = new ObservableCollection<HandTypeViewModel>();
            List<SpecialCardTypeModel> handProp;
            try
            {
                // The card number is sent as an anonymous object with a cardno property; a null
                // result is treated as an empty list.
                handProp = baa01Service.GetSpecialTypeList(new { cardno = cardNo }) ?? new List<SpecialCardTypeModel>();
            }
            catch (BnException ex)
            {
                // Only BnException is caught; any other exception leaves the constructor and no
                // view model is created.
                handProp = new List<SpecialCardTypeModel>();
                ShowErrMsg(ex.Message);
            }
            // Numbering starts at 1 and follows the order the service returned, so three entries
            // get TypeIndex 1, 2 and 3.
            int index = 1;
            foreach (var item in handProp)
            {
                // Each wrapper receives this view model as its first argument and starts with
                // TypeValue 0 and not checked.
                this.SourceSpecialType.Add(new HandTypeViewModel(this, item) { TypeValue = 0, TypeIndex = index, IsChecked = false });
                index++;
            }
        }

        private void OnListenEnter(object e)
        {
        }
        #endregion

        #region 执行操作
        /// <summary>
        /// 执行操作
        /// </summary>
        /// <param name="parameters">parameters</param>
        /// <returns>执行结果</returns>
        public bool Execute(Dictionary<string, object> parameters)
        {
            return true;
        }
        #endregion

        #region 显示操作
        /// <summary>
        /// 显示操作
        /// </summary>
        /// <param name="msg">显示的消息</param>
        /// <param name="isSuccess">是否成功</param>
        public void ShowErrMsg(string msg,bool isSuccess=false)
        {
            // The message is passed to the view's ShowMessage; while View is null the call is
            // skipped and nothing is shown.
            this.View?.ShowMessage(msg);
        }
        #endregion
    }
}

/*
 * A view model for an e-coupon selection screen. When a request dictionary is given, the
 * constructor synchronously loads the available coupons from GetLargessInfo and binds them to
 * view.ECoupons, with an empty selected list bound to view.SelectedECoupons. A typed or scanned
 * code reaches OnSubmitInputFunc. That method finds the coupon by barCode and refuses codes
 * already in HashSelectedECoupons. It then validates the coupon through GetPayModeAttribute and,
 * if the amount is positive, calls SelectedECouponCode. SelectedECouponCode turns the coupon's
 * properties into a PledgeInputControl for AnalogListViewSelectedEvent. UpdateSelectedECoupons,
 * run on confirm or after a failure dialog, splits the source list by barCode into selected and
 * remaining rows.
 */
using BEA01.Iservices;
using BEA01.Common;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;
using BEA01.Models;
using BEA01.Views;
using BN_Base;
using BN_Base.Commands;
using BN_Base.ViewModels;
using Newtonsoft.Json;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using MessageBoxDlg;

namespace BEA01.ViewModels.ECoupons
{
    public partial class ECouponsViewModel : BaseViewModel
    {
        #region 优惠券列表
        /// <summary>
        /// Coupons still available to pick; the constructor writes the backing field directly and
        /// binds ItemsSource itself, while UpdateSelectedECoupons goes through the setter.
        /// </summary>
        private ObservableCollection<ECouponDetailViewModel> _sourceECoupons;
        public ObservableCollection<ECouponDetailViewModel> SourceECoupons
        {
            get { return _sourceECoupons; }
            set { SetValue(ref _sourceECoupons, value); }
        }
        #endregion

        #region 已领优惠券列表
        /// <summary>
        /// Rebuilt from HashSelectedECoupons' values each time UpdateSelectedECoupons runs.
        /// </summary>
        private ObservableCollection<ECouponDetailViewModel> _sourceSelectedECoupons;
        public ObservableCollection<ECouponDetailViewModel> SourceSelectedECoupons
        {
            get { return _sourceSelectedECoupons; }
            set { SetValue(ref _sourceSelectedECoupons, value); }
        }
        #endregion

        #region 用户选中的优惠券
        private ECouponDetailViewModel _selectECoupon;
        public ECouponDetailViewModel SelectECoupon
        {
            get { return _selectECoupon; }
            set { SetValue(ref _selectECoupon, value); }
        }
        #endregion

        #region 当前输入的优惠券编码
        /// <summary>
        /// Bound input text, also set by ScanCouponCode; it is matched against barCode and becomes
        /// the pledge title.
        /// </summary>
        private string _inputTicketCode;
        public string InputTicketCode
        {
            get { return _inputTicketCode; }
            set { SetValue(ref _inputTicketCode, value); }
        }
        #endregion

        #region 所有选中的优惠券列表
        /// <summary>
        /// Keyed by ticket code for the already-selected check; UpdateSelectedECoupons compares its
        /// values by barCode.
        /// </summary>
        private Dictionary<string, ECouponDetailViewModel> _hashSelectedECoupons;
        public Dictionary<string, ECouponDetailViewModel> HashSelectedECoupons
        {
            get { return _hashSelectedECoupons; }
            set { SetValue(ref _hashSelectedECoupons, value); }
        }
        #endregion

        #region View层
        private ECouponsView _view;
        public ECouponsView view
        {
            get { return _view; }
            set { SetValue(ref _view, value); }
        }
        #endregion

        #region 请求参数
        /// <summary>
        /// _req is only tested for null; _paymethodId filters the coupon query and becomes the
        /// pledge's receiveContext.
        /// </summary>
        private Dictionary<string, object> _req;
        private string _paymethodId;
        #endregion

        #region Service
        private IBEA01Service _bea01Service;
        private IBEA01Service bea01Service
        {
            get { return _bea01Service; }
            set { SetValue(ref _bea01Service, value); }
        }
        #endregion

        #region 卡券列表
        private object _eCoupons;
        public object payList
        {
            get { return _eCoupons; }
            set { SetValue(ref _eCoupons, value); }
        }
        #endregion

        #region 输入完成回车事件
        #region OnSubmitInput
        private DelegateCommand _onSubmitInputCommand;
        public DelegateCommand OnSubmitInputCommand
        {
            get { return _onSubmitInputCommand; }
            set { SetValue(ref _onSubmitInputCommand, value); }
        }
        #endregion
        #endregion

        #region 确认选择后触发的事件
        #region OnClickSubmit
        private DelegateCommand _onClickSubmitCommand;
        public DelegateCommand OnClickSubmitCommand
        {
            get { return _onClickSubmitCommand; }
            set { SetValue(ref _onClickSubmitCommand, value); }
        }
        #endregion
        #endregion

        #region 构造方法
        /// <summary>
        /// Focuses the input first so a scanner or keyboard can type into it immediately; the
        /// service is created before the coupon query that uses it.
        /// </summary>
        public ECouponsViewModel(ECouponsView view, Dictionary<string, object> req, string paymethodId, object payList = null)
        {
            this.payList = payList;
            this.view = view;
            this._req = req;
            this._paymethodId = paymethodId;
            this.view.tbInput.Focus();
            this.bea01Service = new BEA01Service();
            List<ECouponDetailViewModel> eCoupons = new List<ECouponDetailViewModel>();
            HashSelectedECoupons = new Dictionary<string, ECouponDetailViewModel>();
            this._sourceECoupons = new ObservableCollection<ECouponDetailViewModel>();
            // With a null req, or when the reply or its data is null, both lists stay empty and no
            // ItemsSource is assigned here.
            if (req != null)
            {
                //请求用电子券接口
                ReqLargessInfo rLI = new ReqLargessInfo();
                rLI.paymethodIds = new List<string>();
                // A null or empty paymethodId sends an empty id list rather than one holding an
                // empty string.
                if(!string.IsNullOrEmpty(paymethodId)) rLI.paymethodIds.Add(paymethodId);
                rLI.posCode = ConfigParam.GetValue("book_start_poscode");
                rLI.date = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                rLI.shopCode = ConfigParam.GetValue("book_start_shopcode");
                rLI.accountName = "ECoupons";
                // GetLargessInfo returns its result directly, so the constructor waits for it
                // before the commands are created.
                ResLargessInfo r2 = bea01Service.GetLargessInfo(rLI);
                if(r2 != null && r2.data != null)
                {
                    // Serializing and deserializing the ecoupons turns each entry into a JSON
                    // object, which the JObject cast below relies on.
                    List<dynamic> coupons = JSONHelper.DeserializeObject<List<dynamic>>(JSONHelper.SerializeObject(r2.data.ecoupons));
                    foreach (dynamic item in coupons)
                    {
                        Dictionary<string, object> detail = new Dictionary<string, object>();
                        // A null entry still adds a row, built from an empty dictionary.
                        if(item != null)
                        {
                            foreach (Newtonsoft.Json.Linq.JProperty propertyInfo in ((Newtonsoft.Json.Linq.JObject)item).Properties())
                            {
                                // Scalar JSON values become plain CLR values such as string or
                                // long.
                                detail.Add(propertyInfo.Name, propertyInfo.Value.ToObject<object>());
                            }
                        }
                        eCoupons.Add(new ECouponDetailViewModel(null, detail));
                    }

                    // The selection starts empty on every load.
                    this.HashSelectedECoupons.Clear();
                    this.SourceSelectedECoupons = new ObservableCollection<ECouponDetailViewModel>(this.HashSelectedECoupons.Values);
                    view.SelectedECoupons.ItemsSource = this.SourceSelectedECoupons;
                    view.chkAll.DataContext = true;
                    this._sourceECoupons = new ObservableCollection<ECouponDetailViewModel>(eCoupons);
                    view.ECoupons.ItemsSource = _sourceECoupons;
                }
            }

            this.OnSubmitInputCommand = new DelegateCommand(this.OnSubmitInputFunc);
            this.OnClickSubmitCommand = new DelegateCommand(this.OnClickSubmitFunc);
        }
        #endregion

        #region 事件及方法
        /// <summary>
        /// 名称：更新选中的优惠券列表
        /// 日期：2017/12/27
        /// 功能：所属优惠券
        /// </summary>
        public void UpdateSelectedECoupons()
        {
            // Example: with source A, B and C and B in the hash, the selected list becomes [B]
            // with B checked, and the source becomes [A, C].
            List<ECouponDetailViewModel> list = new List<ECouponDetailViewModel>(this.HashSelectedECoupons.Values);
            List<ECouponDetailViewModel> ECoupons = new List<ECouponDetailViewModel>();
            foreach (var item in this.SourceECoupons)
            {
                var test = list.Find(d => d.modle.barCode == item.modle.barCode);
                if (test == null)
                    ECoupons.Add(item);
            }
            this.SourceSelectedECoupons = new ObservableCollection<ECouponDetailViewModel>(list);
            // Only the first selected row is forced to checked; the others keep their own flag.
            if (this.SourceSelectedECoupons.Count > 0)
                this.SourceSelectedECoupons[0].IsChecked = true;
            this.view.SelectedECoupons.ItemsSource = this.SourceSelectedECoupons;

            this.SourceECoupons = new ObservableCollection<ECouponDetailViewModel>(ECoupons);
            this.view.ECoupons.ItemsSource = this.SourceECoupons;
        }
        /// <summary>
        /// 名称：扫描页面获取的优惠券编号
        /// 日期：2017/12/27
        /// 功能：写入优惠券编码
        /// </summary>
        /// <param name="code">收到的消息的内容</param>
        public void ScanCouponCode(string code)
        {
            // The code is treated as if typed and confirmed with Enter: a synthesized KeyDown for
            // Enter, with timestamp 0, goes straight to the view's tbInput_KeyDown.
            this.InputTicketCode = code;
            view.tbInput.Focus();
            ///模拟输入回车
            KeyEventArgs e = new KeyEventArgs(Keyboard.PrimaryDevice, PresentationSource.FromVisual(view.tbInput), 0, Key.Enter);
            e.RoutedEvent = UIElement.KeyDownEvent;
            view.tbInput_KeyDown(new object(), e);
        }
        /// <summary>
        /// 名称：更新选择优惠券编码
        /// 日期：2017/12/27
        /// 功能：优惠券列表所选的
        /// </summary>
        /// <param name="d">优惠券编号</param>
        private void SelectedECouponCode(string d, int e)
        {
            // Any exception, including one thrown on the service call, opens the
            // communication-fault dialog, and closing that dialog runs UpdateSelectedECoupons.
            try
            {
                // Snapshot of the selected coupons, used to take the amount entered for a coupon
                // that was already picked.
                List<ECouponDetailViewModel> list = new List<ECouponDetailViewModel>(this.HashSelectedECoupons.Values);
                IDictionary<string, object> data = new ExpandoObject();
                this.SourceECoupons.ToList().ForEach(c =>
                {
                    // Only the row whose barCode equals the code contributes; if two rows share
                    // it, the second Add throws on the duplicate property name and control passes
                    // to the catch.
                    if (!c.modle.barCode.Equals(d))
                        return;
                    // Every public property of the coupon's modle is copied by name through
                    // reflection.
                    foreach (PropertyInfo propertyInfo in (c.modle as object).GetType().GetProperties())
                    {
                        data.Add(propertyInfo.Name, propertyInfo.GetValue(c.modle, null));
                    }
                    list.ForEach(cc =>
                    {
                        if (c.modle.barCode.Equals(cc.modle.barCode))
                        {
                            foreach (PropertyInfo propertyInfo in (cc.modle as object).GetType().GetProperties())
                            {
                                // Only a non-null amt from the selected copy overrides the source
                                // value.
                                if ((propertyInfo.Name.Equals("amt")) && propertyInfo.GetValue(cc.modle, null) != null
                                )
                                    data[propertyInfo.Name] = propertyInfo.GetValue(cc.modle, null);
                            }
                        }
                    });
                });
                // Copies the expando's entries into a plain dictionary and round-trips it through
                // JSON, so motionData receives JSON-typed values.
                Dictionary<string, object> ss = new Dictionary<string, object>();
                foreach (var item in data)
                {
                    ss.Add(item.Key, item.Value);
                }
                Dictionary<string, object> list1 = JSONHelper.DeserializeObject<Dictionary<string, object>>(JSONHelper.SerializeObject(ss));

                // The pledge control carries the typed code as title, the payment method id, the
                // coupon data and the caller's type index, which OnSubmitInputFunc passes as 0.
                PledgeInputControl pledgeInput = new PledgeInputControl();
                pledgeInput.pledgeTitle = this._inputTicketCode;
                pledgeInput.receiveContext = this._paymethodId;
                pledgeInput.motionData = list1;
                pledgeInput.formQueryFields = new Dictionary<string, object>();
                pledgeInput.pledgeType = 1;
                pledgeInput.typeIndex = e;
                pledgeInput.rowIndex = "0";
                pledgeInput.thisControl = view.pledgeInput;
                pledgeInput.path = "pack://application:,,,/Styles/images/click_arrow.png";
                ///模拟点击事件
                this.bea01Service.AnalogListViewSelectedEvent(pledgeInput);

                // The input is cleared only after the hand-off succeeds.
                this.view.tbInput.Text = "";
            }
            catch (Exception ex)
            {
                // Dispatcher.Invoke shows the dialog on the view's UI thread.
                this.view.Dispatcher.Invoke((Action)(() =>
                {
                    BN_Base.ViewModels.MessageDialogViewModel mDialogVM = new BN_Base.ViewModels.MessageDialogViewModel("提示：", "通讯故障，请稍后重试！", null, new MessageDialogButtonsType(MessageDialogButtonsEnum.Info));
                    this.view.DialogViewer.DialogContent = new MessageDialogView(mDialogVM);
                    (this.view.DialogViewer.DialogContent as MessageDialogView).Title = "提示";
                    this.view.DialogViewer.IsDialogOpen = true;
                    this.view.DialogViewer.DialogClosing += new MaterialDesignThemes.Wpf.DialogClosingEventHandler((sender, curOpr) => this.UpdateSelectedECoupons());
                    return;
                }));
            }
        }
        /// <summary>
        /// 名称：输入完成
        /// 日期：2017/12/27
        /// 功能：输入完成回车事件
        /// </summary>
        public void OnSubmitInputFunc(object obj)
        {
            // A null or empty code is refused before any lookup.
            if (this.InputTicketCode == null || string.IsNullOrEmpty(this.InputTicketCode))
            {
                this.ShowErrMsg("请先输入优惠券编码");
                return;
            }
            else
            {
                bool flag = false;
                // A return inside this lambda only ends the current row's iteration; flag records
                // whether any source row matched the code.
                this.SourceECoupons.ToList().ForEach(c =>
                {
                    if (c.modle.barCode.Equals(this.InputTicketCode))
                    {
                        flag = true;
                        if (!this.HashSelectedECoupons.ContainsKey(this.InputTicketCode))
                        {
                            // Validation request for the matched coupon: its payment method id and
                            // code, amount, barcode as card number and stageId as actNo, with
                            // allowUseExceed false.
                            var req = new Dictionary<string, object> {
                                { "allowUseExceed" , false },
                                { "paymethodId" , c.modle.paymethodId },
                                { "paymethodCode" , BEA01.Model.PAYCODES[c.modle.paymethodId] },
                                { "amount" , c.modle.amt },
                                { "cardNo" , c.modle.barCode },
                                { "refundOriRrn" , "" },
                                { "actNo" , c.modle.stageId }
                            };
                            #region 校验优惠券是否可用
                            try
                            {
                                var testBea01Service = new BEA01Service();
                                var motionData = testBea01Service.GetPayModeAttribute(req);

                                // A positive amount means the coupon can be used and it is
                                // selected; zero or less shows the wrong-code message and clears
                                // the input on close.
                                if (motionData.data.amount > 0)
                                {
                                    flag = true;
                                    //选中该券
                                    this.SelectedECouponCode(this.InputTicketCode, 0);
                                }
                                else
                                {
                                    MessageDialogViewModel dialogVM = new MessageDialogViewModel("提示：", "您输入的编码有误！", null, new MessageDialogButtonsType(MessageDialogButtonsEnum.Info));
                                    MessageDialogView mDialgo = new MessageDialogView(dialogVM);
                                    mDialgo.Title = "提示";
                                    this.view.DialogViewer.DialogContent = mDialgo;
                                    this.view.DialogViewer.IsDialogOpen = true;
                                    this.view.DialogViewer.DialogClosing += new MaterialDesignThemes.Wpf.DialogClosingEventHandler((e, curOpr) =>
                                    {
                                        this.view.tbInput.Text = "";
                                        this.view.tbInput.Focus();
                                    });
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed validation call shows a modal window owned by this view
                                // rather than a DialogHost dialog.
                                WindowConfirmMessageVM vm = new WindowConfirmMessageVM("提示：", "通讯故障，请稍后重试！", MessageDialogButtonsEnum.Info);
                                WindowConfirmMessageView w = new WindowConfirmMessageView(vm);
                                w.Topmost = true;
                                w.Owner = Window.GetWindow(this.view);
                                w.ShowDialog();
                            }
                            #endregion
                            return;
                        }
                        else
                        {
                            // Codes already keyed in HashSelectedECoupons are not validated again.
                            this.ShowErrMsg("优惠券已选，请直接选择!");
                            return;
                        }
                    }
                });
                // No source row had this barCode.
                if (!flag)
                {
                    this.ShowErrMsg("请输入优惠券编码");
                    return;
                }
            }
        }
        /// <summary>
        /// 名称：选点击确认
        /// 日期：2017/12/27
        /// </summary>
        public void OnClickSubmitFunc(object obj)
        {
            // Confirming only rebuilds both lists from the current selection.
            this.UpdateSelectedECoupons();
        }
        /// <summary>
        /// 名称：错误消息
        /// 日期：2017/12/27
        /// 功能：错误提示
        /// </summary>
        public void ShowErrMsg(string msg)
        {
            MessageDialogView mDialgo = new MessageDialogView();
            MessageDialogViewModel dialogVM =
                    new MessageDialogViewModel
                    (
                    "提示：",
                    msg,
                    null,
                    new MessageDialogButtonsType(MessageDialogButtonsEnum.Info)
                    );
            mDialgo = new MessageDialogView(dialogVM);
            mDialgo.Title = "提示";
            // The close handler is attached before the dialog opens, so the input is cleared and
            // refocused whenever the operator dismisses the message.
            view.DialogViewer.DialogContent = mDialgo;
            view.DialogViewer.DialogClosing += new MaterialDesignThemes.Wpf.DialogClosingEventHandler((e, curOpr) =>
            {
                this.view.tbInput.Text = "";
                this.view.tbInput.Focus();
            });
            view.DialogViewer.IsDialogOpen = true;
        }
        #endregion
    }
}

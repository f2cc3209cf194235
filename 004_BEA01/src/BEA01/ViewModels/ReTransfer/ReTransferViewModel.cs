/*
 * Backs a screen where a hand card code is typed in, its bills are looked up, and checked items
 * are submitted as a request. The Enter command passes the input to the service. It turns the JSON
 * reply into card view models, links each item back to its card, and swaps in a new SourceHandBill
 * collection. The submit command reads that collection and keeps only the checked items of checked
 * cards. It builds a keyed request from them and sends it through the same service. Errors on
 * either path are shown in a modal dialog, and the constructor must run InitControls before either
 * command is usable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using BEA01.Iservices;
using BEA01.Models;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using Newtonsoft.Json;

namespace BEA01.ViewModels.ReTransfer
{
    /// <summary>
    /// 订单退签ViewModel
    /// </summary>
    public class ReTransferViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the cards from the latest lookup. It is replaced with a new collection, not edited
        /// in place, and it is the only source submission reads from.
        /// </summary>
        private ObservableCollection<CardBillDetaiViewModel> _sourceHandBill;
        /// <summary>
        /// 数据绑定显示手持
        /// </summary>
        public ObservableCollection<CardBillDetaiViewModel> SourceHandBill
        {
            get { return _sourceHandBill; }
            set
            {
                _sourceHandBill = value;
            }
        }
        private string _inputHandCard;
        /// <summary>
        /// 输入框中的手持
        /// </summary>
        public string InputHandCard
        {
            get
            {
                return _inputHandCard;
            }
            set
            {
                _inputHandCard = value;
            }
        }

        /// <summary>
        /// Starts as true before any lookup has run.
        /// </summary>
        private bool _isShowProgress = true;
        /// <summary>
        /// 是否显示进度条
        /// </summary>
        public bool IsShowProgress
        {
            get { return _isShowProgress; }
            set
            {
                _isShowProgress = value;
            }
        }

        private object _progressDialog;
        /// <summary>
        /// 进度条控件
        /// </summary>
        public object ProgressDialog
        {
            get { return _progressDialog; }
            set
            {
                this._progressDialog = value;
            }
        }

        private bool _isInRoomMode;
        /// <summary>
        /// 是否为机房模式
        /// </summary>
        public bool IsInRoomMode
        {
            get { return _isInRoomMode; }
            set
            {
                _isInRoomMode = value;
            }
        }
        private string _inputToolTip;
        /// <summary>
        /// 输入框提示
        /// </summary>
        public string InputToolTip
        {
            get
            {
                return _inputToolTip;
            }
            set
            {
                _inputToolTip = value;
            }
        }

        private string _isVisRoomMode;
        /// <summary>
        /// 机房模式下才显示重量，金额
        /// </summary>
        public string IsVisRoomMode
        {
            get { return _isVisRoomMode; }
            set
            {
                _isVisRoomMode = value;
            }
        }
        private DelegateCommand _onListenEnterCommand;

        /// <summary>
        /// 查询手持Command
        /// </summary>
        public DelegateCommand OnListenEnterCommand
        {
            get { return _onListenEnterCommand; }
            set
            {
                this._onListenEnterCommand = value;
            }
        }

        private DelegateCommand _onClickSubmitCommand;

        /// <summary>
        /// 提交按钮Click事件
        /// </summary>
        public DelegateCommand OnClickSubmitCommand
        {
            get { return _onClickSubmitCommand; }
            set { _onClickSubmitCommand = value; }
        }

        private ReTransferView _view;
        /// <summary>
        /// 主界面
        /// </summary>
        public ReTransferView view
        {
            get { return _view; }
            set
            {
                this._view = value;
            }
        }

        private IBEA01Service _bea01Service;
        public IBEA01Service bea01Service
        {
            get { return _bea01Service; }
            set
            {
                _bea01Service = value;
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReTransferViewModel(ReTransferView view)
        {
            // The view is stored and the service created before InitControls, so both exist by the
            // time the commands can fire.
            this.view = view;
            this.bea01Service = new BEA01.Iservices.BEA01Service.BEA01Service();
            // Leaves SourceHandBill as an empty collection rather than null, which the LINQ query
            // in OnClickSubmit depends on.
            InitControls();
        }

        /// <summary>
        /// 回车
        /// </summary>
        /// <param name="d"></param>
        private async void OnListenEnter(object d)
        {
            // Blank or whitespace input does nothing at all, and the cards already shown stay in
            // place.
            if (!string.IsNullOrWhiteSpace(this.InputHandCard))
            {
                //调API方法,根据退签类型获取手持数据
                var data = await this.bea01Service.GetReTransferInfo<string>(this.InputHandCard);
                // A null reply shows the error and empties the list, so cards from an earlier
                // lookup are not left on screen.
                if (null == data)
                {
                    this.ShowErrMsg("查询不到该手持");
                    //手持数据源置空
                    this.SourceHandBill = new ObservableCollection<CardBillDetaiViewModel>();
                    return;
                }
                // The reply is parsed as a JSON array of cards. A null or empty result is handled
                // the same way as no reply.
                List<CardBillDetaiViewModel> handBills = ExecuteUtils.JsonToObj<List<CardBillDetaiViewModel>>(data);

                if (null == handBills || 0 == handBills.Count)
                {
                    this.ShowErrMsg("查询不到该手持");
                    //手持数据源置空
                    this.SourceHandBill = new ObservableCollection<CardBillDetaiViewModel>();
                    return;
                }

                //项目勾选时计入所属手牌
                foreach (var bill in handBills)
                {
                    foreach (var item in bill.SourceBillItem)
                    {
                        // Each item gets a link to its own card before the collection is
                        // published, so every item is linked by the time the view binds to it.
                        item.viewModel = bill;
                    }
                }
                // Replaces the previous collection rather than adding to it.
                this.SourceHandBill = new ObservableCollection<CardBillDetaiViewModel>(handBills);
            }
        }

        /// <summary>
        /// 提交退签
        /// </summary>
        /// <param name="d"></param>
        private async void OnClickSubmit(object d)
        {
            try
            {
                //检查界面参数
                if (!this.CheckPage(d))
                {
                    return;
                }
                //勾选的手牌中勾选的项目
                var items = this.SourceHandBill.Where(b => b.IsCardChecked && b.SourceBillItem != null).SelectMany(b => b.SourceBillItem).Where(i => i.ItemChecked).Select(i => i.model).ToList();
                // OrderId comes from the first selected item. If nothing is selected,
                // FirstOrDefault gives null and the item list is empty. The reason content is
                // always sent as null.
                var tmpData = new Dictionary<string, object>()
                {
                    { Function01.ReTransferApply.OrderId, items.Select(i => i.orderId).FirstOrDefault() },
                    { Function01.ReTransferApply.ItemList, items },
                    { Function01.ReTransferApply.OrderType,  GloConst.ClientConfig.OrderType},
                    { Function01.ReTransferApply.ReTransferReasonContent,  null},
                };
                // A null reply counts as failure. A non-null reply ends the method without any
                // further step.
                var data = await this.bea01Service.saveApply(tmpData);
                if (null == data)
                {
                    this.ShowErrMsg("保存退签申请失败！");
                    return;
                }

            }
            catch (Exception ex)
            {
                // Exceptions from item selection or from the service call are caught here, and the
                // exception message is added after the fixed text.
                this.ShowErrMsg("保存退签申请失败！" + ex.Message);
                return;
            }
        }

        /// <summary>
        /// Returns true for any argument, so submission always moves on to collecting items.
        /// </summary>
        private bool CheckPage(object d)
        {


            return true;
        }

        /// <summary>
        /// 显示错误消息
        /// </summary>
        /// <param name="msg"></param>
        private void ShowErrMsg(string msg)
        {
            // The dialog is modal, so the calling handler waits until the user closes it.
            CommonDialog dialog = new CommonDialog(DialogIcon.Error, msg);
            dialog.ShowDialog();
            return;
        }

        /// <summary>
        /// 初始化views
        /// </summary>
        private void InitControls()
        {
            // The commands are linked to their handlers, so XAML bindings reach OnListenEnter and
            // OnClickSubmit through these properties.
            this.OnListenEnterCommand = new DelegateCommand(OnListenEnter);
            this.OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);
            //创建handBill缓存
            this.SourceHandBill = new ObservableCollection<CardBillDetaiViewModel>();
        }
    }
}

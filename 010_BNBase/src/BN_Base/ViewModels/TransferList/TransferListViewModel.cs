/*
 * Drives a transfer-history search screen. The constructor keeps the owning view, creates the
 * service, binds an empty result list, wires the operator-picker and query commands, and resets
 * every filter to an empty string. Picking an operator opens a modal staff search and copies the
 * chosen number and name back. Querying sends the five filter values to GetTransferList and
 * refills the result list in place. Of the filters, only OperatorName notifies the view when code
 * changes it.
 */
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.Model;
using BN_Base.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;

using BN_Base.IServices.BNBaseService;

namespace BN_Base.ViewModels.TransferList
{
    public class TransferListViewModel : BaseViewModel
    {
        /// <summary>
        /// This is refilled in place rather than replaced, because its setter raises no change
        /// notification that a binding could follow.
        /// </summary>
        private ObservableCollection<TransferHisModel> sourceTest;
        private string startDate;
        private string endDate;
        /// <summary>
        /// This holds the staff number chosen in the picker and is what the query sends.
        /// OperatorName is only the text shown for it.
        /// </summary>
        private string operId;
        private string operatorName;
        private string inCardNo;
        private string outCardNo;
        private TransferListView currentView;
        private IBNBaseService baseService;
        private DelegateCommand selectOperatorCommand;
        private DelegateCommand clickSubmitCommand;

        public ObservableCollection<TransferHisModel> SourceTest
        {
            get { return this.sourceTest; }
            set { this.sourceTest = value; }
        }

        public string StartDate
        {
            get { return this.startDate; }
            set
            {
                this.startDate = value;
            }
        }

        public string EndDate
        {
            get { return this.endDate; }
            set
            {
                this.endDate = value;
            }
        }

        public string OperId
        {
            get
            {
                return this.operId;
            }
            set
            {
                this.operId = value;
            }
        }

        public string OperatorName
        {
            get { return this.operatorName; }
            set
            {
                this.operatorName = value;
                // The notification is needed because BtnSelectOperatorClick sets this from code
                // after the dialog closes.
                RaisePropertyChanged(nameof(OperatorName));
            }
        }

        public string InCardNo
        {
            get { return this.inCardNo; }
            set
            {
                this.inCardNo = value;
            }
        }

        public string OutCardNo
        {
            get { return this.outCardNo; }
            set
            {
                this.outCardNo = value;
            }
        }

        public TransferListView view
        {
            get { return this.currentView; }
            set { this.currentView = value; }
        }

        public IBNBaseService bnService
        {
            get { return this.baseService; }
            set { this.baseService = value; }
        }

        public DelegateCommand OnSelectOperatorCommand
        {
            get { return this.selectOperatorCommand; }
            set { this.selectOperatorCommand = value; }
        }

        public DelegateCommand OnClickSubmitCommand
        {
            get { return this.clickSubmitCommand; }
            set { this.clickSubmitCommand = value; }
        }

        public TransferListViewModel(TransferListView view)
        {
            // The view is kept so it can own the operator dialog.
            this.view = view;

            bnService = new BNBaseService();
            //转账记录绑定一个空的数据列表
            SourceTest = new ObservableCollection<TransferHisModel>();

            //按钮事件
            OnSelectOperatorCommand = new DelegateCommand(BtnSelectOperatorClick);

            // Both handlers accept the command parameter but ignore it.
            OnClickSubmitCommand = new DelegateCommand(BtnClickSubmitMethod);

            //初始化界面数据
            Init();
        }

        private void Init()
        {
            StartDate = "";
            EndDate = "";
            OperId = "";
            OperatorName = "";
            InCardNo = "";
            OutCardNo = "";
        }

        /// <summary>
        /// 选择操作员方法
        /// </summary>
        /// <param name="d"></param>
        private void BtnSelectOperatorClick(object d)
        {
            // The current OperId is passed to the dialog. Making the view its Owner ties the modal
            // dialog to this window.
            var staffView = new StaffSearchView("选择操作员", OperId) { Owner = view };
            // ShowDialog returns a nullable bool, and only true (a confirmed choice) updates the
            // selection. Cancelling or closing keeps the previous operator.
            if (staffView.ShowDialog() == true)
            {
                OperId = staffView.staffNo;
                OperatorName = staffView.staffName;
            }
        }

        /// <summary>
        /// 查询方法
        /// </summary>
        /// <param name="d"></param>
        private async void BtnClickSubmitMethod(object d)
        {
            // The anonymous object's property names (startDate, endDate, operId, inCardNo,
            // outCardNo) are what the service receives. The values are whatever the fields hold at
            // click time, for example "" for an untouched card number.
            List<TransferHisModel> model = await bnService.GetTransferList(new { startDate = StartDate, endDate = EndDate, operId = OperId, inCardNo = InCardNo, outCardNo = OutCardNo });

            // Clearing happens only after the await, so the old rows stay visible while the
            // request is pending. If three rows come back, they replace all earlier rows.
            SourceTest.Clear();
            foreach (TransferHisModel item in model)
            {
                SourceTest.Add(item);
            }
        }

        /// <summary>
        /// 错误提示消息
        /// </summary>
        /// <param name="msg"></param>
        private void ShowErrMsg(string msg)
        {
        }

        /// <summary>
        /// 存储时间方法
        /// </summary>
        private void SaveConnectTimeToFile()
        {
        }
    }
}

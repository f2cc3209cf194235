/*
 * Drives a member record search screen where the view binds the filter fields and the query
 * command checks them before calling OnGetHttpSell. OnGetHttpSell fetches sale records or refund
 * records, depending on SelectRecordType, and wraps each one in a MemberSaleListDetail for
 * SourceSaleList. Refund results are turned into SaleListModel rows with RecordType 1 and numbered
 * RecordIds, so both kinds share one list and one menu builder. Operator and staff filters are
 * filled through modal selection dialogs. Reprint, refund and card-return actions load data from
 * the service and then open further windows. Each service call sits between OpenLoading and a
 * CloseLoading in finally, with exceptions shown through CommonHelper.
 */
using BN_Base;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using MemberCtrl.Dto.Reprint;
using MemberCtrl.IServices;
using MemberCtrl.Models;
using MemberCtrl.Views;
using MemberCtrl.Views.Pop;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MemberService = MemberCtrl.IServices.MemberService.MemberService;

namespace MemberCtrl.ViewModels
{
    public class MemberSaleListViewModel : BaseViewModel
    {
        #region private field

        private string recordNo;
        private string memberNo;
        private string memberName;
        private string memberPhone;
        private int selectRecordType;
        private ObservableCollection<MemberSaleListDetail> sourceSaleList;
        private string startTime;
        private string endTime;
        private string operId;
        private string operName;
        private string staffId;
        private string staffName;

        #endregion private field

        #region private instance

        /// <summary>
        /// Builds a new MemberService on every read, so the two calls in RefundMemberMoney use
        /// separate instances.
        /// </summary>
        private IMemberService _IMemberService
        {
            get
            {
                return new MemberService();
            }
        }

        #endregion private instance

        #region public key

        public string RecordNo
        {
            get { return recordNo; }
            set
            {
                recordNo = value;
                this.OnPropertyChanged();
            }
        }

        public string MemberNo
        {
            get { return memberNo; }
            set
            {
                memberNo = value;
                this.OnPropertyChanged();
            }
        }

        public string MemberName
        {
            get { return memberName; }
            set
            {
                memberName = value;
                this.OnPropertyChanged();
            }
        }

        public string MemberPhone
        {
            get { return memberPhone; }
            set
            {
                memberPhone = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 0 runs the sale query in OnGetHttpSell; any other value runs the refund query.
        /// </summary>
        public int SelectRecordType
        {
            get { return selectRecordType; }
            set
            {
                selectRecordType = value;
                this.OnPropertyChanged();
            }
        }

        public ObservableCollection<MemberSaleListDetail> SourceSaleList
        {
            get { return sourceSaleList; }
            set
            {
                sourceSaleList = value;
                this.OnPropertyChanged();
            }
        }

        public string StartTime
        {
            get { return startTime; }
            set { startTime = value; this.OnPropertyChanged(); }
        }

        public string EndTime
        {
            get { return endTime; }
            set { endTime = value; this.OnPropertyChanged(); }
        }

        public string OperId
        {
            get { return operId; }
            set { operId = value; this.OnPropertyChanged(); }
        }

        public string OperName
        {
            get { return operName; }
            set { operName = value; this.OnPropertyChanged(); }
        }

        public string StaffId
        {
            get { return staffId; }
            set { staffId = value; this.OnPropertyChanged(); }
        }

        public string StaffName
        {
            get { return staffName; }
            set { staffName = value; this.OnPropertyChanged(); }
        }

        #endregion public key

        #region DelegateCommand

        /// <summary>
        /// 点击查询
        /// </summary>
        public DelegateCommand OnClickSubmitCommand { get; set; }

        /// <summary>
        /// 选择操作员
        /// </summary>
        public DelegateCommand OnSelectOperCommand { get; set; }

        /// <summary>
        /// 选择营业员
        /// </summary>
        public DelegateCommand OnSelectStaffCommand { get; set; }

        #endregion

        #region CentralControl

        /// <summary>
        /// Used to tick the operator or staff radio button and to reach the dispatcher and member
        /// number box.
        /// </summary>
        public MemberSaleListView view { get; set; }

        #endregion

        #region C&D

        public MemberSaleListViewModel(MemberSaleListView view)
        {
            this.view = view;
            // The start defaults to today's date with no time part, so it means midnight; the end
            // defaults to the current moment with seconds.
            StartTime = DateTime.Now.Date.ToString("yyyy-MM-dd");
            EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // GetSellQuery is a local function declared further down, and C# allows a reference to
            // it before its declaration.
            OnClickSubmitCommand = new DelegateCommand(GetSellQuery);
            OnSelectOperCommand = new DelegateCommand(OnSelectOper);
            OnSelectStaffCommand = new DelegateCommand(OnSelectStaff);
            // These assign the backing fields directly, so no property change is raised for the
            // starting empty ids.
            operId = "";
            staffId = "";

            //点击查询
            async void GetSellQuery(object d)
            {
                // GetSellQuery is async void, so the try/catch is the only place its exceptions
                // are handled and shown.
                try
                {
                    // At least one of the six text filters must be filled; a date range alone is
                    // not enough.
                    if (IsEmpty(MemberNo) && IsEmpty(MemberPhone) && IsEmpty(memberName) &&
                        IsEmpty(RecordNo) && IsEmpty(StaffId) && IsEmpty(OperId))
                    {
                        await CommonHelper.Instance.OpenErrMsg("请至少输入一个查询条件");
                        return;
                    }
                    // CheckChineseAndNum returns true for an invalid number: "1234567" and "12a"
                    // are rejected, while an empty member number passes.
                    if (CheckChineseAndNum(MemberNo))
                    {
                        await CommonHelper.Instance.OpenErrMsg("会员号为0-9，长度最大为6位");
                        return;
                    }
                    // Not awaited; OnGetHttpSell handles its own errors and loading indicator.
                    OnGetHttpSell();
                }
                catch (Exception ex)
                {
                    await CommonHelper.Instance.OpenErrMsg(ex.Message);
                }
            }
        }

        #endregion

        #region Methods

        private async void OnGetHttpSell()
        {
            try
            {
                // Opened before the branch; the finally block closes it whether the call succeeds
                // or throws.
                CommonHelper.Instance.OpenLoading();
                if (selectRecordType == 0)
                {
                    // Each date is passed twice, once normalised through Convert.ToDateTime (a
                    // "yyyy-MM-dd" start becomes that date with " 00:00:00") and once raw. Text
                    // that cannot be parsed throws and ends in the catch below.
                    IEnumerable<SaleListModel> result = await _IMemberService.GetMemberSaleList(this.recordNo, this.memberNo, (IsEmpty(this.startTime) ? "" : Convert.ToDateTime(this.startTime).ToString("yyyy-MM-dd HH:mm:ss")), (IsEmpty(this.endTime) ? "" : Convert.ToDateTime(this.endTime).ToString("yyyy-MM-dd HH:mm:ss")), this.memberName, this.memberPhone, (IsEmpty(this.startTime) ? "" : this.startTime), (IsEmpty(this.endTime) ? "" : this.endTime), OperId, StaffId);
                    List<MemberSaleListDetail> saleListDetail = new List<MemberSaleListDetail>();
                    foreach (SaleListModel item in result)
                    {
                        // Rows whose member number fails the six-digit check are kept, with the
                        // number blanked.
                        if (CheckChineseAndNum(item.MemberNo))
                        {
                            item.MemberNo = "";
                        }
                        saleListDetail.Add(new MemberSaleListDetail(this, item));
                    }
                    // A new collection replaces the old one, so the grid gets one property change
                    // instead of per-item events.
                    SourceSaleList = new ObservableCollection<MemberSaleListDetail>(saleListDetail);
                }
                else
                {
                    IEnumerable<RefundListModel> result = await _IMemberService.GetMemberDealList(this.recordNo, this.memberNo, (IsEmpty(this.startTime) ? "" : Convert.ToDateTime(this.startTime).ToString("yyyy-MM-dd HH:mm:ss")), (IsEmpty(this.endTime) ? "" : Convert.ToDateTime(this.endTime).ToString("yyyy-MM-dd HH:mm:ss")), this.memberName, this.memberPhone, (IsEmpty(this.startTime) ? "" : this.startTime), (IsEmpty(this.endTime) ? "" : this.endTime), OperId, staffId);
                    // Counter for the numbering below; (i += 1) gives the rows 1, 2, 3 and so on,
                    // replacing any RecordId the service returned.
                    int i = 0;
                    List<MemberSaleListDetail> dealListDetail = new List<MemberSaleListDetail>();
                    foreach (RefundListModel item in result)
                    {
                        item.RecordId = (i += 1);
                        // Copies the refund fields into a SaleListModel so the row can use the
                        // same detail wrapper and columns as a sale.
                        SaleListModel itemList = new SaleListModel();
                        itemList.RecordId = item.RecordId;
                        itemList.MemberNo = item.MemberNo;
                        itemList.RecordNo = item.RecordNo;
                        itemList.MemberName = item.MemberName;
                        itemList.MemberPhone = item.MemberPhone;
                        itemList.RecordTime = item.RecordTime;
                        // The refund amount goes into CardAmt, the amount column the sale rows
                        // use.
                        itemList.CardAmt = item.RefundMoney;
                        itemList.OperId = item.OperId;
                        itemList.OperName = item.OperName;
                        itemList.StaffId = item.StaffId;
                        itemList.StaffName = item.StaffName;
                        itemList.Comment = item.Comment;
                        // Makes MemberSaleListDetail build its RecordType 1 menu for this row.
                        itemList.RecordType = 1;
                        dealListDetail.Add(new MemberSaleListDetail(this, itemList));
                    }
                    SourceSaleList = new ObservableCollection<MemberSaleListDetail>(dealListDetail);
                }
            }
            catch (Exception ex)
            {
                await CommonHelper.Instance.OpenErrMsg(ex.Message);
            }
            finally
            {
                CommonHelper.Instance.CloseLoading();
            }
        }

        /// <summary>
        /// 重新打印
        /// </summary>
        /// <param name="recordId"></param>
        public async void GetSellReprint(string recordId)
        {
            try
            {
                CommonHelper.Instance.OpenLoading();
                // Looks up the record by recordId and passes its card number and detail into the
                // reprint window.
                GetConsumeInfoResponse response = await _IMemberService.GetConsumeInfo(recordId);
                ReprintModel model = new ReprintModel { CardNo = response.CardNo, Detail = response.Detail };
                priReprintView priReprintView = new priReprintView(model);
                // Show does not block, so the finally block hides the loading indicator as soon as
                // the window opens.
                priReprintView.Show();
            }
            catch (Exception ex)
            {
                await CommonHelper.Instance.OpenErrMsg(ex.Message);
            }
            finally
            {
                CommonHelper.Instance.CloseLoading();
            }
        }

        /// <summary>
        /// 退款
        /// </summary>
        /// <param name="recordId"></param>
        /// <param name="memberId"></param>
        public async void RefundMemberMoney(string recordId, string memberId)
        {
            // A modal password prompt comes first. Cancelling it does nothing, and a wrong
            // password only shows a message.
            getPassWordView pass = new getPassWordView();
            pass.ShowDialog();
            if (pass.DialogResult == true)
            {
                // The loading indicator and service calls only start after the entered password
                // equals SingleData.SysPassword.
                if (pass.password == SingleData.SysPassword)
                {
                    try
                    {
                        CommonHelper.Instance.OpenLoading();
                        // Here memberId is the argument to GetConsumeInfo, and
                        // GetRefundHistoryMoneyNew is then awaited with recordId.
                        GetConsumeInfoResponse response = await _IMemberService.GetConsumeInfo(memberId);
                        var result2 = await _IMemberService.GetRefundHistoryMoneyNew(recordId);
                        // The as cast passes null to the view if Info is not a
                        // RefundMemberMoneyModel.
                        RefundMemberMoneyView view = new RefundMemberMoneyView(response.Info as RefundMemberMoneyModel);
                        // The window captions are set after construction and before Show, so the
                        // window opens with them.
                        view.showSellTypeText.Text = "退款";
                        view.txtPrintName.Text = "退款单";
                        view.Title = "退款单";
                        view.Show();
                    }
                    catch (Exception ex)
                    {
                        await CommonHelper.Instance.OpenErrMsg(ex.Message);
                    }
                    finally
                    {
                        CommonHelper.Instance.CloseLoading();
                    }
                }
                else
                {
                    await CommonHelper.Instance.OpenErrMsg("密码错误");
                }
            }
        }

        /// <summary>
        /// 退卡
        /// </summary>
        /// <param name="memberId"></param>
        public async void BackMemberCard(string memberId)
        {
            try
            {
                CommonHelper.Instance.OpenLoading();
                GetConsumeInfoResponse response = await _IMemberService.GetConsumeInfo(memberId);
                // Like the refund path, but with no password prompt; Info is cast to
                // DacardMemberModel, or null if it is another type.
                DacardMemberView view = new DacardMemberView(response.Info as DacardMemberModel);
                view.Show();
            }
            catch (Exception ex)
            {
                await CommonHelper.Instance.OpenErrMsg(ex.Message);
            }
            finally
            {
                CommonHelper.Instance.CloseLoading();
            }
        }

        /// <summary>
        /// 选择操作员
        /// </summary>
        /// <param name="obj"></param>
        public void OnSelectOper(object obj)
        {
            // Ticks the operator radio button before the modal selector opens; Tag 2 here differs
            // from the 1 used in OnSelectStaff.
            view.rbOper.IsChecked = true;
            MemberSelectStaffAndOperModel model = new MemberSelectStaffAndOperModel();
            model.Tag = 2;
            model.ShowBulkCopy = false;
            model.ShowOfflineCheckBox = true;
            OperAndStaffSelectBox staffSelect = new OperAndStaffSelectBox(model);
            staffSelect.menuId = "0";

            staffSelect.ShowDialog();

            if (staffSelect.DialogResult == true)
            {
                // SelectedItem is used as dynamic, so it must expose RecordId and Name at runtime
                // or the binder throws; nothing here catches that.
                dynamic oper = staffSelect.SelectedItem;
                OperId = oper.RecordId;
                OperName = oper.Name;
            }
            // Called whether or not a selection was confirmed.
            staffSelect.HideExpand();
        }

        /// <summary>
        /// 选择营业员
        /// </summary>
        /// <param name="obj"></param>
        public void OnSelectStaff(object obj)
        {
            view.rbStaff.IsChecked = true;
            MemberSelectStaffAndOperModel model = new MemberSelectStaffAndOperModel();
            model.Tag = 1;
            model.ShowBulkCopy = false;
            model.ShowOfflineCheckBox = true;
            OperAndStaffSelectBox staffSelect = new OperAndStaffSelectBox(model);
            // Only the staff path sets staffOperFlag on the selector.
            staffSelect.staffOperFlag = true;
            staffSelect.menuId = "0";
            staffSelect.ShowDialog();
            if (staffSelect.DialogResult == true)
            {
                dynamic oper = staffSelect.SelectedItem;
                StaffId = oper.RecordId;
                StaffName = oper.Name;
            }
            staffSelect.HideExpand();
        }

        /// <summary>
        /// 错误提示框
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="isFlg"></param>
        private void ShowErrMsg(string msg, bool isFlg = false)
        {
            // Runs the message through Dispatcher.Invoke so it shows on the UI thread. When isFlg
            // is true, the callback moves focus back to the member number box.
            Action action = () =>
            {
                CommonHelper.Instance.OpenErrMsg(msg, () =>
                {
                    if (isFlg)
                    {
                        view.userControl.txtMemberNo.Focus();
                    }
                });
            };
            view.Dispatcher.Invoke(action);
        }

        /// <summary>
        /// 会员号须为0-9, 长度最大为6位: 不符合时为 true
        /// </summary>
        public bool CheckChineseAndNum(string str)
        {
            // A null or blank string counts as valid and returns false. "123456" returns false,
            // while "1234567" or "12a" returns true.
            return !IsEmpty(str) && (str.Length > 6 || !str.All(char.IsDigit));
        }

        /// <summary>
        /// 验证字符串是否为空
        /// </summary>
        /// <param name="str"></param>
        public bool IsEmpty(string str)
        {
            // A string counts as empty only when StringHelper.AllSpace returns a zero-length
            // result for it.
            return StringHelper.AllSpace(str).Length == 0;
        }

        #endregion
    }
}

/*
 * Lets the user choose how many of each member coupon to apply, then submits the choice for a
 * discount check. The constructor wraps each coupon model in a MemberCoupon. On submit, the
 * coupons with a positive count are serialized together with the caller's request fields and the
 * session's due amount, and the service is called on a worker thread. On success, the coupon total
 * is computed on the UI thread, stored in the session with the service result, and the view is
 * hidden. Otherwise an error box is shown. IsOnWorking blocks a second submit while one is
 * running.
 */
using BEA01.Common;
using BEA01.Iservices;
using BEA01.Models.BillOperatorModel;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using MessageBoxDlg;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace BEA01.ViewModels.VIPCardPay
{
    public class VIPCardCouponViewModel : BaseViewModel
    {
        #region 字段
        private ObservableCollection<MemberCoupon> _sourceMemberCoupon;
        private bool _isOnWorking = false;
        private VIPCardCouponView _view;
        private Dictionary<string, object> _req;
        private IBEA01Service _bea01Service;
        private DelegateCommand _onSubmitCommand;
        #endregion

        public ObservableCollection<MemberCoupon> SourceMemberCoupon { get => _sourceMemberCoupon; set => _sourceMemberCoupon = value; }
        public bool IsOnWorking { get => _isOnWorking; set => _isOnWorking = value; }
        public VIPCardCouponView view { get => _view; set => _view = value; }
        private Dictionary<string, object> req { get => _req; set => _req = value; }
        public IBEA01Service bea01Service { get => _bea01Service; set => _bea01Service = value; }
        public DelegateCommand OnSubmitCommand { get => _onSubmitCommand; set => _onSubmitCommand = value; }

        //依赖注入
        public VIPCardCouponViewModel(VIPCardCouponView view, List<VIPCardCouponModel> list, Dictionary<string, object> req)
        {
            // Every model becomes one MemberCoupon with a starting count of zero, in list order.
            ObservableCollection<MemberCoupon> collection = new ObservableCollection<MemberCoupon>();
            foreach (VIPCardCouponModel item in list)
            {
                MemberCoupon memberCoupon = new MemberCoupon(item);
                collection.Add(memberCoupon);
            }
            this.SourceMemberCoupon = collection;
            this.view = view;
            this.req = req;
            this.bea01Service = new BEA01.Iservices.BEA01Service.BEA01Service();
            this.IsOnWorking = false;
            OnSubmitCommand = new DelegateCommand(OnSubmit, (object o) => true);
        }

        public async void OnSubmit(object obj)
        {
            // Re-entrancy guard: a second click while the service call is pending returns at once.
            if (IsOnWorking) return;
            IsOnWorking = true;

            // The copy keeps the added keys out of the caller's req. If req already has "list" or
            // "DuePay", the Add calls below throw ArgumentException.
            var dict = new Dictionary<string, object>(req);
            List<Dictionary<string, object>> outlist = new List<Dictionary<string, object>>();
            foreach (MemberCoupon item in SourceMemberCoupon)
            {
                // Coupons left at zero are not sent.
                if (item.UseCount > 0)
                {
                    Dictionary<string, object> vs = new Dictionary<string, object>();
                    vs.Add("FCouponID", item.model.FCouponID);
                    vs.Add("FCount", item.UseCount);
                    vs.Add("FPrivilege", item.model.FMoney);
                    outlist.Add(vs);
                }
            }
            dict.Add("list", outlist.ToJson());
            // For example, a due amount of 12.5 is sent as "12.50".
            dict.Add("DuePay", Session.Get<decimal>("DuePayMoney").ToString("0.00"));
            var reqSource = dict;
            await Task.Run(() =>
            {
                // Runs off the UI thread. Anything that touches the view must go through the
                // Dispatcher, as the success branch does.
                var result = bea01Service.GetImpGoodsPayDiscount(reqSource);
                if (result.IsMatch)
                {
                    Action action = () =>
                    {
                        decimal total = new decimal(0);
                        foreach (MemberCoupon item in SourceMemberCoupon)
                        {
                            // Each coupon adds Price × FMoney × UseCount. For example, Price 10,
                            // FMoney 2 and UseCount 3 add 60. Zero-count coupons add nothing.
                            var singlePrice = req["Price"].ToDecimal();
                            decimal singleTotal = singlePrice * item.model.FMoney * item.UseCount;
                            total+=singleTotal;
                        }
                        // Treats the case where no coupon counts toward the total as having no
                        // selection. IsOnWorking is reset by ShowErrMsg.
                        if (total == 0)
                        {
                            ShowErrMsg("没有选择任何优惠券");
                            return;
                        }
                        result.SetData("List", SourceMemberCoupon);
                        result.SetData("TotalMoney", total);
                        result.SetData("CashName", Session.Get<string>("CashName"));
                        // The service result, enriched with the coupon list, total and cash name,
                        // is kept in the session under "VIPCouponInfo".
                        Session.Set("VIPCouponInfo", result);
                        if (view.IsVisible)
                            view.Hide();
                    };
                    view.Dispatcher.Invoke(action);
                    return;
                }
                ShowErrMsg(result.Message);
            });
            // Reached after either branch of the worker finishes, so another submit is possible.
            IsOnWorking = false;
        }

        public void ShowErrMsg(string msg)
        {
            // Clears the busy flag before the modal box appears, so a retry is possible once the
            // box closes.
            IsOnWorking = false;
            App.ShowOnlyOkMessageBox(msg);
        }
    }
}

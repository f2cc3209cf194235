/*
 * Backs the coupon picker dialog: coupons are loaded from the service, listed, and can be filtered
 * by a PLU or barcode search, while the user sets quantities on each row. Selections are tracked
 * in a dictionary keyed by paymethodId, so they outlive the visible list when a search replaces
 * it. Searches run on a background task and touch the bound collections only through the
 * application dispatcher. On submit the selected rows are copied to the view as the dialog's
 * result.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using BEA01.Views;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BEA01.Models.BillOperatorModel;
using BEA01.Iservices;
using BEA01.Common;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;

namespace BEA01.ViewModels.Coupons
{
    public partial class CouponsViewModel : BaseViewModel
    {
        /// <summary>
        /// Rows currently shown to the user; replaced wholesale by each search.
        /// </summary>
        private ObservableCollection<CouponDetailViewModel> _SourceCoupons = new ObservableCollection<CouponDetailViewModel>();
        public ObservableCollection<CouponDetailViewModel> SourceCoupons
        {
            get
            {
                return _SourceCoupons;
            }
            set
            {
                _SourceCoupons = value;
                NotifyPropertyChanged("SourceCoupons");
            }
        }

        /// <summary>
        /// Rows with a quantity above zero, rebuilt from HashSelectedCoupons by
        /// UpdateSelectedCoupons.
        /// </summary>
        private ObservableCollection<CouponDetailViewModel> _SourceSelectedCoupons = new ObservableCollection<CouponDetailViewModel>();
        public ObservableCollection<CouponDetailViewModel> SourceSelectedCoupons
        {
            get
            {
                return _SourceSelectedCoupons;
            }
            set
            {
                _SourceSelectedCoupons = value;
                NotifyPropertyChanged("SourceSelectedCoupons");
            }
        }
        private CouponDetailViewModel _SelectCoupon = new CouponDetailViewModel(null);
        public CouponDetailViewModel SelectCoupon
        {
            get
            {
                return _SelectCoupon;
            }
            set
            {
                _SelectCoupon = value;
                NotifyPropertyChanged("SelectCoupon");
            }
        }

        string _InputPlu;
        public string InputPlu
        {
            get
            {
                return _InputPlu;
            }
            set
            {
                _InputPlu = value;
                NotifyPropertyChanged("InputPlu");

            }
        }




        /// <summary>
        /// Selected rows keyed by paymethodId; entries stay here even after their row drops out of
        /// SourceCoupons.
        /// </summary>
        private Dictionary<string, CouponDetailViewModel> _HashSelectedCoupons = new Dictionary<string, CouponDetailViewModel>();
        public Dictionary<string,CouponDetailViewModel> HashSelectedCoupons
        {
            get
            {
                return _HashSelectedCoupons;
            }
            set
            {
                _HashSelectedCoupons = value;
                NotifyPropertyChanged("HashSelectedCoupons");
            }
        }


        private CouponsView _view;
        public CouponsView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
                NotifyPropertyChanged("view");
            }
        }

        /// <summary>
        /// Request parameters passed to GetCoupons; the search also reads the keys tenantIdBill,
        /// chnCompId and assignStoreCode from it, so they must be present.
        /// </summary>
        public Dictionary<string,object> req;
        public string paymethodId { get; set; }
        public IBEA01Service bea01Service { get; set; }
        public DelegateCommand OnPluChangedCommand { get; set; }
        public DelegateCommand OnClickSubmitCommand { get; set; }
        /// <summary>
        /// Init runs last because it uses req and reports errors, and it fetches the coupons
        /// synchronously inside the constructor.
        /// </summary>
        public CouponsViewModel(CouponsView view,Dictionary<string,object> req,string paymethodId)
        {
            this.view = view;
            this.req = req;
            this.paymethodId = paymethodId;
            OnPluChangedCommand = new DelegateCommand(OnPluChangedFunc);
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmitFunc);
            Init();
        }
        private void Init(string msg = null)
        {
            bea01Service = new BEA01Service();
            var reqCoupons = bea01Service.GetCoupons(req);
            // Only the code "200" counts as success; any other code shows the code, message and
            // detail in an error dialog and leaves the list empty.
            if (reqCoupons.code == "200")
            {
                IEnumerator<CouponModel> Coupons = reqCoupons.couponList.GetEnumerator();
                while (Coupons.MoveNext())
                {
                    var couponDetail = new CouponDetailViewModel(this);
                    couponDetail.couponModel = Coupons.Current;
                    CouponsView view = new CouponsView();
                    view.DataContext = couponDetail;
                    this.SourceCoupons.Add(couponDetail);
                }
            }
            else
            {
                ShowErrMsg(reqCoupons.code + "\t" + reqCoupons.msg + "\r\n" + reqCoupons.detailMsg);
            }
        }
        /// <summary>
        /// Rebuilds the selection from the visible rows only: each row with a quantity above zero
        /// is stored under its paymethodId and each row at zero is removed. Rows not currently
        /// visible are left untouched in the dictionary. For example, if coupon A has quantity 2
        /// and a search then shows only B, A remains selected. If two visible rows share a
        /// paymethodId, the later row in the list decides the outcome.
        /// </summary>
        public void UpdateSelectedCoupons()
        {
            this.SourceSelectedCoupons.Clear();
            foreach (var couponDetail in this.SourceCoupons)
            {
                if (couponDetail.CouponNum > 0)
                {
                    this.HashSelectedCoupons[couponDetail.couponModel.paymethodId] = couponDetail;
                }
                else
                {
                    this.HashSelectedCoupons.Remove(couponDetail.couponModel.paymethodId);
                }
            }
            foreach (var couponDetail in this.HashSelectedCoupons.Values)
            {
                this.SourceSelectedCoupons.Add(couponDetail);
            }
        }
        /// <summary>
        /// Runs the search off the UI thread; an input that is null or whitespace is replaced with
        /// an empty string before the query.
        /// </summary>
        public void OnPluChangedFunc(object obj)
        {
            Task.Factory.StartNew(delegate ()
            {
                if (string.IsNullOrWhiteSpace(InputPlu))
                {
                    InputPlu = "";
                }
                var res = bea01Service.FuzzyQueryCouponByPluBarcode(this.InputPlu, req["tenantIdBill"].ToString(), req["chnCompId"].ToString(), req["assignStoreCode"].ToString());
                // A null couponList produces no rows, so the visible list ends up empty.
                var payInfoList = res.couponList;
                List<CouponDetailViewModel> objs = new List<CouponDetailViewModel>();
                if (payInfoList != null)
                {
                    foreach (var payInfo in payInfoList)
                    {
                        var detail = new CouponDetailViewModel(this);
                        detail.couponModel = payInfo;
                        objs.Add(detail);
                    }
                }

                // Collection changes are marshalled to the UI thread because bound
                // ObservableCollections are updated here.
                App.Current.Dispatcher.Invoke(delegate ()
                {
                    // Captures the quantities from the old rows before the list is cleared, so
                    // those edits are not lost.
                    UpdateSelectedCoupons();
                    SourceCoupons.Clear();
                    if (objs.Count > 0)
                    {
                        for (int i = 0; i < objs.Count; i++)
                        {
                            CouponDetailViewModel selected;
                            // An already-selected coupon is reused instead of the freshly built
                            // row, so its quantity shows again in the new results.
                            if (HashSelectedCoupons.TryGetValue(objs[i].couponModel.paymethodId, out selected))
                            {
                                SourceCoupons.Add(selected);
                            }
                            else
                            {
                                SourceCoupons.Add(objs[i]);
                            }
                        }
                    }
                    ;
                });
            });
        }

        /// <summary>
        /// Refreshes the selection, then hands the view a separate list that is a copy of it.
        /// </summary>
        public void OnClickSubmitFunc(object obj)
        {
            UpdateSelectedCoupons();
            view.payRes = new List<CouponDetailViewModel>(SourceSelectedCoupons);
            // The dialog result is false when no coupon has a quantity above zero.
            view.DialogResult = SourceSelectedCoupons.Count > 0;
        }

        /// <summary>
        /// May be called from any thread; the alert dialog is shown on the UI thread without a
        /// cancel button, and its result is not used.
        /// </summary>
        public void ShowErrMsg(string msg)
        {
            App.Current.Dispatcher.Invoke(delegate ()
            {
                var dialog = DialogCommom.GetDialog("Error", msg);
                dialog.type = DialogType.Error;
                dialog.showType = DialogShowType.Alert;
                dialog.showCancel = false;
                DialogResult result = DialogDispatcher.showDialog(dialog);
            });
        }
    }
}

/*
 * One payment-method tile in the credit-return screen, holding its model, name, icon path and
 * colours. When it is selected, it copies institution and method codes into the parent
 * CreditReturnViewModel. Selection resets every tile in the parent's PayMethodList to the inactive
 * colours and then highlights this one, so only the chosen tile keeps the highlight.
 */
using BEA01.Models.BillOperatorModel;
using BN_Base.Commands;
using BEA01.Views.CreditReturn;
using BEA01.ViewModels.CreditReturn;
using BN_Base.ViewModels;
using BN_Base.Comm;

namespace BEA01.ViewModels.CreditReturn
{
    public class PaymethodViewModel : BaseViewModel
    {
        private PayMethodModel _paymethodModel;
        /// <summary>
        /// 支付方式
        /// </summary>
        public PayMethodModel paymethodModel { get { return this._paymethodModel; } set { this._paymethodModel = value; OnPropertyChanged("paymethodModel"); } }

        private string _PayName;
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PayName { get { return this._PayName; } set { this._PayName = value; OnPropertyChanged("PayName"); } }

        /// <summary>
        /// 支付方式图标
        /// </summary>
        public string PayIcon { get { return $"pack://siteoforigin:,,,/BEA01;component/Images/{ PayName }.png"; } }


        private string _backColor;
        /// <summary>
        /// 背景色
        /// </summary>
        public string BackColor
        {
            get { return _backColor; }
            set { _backColor = value; OnPropertyChanged("BackColor"); }
        }

        private string _foreColor;
        /// <summary>
        /// 字体色
        /// </summary>
        public string ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; OnPropertyChanged("ForeColor"); }
        }
        /// <summary>
        /// 支付方式选择委托命令
        /// </summary>
        public DelegateCommand OnSelectPayMethodCommand { get; set; }

        /// <summary>
        /// The parent screen model that receives the selected codes and owns the tile list used for
        /// recolouring.
        /// </summary>
        public CreditReturnViewModel viewModel { get; set; }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="viewModel"></param>
        public PaymethodViewModel(CreditReturnViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// 选择支付方式的调用方法
        /// </summary>
        /// <param name="obj"></param>
        public void OnSelectPayMethodFunc(object obj)
        {
            // paymethodModel must be set before selection. Codes other than the three cases change
            // neither the colours nor the parent.
            switch (paymethodModel.PAY_INSTITUTION)
            {
                // Alipay sets both AlipayPaymentType and payment.ISOPaymentType to "209". WeChat
                // sets only the ISO type.
                case "0000"://支付宝
                    SetPayMethodColor("#f8f8f8", "#000000");
                    viewModel.PayInstitution = "0000";
                    viewModel.payMethodCode = "BA";
                    viewModel.AlipayPaymentType = "209";
                    viewModel.payment.ISOPaymentType = "209";
                    
                    break;
                case "0001"://微信
                    SetPayMethodColor("#f8f8f8", "#000000");
                    viewModel.PayInstitution = "0001";
                    viewModel.payMethodCode = "BD";
                    viewModel.payment.ISOPaymentType = "209";
                    break;
                // This case sets no payment type, so the parent keeps whatever ISOPaymentType an
                // earlier selection left.
                case "0002":
                    SetPayMethodColor("#f8f8f8", "#000000");
                    viewModel.PayInstitution = "0002";
                    viewModel.payMethodCode = "BW";
                    break;
            }

        }

        /// <summary> 设置选择支付方式的色调 </summary>
        private void SetPayMethodColor(string backColor, string foreColor)
        {
            //遍历所有的子元素节点
            foreach (PaymethodViewModel item in viewModel.PayMethodList)
            {
                // Every tile, this one included, goes to the inactive colours first.
                item.BackColor = "#535059";
                item.ForeColor = "#b2a4cd";
            }
            //设置当前支付方式的颜色
            this.BackColor = backColor;
            // This runs after the loop so the highlight is not overwritten when this tile is also
            // in PayMethodList.
            this.ForeColor = foreColor;
        }
    }
}

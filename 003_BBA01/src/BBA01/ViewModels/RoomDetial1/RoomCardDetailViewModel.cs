/*
 * Wraps a CardInfo so one card can be shown. A group of read-only properties passes straight
 * through to fields of the public model. The other properties are plain stored values that raise
 * no change notification, so whoever sets them has to refresh bindings.
 */
using BBA01.Models;
using BN_Base.ViewModels;

namespace BBA01.ViewModels.RoomDetial1
{
    public class RoomCardDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// No constructor assigns this field. It must be set before CardNo or the other
        /// pass-through properties are read, or those gets throw.
        /// </summary>
        public CardInfo model;

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNo
        {
            get { return model.cardno; }
        }

        bool _IsEnabled;
        /// <summary>
        /// 状态
        /// </summary>
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            // Like the other setters here, this stores the value without raising a property
            // change.
            set { _IsEnabled = value; }
        }

        bool _IsFlipped;
        /// <summary>
        /// 进行颠倒
        /// </summary>
        public bool IsFlipped
        {
            get { return _IsFlipped; }
            set { _IsFlipped = value; }
        }

        string _ForeColor;
        /// <summary>
        /// 餐盘的字体颜色
        /// </summary>
        public string ForeColor
        {
            get { return _ForeColor; }
            set { _ForeColor = value; }
        }


        /// <summary>
        /// These getters read the model fresh on every call, so they always reflect its current
        /// fields.
        /// </summary>
        public string StaffNo { get { return this.model.staffNo; } }
        public string StartTime { get { return this.model.startTime; } }
        public string ItemName { get { return this.model.itemName; } }
        public string leftTime { get { return this.model.leftTime; } }

        /// <summary>
        /// 卡片说明与正反面
        /// </summary>
        public string Desc { get; set; }
        /// <summary>
        /// These hold the front and back faces that Desc describes.
        /// </summary>
        public CardFace CardFaceInfo { get; set; }
        public CardFace CardBackInfo { get; set; }

        /// <summary>
        /// 补卡面板的手牌项目 (OverAllCardModel.CardDetailDatas)
        /// </summary>
        public string Cost { get; set; }
        /// <summary>
        /// These strings are independent of model and stay null until they are assigned.
        /// </summary>
        public string CreditNo { get; set; }
        public string Division { get; set; }
        public string HandRFID { get; set; }
        public string PoNo { get; set; }
        public string ProductName { get; set; }
        public string RackNo { get; set; }
        public string SRCode { get; set; }
        public string StaffName { get; set; }
        public string StaffRFID { get; set; }
        
    }
}

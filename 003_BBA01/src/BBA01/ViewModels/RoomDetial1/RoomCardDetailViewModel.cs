using BBA01.Models;
using BN_Base.ViewModels;

namespace BBA01.ViewModels.RoomDetial1
{
    public class RoomCardDetailViewModel : BaseViewModel
    {
        public CardInfo model;

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNo
        {
            get { return model.CardNo; }
        }

        bool _IsEnabled;
        /// <summary>
        /// 状态
        /// </summary>
        public bool IsEnabled
        {
            get { return _IsEnabled; }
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


        public string StaffNo { get { return this.model.StaffNo; } }
        public string StartTime { get { return this.model.StartTime; } }
        public string ItemName { get { return this.model.ItemName; } }
        public string leftTime { get { return this.model.leftTime; } }
        
    }
}

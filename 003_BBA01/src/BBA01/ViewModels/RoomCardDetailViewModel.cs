/*
 * Wraps one card's CardInfo record for display. The read-only properties pass fields of model
 * straight through, while IsEnabled, IsFlipped and ForeColor hold view state kept only in this
 * object. model is a public field that the caller assigns after the parameterless constructor
 * runs.
 */
using BBA01.Models;
using BBA01.Views;
using BCA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BBA01.ViewModels
{
    /// <summary>
    /// 客房卡详情 
    /// </summary>

    public class RoomCardDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// 客房卡模型 
        /// </summary>
        public CardInfo model;

        /// <summary>
        /// Reads through model on every access, as StaffNo, StartTime, ItemName and leftTime also
        /// do, so model must be set before the view binds; a null model makes these getters throw.
        /// </summary>
        public string CardNo
        {
            get { return this.model.cardno; }
        }

        /// <summary>
        /// 是否启用画面 
        /// </summary>
        private bool _isEnabled = true;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        /// <summary>
        /// 是否反转卡片 
        /// </summary>
        private bool _isFlipped = false;

        public bool IsFlipped
        {
            get { return _isFlipped; }
            set { _isFlipped = value; }
        }

        /// <summary>
        /// 服务员工号
        /// </summary>
        public string StaffNo { get { return this.model.staffNo; } }

        public string StartTime { get { return this.model.startTime; } }

        public string ItemName { get { return this.model.itemName; } }

        public string leftTime { get { return this.model.leftTime; } }

        private string _foreColor = "";

        public string ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }



        /// <summary>
        /// 构造函数
        /// </summary>

        public RoomCardDetailViewModel()
        {
        }

    }
}

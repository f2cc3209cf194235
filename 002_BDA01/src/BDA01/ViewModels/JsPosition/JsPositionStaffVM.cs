/*
 * Wraps one position detail record for display. The record's alarm flag becomes a row colour, and
 * the row is hidden when its StaffID equals the staff id given to the constructor.
 */
using BDA01.Models;
using BN_Base.ViewModels;

namespace BDA01.ViewModels.JsPosition
{
    public class JsPositionStaffVM : BaseViewModel
    {
        #region model
        /// <summary>
        /// 合规员
        /// </summary>
        private JsPoistionDetailModel _model;
        /// <summary>
        /// 合规员
        /// </summary>
        public JsPoistionDetailModel model
        {
            get { return this._model; }
            set
            {
                this._model = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        #region BackColor
        /// <summary>
        /// 颜色
        /// </summary>
        public string BackColor
        {
            get
            {
                // The colour is computed from model on each read, so model must be non-null. For
                // example, IsAlarm true gives "#ff0000" and false gives "#ffffff".
                if (model.IsAlarm)
                {
                    return "#ff0000";
                }
                else
                {
                    return "#ffffff";
                }
            }
        }
        #endregion

        #region IsVisRow
        /// <summary>
        /// 行是否可见
        /// </summary>
        private string _IsVisRow;
        /// <summary>
        /// 行是否可见
        /// </summary>
        public string IsVisRow
        {
            get { return this._IsVisRow; }
            set
            {
                this._IsVisRow = value;
                RaisePropertyChanged();
            }
        }
        #endregion
        /// <summary>  
        /// 构造方法  
        /// </summary>  
        /// <param name="model"></param>  
        public JsPositionStaffVM(JsPoistionDetailModel model, string staffId)
        {
            this.model = model;
            // This is an equality comparison. A record whose StaffID equals staffId gets
            // "Collapsed", and every other record gets "Visible". These strings are named after
            // the WPF Visibility members.
            if (model.StaffID == staffId)
            {
                IsVisRow = "Collapsed";
            }
            else
            {
                IsVisRow = "Visible";
            }
        }
    }
}

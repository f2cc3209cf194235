/*
 * Exposes one staff on-duty task record as read-only string properties for binding. Each value is
 * read straight from the wrapped JSOndutyTaskModel, with no formatting and no commands.
 */
using BDA01.Models;

namespace BDA01.ViewModels.ShowMode2
{
    /// <summary>
    /// 员工轮休的ViewModel
    /// </summary>
   public class JSOndutyViewModel: BN_Base.ViewModels.BaseViewModel
    {
        #region Fields 

        private BDA01.Models.JSOndutyTaskModel _model;

        #endregion





        #region Properties

        /// <summary>
        /// Replacing the model changes what every property returns; a null model makes each getter
        /// throw.
        /// </summary>
        public BDA01.Models.JSOndutyTaskModel model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string StaffNo
        {
            get { return _model.StaffNo; }
        }

        public string RoomNo
        {
            get
            {
                return _model.RoomNo;
            }
        }

        public string CardNo
        {
            get { return _model.CardNo; }
        }

        public string ItemName
        {
            get { return _model.ItemName; }
        }

        public string TypeName
        {
            get { return _model.TypeName; }
        }

        public string LeftTime
        {
            get { return _model.LeftTime; }
        }

        public string StartAndEndTime
        {
            get { return _model.StartAndEndTime; }
        }

        public string EndTime
        {
            get { return _model.EndTime; }
        }



        #endregion

        /// <summary>
        /// The model is stored as given, without a null check, and is the only state this view
        /// model holds.
        /// </summary>
        public JSOndutyViewModel(BDA01.Models.JSOndutyTaskModel model)
        {

            _model = model;
        }


       
    }
}

/*
 * Stores one entry of JsAppointModel.detList as plain settable properties; no member checks or
 * derives a value.
 */
using MaterialDesignThemes.Wpf;
using System.Windows;

namespace BN_Base.Model.JsAppoint
{
    public class JsOrderModel
    {
        public string itemId
        {
            get;
            set;
        }

        public string itemName
        {
            get;
            set;
        }

        public string staffNo
        {
            get;
            set;
        }

        public string staffId
        {
            get;
            set;
        }

        public int typeId
        {
            get;
            set;
        }

        public string typeName
        {
            get;
            set;
        }

        /// <summary>
        /// workStatus and workStatusStr are set separately, and nothing keeps the text in step with
        /// the number.
        /// </summary>
        public int workStatus
        {
            get;
            set;
        }

        public string workStatusStr
        {
            get;
            set;
        }

        public string infoId 
        {
            get;
            set;
        }

        public int isLock 
        {
            get;
            set;
        }

        /// <summary>
        /// Empty, so strings start null and ints start at zero.
        /// </summary>
        public JsOrderModel()
        {
        }
    }
}

/*
 * Carries one assessment entry as twelve string properties with no behaviour or validation, so
 * each may be null or empty.
 */
namespace BEA01.Models.ServiceEval
{
    public partial class AssessOrder
    {
        public string assessContId
        {
            get;
            set;
        }
        public string assessId
        {
            get;
            set;
        }
        /// <summary>
        /// The No and Name properties come in pairs, but nothing in the class ties a number to its
        /// name.
        /// </summary>
        public string hardCardNo
        {
            get;
            set;
        }
        public string hardCardName
        {
            get;
            set;
        }
        public string roomNo
        {
            get;
            set;
        }
        public string roomName
        {
            get;
            set;
        }
        public string itemName
        {
            get;
            set;
        }
        /// <summary>
        /// Declared before staffNo, unlike the other pairs; the order does not change the members.
        /// </summary>
        public string staffName
        {
            get;
            set;
        }
        public string staffNo
        {
            get;
            set;
        }
        public string pushNo
        {
            get;
            set;
        }
        public string pushName
        {
            get;
            set;
        }
        /// <summary>
        /// Has no matching number property in this class.
        /// </summary>
        public string staffTypeName
        {
            get;
            set;
        }
    }
}

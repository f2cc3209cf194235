/*
 * Carries four string fields of one position record. Each is a plain backing-field property with
 * no default, so any field left unset is null.
 */
using BN_Utils;

namespace BDA01.Models
{
    public class JsPositionModel
    {
        private string _tagId;
        public string tagId
        {
            get { return _tagId; }
            set { _tagId = value; }
        }
        private string _startTime;
        public string startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        private string _content;
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        /// <summary>
        /// Only stored here; nothing in this class links it to another model.
        /// </summary>
        private string _detailId;
        public string detailId
        {
            get { return _detailId; }
            set { _detailId = value; }
        }
    }
}

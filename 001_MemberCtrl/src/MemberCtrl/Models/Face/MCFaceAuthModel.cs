/*
 * Receives the membercardinfo object from a face identification result query. It holds a status
 * code, card number, member card id and expiry time. status and expiryTime are ints, so if their
 * keys are absent they stay at 0, the same as a sent 0.
 */
namespace MemberCtrl.Models.Face
{
    public class MCFaceAuthModel
    {
        private int _status;
        private string _cardNo;
        private string _memberCardId;
        private int _expiryTime;
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string cardNo
        {
            get { return _cardNo; }
            set { _cardNo = value; }
        }

        public string memberCardId
        {
            get { return _memberCardId; }
            set { _memberCardId = value; }
        }

        public int expiryTime
        {
            get { return _expiryTime; }
            set { _expiryTime = value; }
        }
    }
}

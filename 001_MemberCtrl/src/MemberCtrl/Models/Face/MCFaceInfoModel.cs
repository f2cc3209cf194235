/*
 * Receives the faceimginfo object from a face registration result query. It holds an int status
 * plus face image id, face id and image URL strings. If the status key is absent, status stays at
 * 0, the same as a sent 0.
 */
namespace MemberCtrl.Models.Face
{
    public class MCFaceInfoModel
    {

        private int _status;
        private string _faceImgId;
        private string _faceId;
        private string _imgUrl;
        
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string faceImgId
        {
            get { return _faceImgId; }
            set { _faceImgId = value; }
        }

        public string faceId
        {
            get { return _faceId; }
            set { _faceId = value; }
        }

        public string imgUrl
        {
            get { return _imgUrl; }
            set { _imgUrl = value; }
        }
    }
}

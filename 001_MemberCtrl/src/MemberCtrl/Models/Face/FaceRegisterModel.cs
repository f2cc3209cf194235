/*
 * Holds the reply of the face registration task create call. It has two string ids behind
 * backing-field properties named after the JSON keys.
 */
namespace MemberCtrl.Models.Face
{
    public class FaceRegisterModel
    {
        private string _faceId;
        private string _queryTaskId;
        public string faceId {
            get { return _faceId; }
            set { _faceId = value; }
        }

        /// <summary>
        /// 用来查询人像注册结果的id
        /// </summary>
        public string queryTaskId
        {
            get { return _queryTaskId; }
            set { _queryTaskId = value; }
        }
    }
}

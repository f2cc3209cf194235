/*
 * Holds one RoomModel for the room selection list: the number, name and remark come straight from
 * the model, and the tick state is kept apart from it so the user can change it.
 */
using BEA01.Models.GroupCards;
using BN_Base.ViewModels;

namespace BEA01.ViewModels.GroupKfRoom
{
    //这是房间的显示类，第一个界面显示的房间
    public class RoomViewModel : BaseViewModel
    {
        private RoomModel _model;
        private bool _IsRoomNoChecked;

        public RoomViewModel(RoomModel model)
        {
            this.model = model;
            //是否已授权
            _IsRoomNoChecked = model.IsRoomAuth == true;
        }
        //声明的model用于展示显示房间信息
        public RoomModel model
        {
            get { return _model; }
            set { _model = value; }
        }

       //房间号码
        public string RoomNo
        {
            get { return model.RoomNo; }
        }
     
        //房间姓名
        public string RoomName
        {
            get { return model.RoomName; }
        }


        //房间状态,开放选中
        public bool IsRoomNoChecked
        {
            get { return _IsRoomNoChecked; }
            set { _IsRoomNoChecked = value; }
        }

        //备注说明
        public string Remark
        {
            get { return model.Remark; }
        }

    }
}

using BBA01.ViewModels.Base;
using BBA01.ViewModels.House;
using BBA01.Windows.KfMode;
using BN_Base;
using BN_Base.Commands;
using BN_Base.scripts;
using BN_Base.ViewModels;
using BN_Utils;
using System;

namespace BBA01.ViewModels.KfMode
{
    //房卡UI
    public class KfRoomCardViewModel : BaseViewModel
    {
        private string _handNo;
        private string _handId;
        private DelegateCommand _OnClickDeleteCommand;
        private KfRoomViewModel _vm;

        public string HandNo
        {
            get
            {
                return _handNo;
            }
            set
            {
                _handNo = value;
            }
        }

        public string HandId
        {
            get
            {
                return _handId;
            }

            set
            {
                _handId = value;
            }
        }

        public DelegateCommand OnClickDeleteCommand
        {
            get
            {
                return _OnClickDeleteCommand;
            }

            set
            {
                _OnClickDeleteCommand = value;
            }
        }

        public KfRoomViewModel vm
        {
            get
            {
                return _vm;
            }

            set
            {
                _vm = value;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="vm"></param>
        public KfRoomCardViewModel(KfRoomViewModel vm)
        {
            this.OnClickDeleteCommand = new DelegateCommand(RemoveHandle);
            this._vm = vm;
        }

        /// <summary>
        /// 移除处理
        /// </summary>
        private void RemoveHandle(object e)
        {
            if (ConfirmReturn("确定要移除该房卡吗?") != 0)
            {
                return;
            }

            //清除管理器里的房卡
            KfRoomCtl.getInstance().KfCards.Remove(this);

            //如果还有房卡，就重构到房卡的面板中
            if (KfRoomCtl.getInstance().KfCards.Count > 0)
            {
                _vm.SendMsg(new PAMsgData() { MsgType = (int)MsgPAType.CHANGE_CARD_INFO });
            }
            else//如果没有，就移除总的房卡面板
            {
                _vm.SendMsg(new PAMsgData() { MsgType = (int)MsgPAType.CHANGE_CARD_INFO_CLOSED });
                _vm.TabViewData.ToRemove = true;
            }

            //鉴权
            if (KfRoomCtl.getInstance().KfCards.Count == 0 && !Ctx.AppConfig.key.Contains(BaseData.KFRM_ALL_NAME))
            {
                or.perm.ClearClaimIC();
                SwipingViewModel.ClearWaitIn();
            }
        }

        /// <summary>
        /// 取消处理
        /// </summary>
        private void CancelHandle()
        {
        }
    }
}

/*
 * Backs one room card entry in a room view and keeps the card's number and id. Its delete command
 * asks for confirmation and has the owning KfRoomViewModel drop the card. It then sets the owner's
 * card panel to "Visible" or "Collapsed", depending on whether SourceRoomCards still has entries.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using System.Windows;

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
            // The command is wired here, but it depends on _vm. A null owner makes RemoveHandle
            // throw once the user confirms.
            this.OnClickDeleteCommand = new DelegateCommand(RemoveHandle);
            this._vm = vm;
        }

        /// <summary>
        /// 移除处理
        /// </summary>
        private void RemoveHandle(object e)
        {
            // Any result other than Yes leaves the card and the panel as they are.
            if (MessageBoxDlg.MessageBoxDlg.MessageBoxEx("确定要移除该房卡吗?", "提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            //清除管理器里的房卡
            _vm.DisableCard(this);

            //如果还有房卡，就重构到房卡的面板中
            if (_vm.SourceRoomCards.Count > 0)
            {
                // The count is read only after DisableCard has run, so it reflects whatever that
                // call changed in SourceRoomCards.
                _vm.IsVisHandCard = "Visible";
            }
            else//如果没有，就移除总的房卡面板
            {
                _vm.IsVisHandCard = "Collapsed";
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

using BBA01.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System.Windows;
using System.Windows.Controls;
using BN_Utils;

namespace SystemConfigure.ViewModels.BZQNotice
{
    /// <summary>
    /// One selectable room row. RoomNo is read from the model.
    /// </summary>
    public class RoomViewModel : BaseViewModel
    {
        #region Private
        //房间Model
        private VoRoomModel _model;
        //已签退显示色
        private string _BackColor;
        //验证图标
        private string _ValIcon;
        //判断是否选择
        private bool _IsChecked;
        //选择
        private DelegateCommand _OnSelectCommand;
        #endregion

        #region Public
        /// <summary>
        /// 房间Model
        /// </summary>
        public VoRoomModel model
        {
            get { return _model; }
            set { _model = value; }
        }

        /// <summary>
        /// 房间名称
        /// </summary>
        public string RoomNo
        {
            // Needs a non-null model, which the constructor does not check.
            get { return _model.roomCode; }
        }

        /// <summary>
        /// 逐号面板房间状态颜色
        /// </summary>
        public string BackColor
        {
            get { return _BackColor; }
            set { _BackColor = value; }
        }

        /// <summary>
        /// 验证图标
        /// </summary>
        public string ValIcon
        {
            get { return _ValIcon; }
            set { _ValIcon = value; }
        }

        /// <summary>
        /// 选中
        /// </summary>
        public bool IsChecked
        {
            get { return _IsChecked; }
            // Set by the view. OnClickCall reads it to pick the rooms to send.
            set { _IsChecked = value; }
        }

        /// <summary>
        /// 选择
        /// </summary>
        public DelegateCommand OnSelectCommand
        {
            get { return _OnSelectCommand; }
            set { _OnSelectCommand = value; }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="RoomViewModel"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="flg">The FLG.</param>
        public RoomViewModel(VoRoomModel model, bool flg)
        {
            // IsChecked, BackColor and ValIcon keep their default values.
            _model = model;
        }
        #endregion

        #region Command

        #endregion

        #region OT
        #endregion
    }
}

/*
 * Holds the display state for one room entry. The constructor keeps the RoomModel and the
 * KfSelectRoomViewModel the entry belongs to. Colour, number, id, icon and border text start as
 * null and are filled in afterwards through their setters. Each property is a plain get/set over
 * its field with no other logic, so reading it returns exactly what was last stored.
 */
using BN_Base.ViewModels;
using BBA01.Models;
using BN_Base.Commands;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 病房信息
    /// </summary>
    public partial class KfRoomInfoViewModel : BaseViewModel
    {
        #region 字段
        private RoomModel _model;
        private string _backColor;
        private string _roomNo;
        private string _roomId;
        private string _selectIcon;
        private string borderColor;
        /// <summary>
        /// Starts true, so a new entry reads as checked until something sets it to false.
        /// </summary>
        private bool _IsChecked = true;
        private KfSelectRoomViewModel _viewModel;
        #endregion 字段

        #region 属性
        /// <summary>
        /// 病房model
        /// </summary>
        public RoomModel model
        {
            get { return _model; }
            set { _model = value; }
        }
        /// <summary>
        /// 病房颜色
        /// </summary>
        public string BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }
        /// <summary>
        /// 病房名称
        /// </summary>
        public string RoomNo
        {
            get { return _roomNo; }
            set { _roomNo = value; }
        }
        /// <summary>
        /// 病房ID
        /// </summary>
        public string RoomId
        {
            get { return _roomId; }
            set { _roomId = value; }
        }
        /// <summary>
        /// 选中图标
        /// </summary>
        public string SelectIcon
        {
            get { return _selectIcon; }
            set { _selectIcon = value; }
        }

        public string BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }
        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; }
        }
        /// <summary>
        /// 选择病房页面
        /// </summary>
        public KfSelectRoomViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }
        #endregion 属性

        #region 构造函数
        /// <summary>
        /// Only the model and the parent view model are stored here. RoomNo, RoomId and the other
        /// text properties are not copied out of the model and stay null until they are assigned.
        /// </summary>
        public KfRoomInfoViewModel(KfSelectRoomViewModel viewModel, RoomModel model)
        {
            //赋值
            _model = model;
            _viewModel = viewModel;


        }
        #endregion 构造函数
    }

}

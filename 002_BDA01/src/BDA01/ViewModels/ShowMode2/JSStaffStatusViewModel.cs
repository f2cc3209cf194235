/*
 * Represents one staff status tile on the ShowMode2 board. It shows a status name and count read
 * from a JSStaffStatusModel, a background colour and a checked flag. Its command opens a modal
 * StaffStatusShowWindow. The constructor links the tile to its parent ShowMode2ViewModel, which is
 * handed to that dialog, so the window gets both the tile and the board. Name and count are
 * computed from model on every read.
 */
using BDA01.Methods;
using BDA01.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.Views;
using BDA01.Views;

namespace BDA01.ViewModels.ShowMode2
{
    /// <summary>
    /// 合规员状态视图模型
    /// </summary>
    public class JSStaffStatusViewModel : BaseViewModel
    {
        #region 合规员状态模型

        private JSStaffStatusModel _model;
        /// <summary>
        /// 合规员状态模型
        /// </summary>
        public JSStaffStatusModel model
        {
            get { return this._model; }
            set { this._model = value; RaisePropertyChanged(); }
        }
        #endregion

        #region 合规员状态名称
        /// <summary>
        /// 合规员状态名称
        /// </summary>
        public string StaffStatusName
        {
            get
            {
                // The value is read straight from model, so model must be set, which the
                // constructor does. Setting model raises a change only for the model property, not
                // for this one.
                return model.Status;
            }
        }
        #endregion

        #region 合规员状态数量
        /// <summary>
        /// 合规员状态数量
        /// </summary>
        public string StaffStatusCount
        {
            get
            {
                // Concatenating with "" turns Count into its string form, so a count of 12 becomes
                // "12".
                return model.Count + "";
            }
        }
        #endregion

        #region 背景色
        private string _BackColor;
        /// <summary>
        /// 背景色
        /// </summary>
        public string BackColor
        {
            get { return this._BackColor; }
            set
            {
                this._BackColor = value;
                RaisePropertyChanged();
            }
        }
        #endregion


        #region IsChecked
        private bool _IsChecked;

        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; RaisePropertyChanged(); }
        }
        #endregion


        #region OnClickStaffStatusCommand
        private DelegateCommand _OnClickStaffStatusCommand;
        /// <summary>
        /// 点击合规员状态命令
        /// </summary>
        public DelegateCommand OnClickStaffStatusCommand
        {
            get { return this._OnClickStaffStatusCommand; }
            set { this._OnClickStaffStatusCommand = value; RaisePropertyChanged(); }
        }
        #endregion


        #region viewModel
        private ShowMode2ViewModel _viewModel;

        public ShowMode2ViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; RaisePropertyChanged(); }
        }
        #endregion


        /// <summary>  
        /// 构造方法  
        /// </summary>  
        /// <param name="model"></param>  
        public JSStaffStatusViewModel(ShowMode2ViewModel viewModel, JSStaffStatusModel model)
        {
            this.viewModel = viewModel;
            this.model = model;
            // Every tile starts with the colour from ColorTypeName.WriteColor2. Later assignments
            // to BackColor notify the view.
            BackColor = ColorTypeName.WriteColor2;
            // The can-execute predicate always returns true, so the command is never disabled.
            OnClickStaffStatusCommand = new DelegateCommand(OnClickStaffStatus, o => true);
        }



        /// <summary>
        /// 点击合规员状态命令
        /// </summary>
        /// <param name="o"></param>
        private void OnClickStaffStatus(object o)
        {

            #region 弹框模式显示
            // The window receives this tile through its constructor.
            StaffStatusShowWindow wind = new StaffStatusShowWindow(this);

            //获取当前激活窗口
            wind.Owner = App.Current.MainWindow;

            // CenterOwner positions the window against the Owner set just above, so Owner must be
            // assigned before the window is shown.
            wind.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            // This is assigned before ShowDialog, so the board view model is already set when the
            // window opens.
            wind.showMode2ViewModel = this.viewModel;

            // ShowDialog blocks the click handler until the window closes, and the owner window
            // cannot be used meanwhile.
            wind.ShowDialog();
            #endregion

        }
    }
}

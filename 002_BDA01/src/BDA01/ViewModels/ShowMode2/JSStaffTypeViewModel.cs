/*
 * Represents one staff type tile on the ShowMode2 board. It shows a type name and a numeric count
 * from a JSStaffTypeModel, a background colour and a checked flag. Its command opens a modal
 * StaffTypeShowWindow centred on the main window and hands it both this tile and the parent
 * ShowMode2ViewModel given to the constructor. Name and count are read from model on each access.
 * isFirstIn starts as true and is the only property here whose setter raises no change.
 */
using BDA01.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.Views;
using BDA01.Views;
using BDA01.Methods;
using BN_Utils;
using System.Windows;
using BN_Base.Model;

namespace BDA01.ViewModels.ShowMode2
{
    //合规员类型视图模型
    public class JSStaffTypeViewModel : BaseViewModel
    {
        #region 合规员类型模型

        private JSStaffTypeModel _model;
        /// <summary>
        /// 合规员类型模型
        /// </summary>
        public JSStaffTypeModel model
        {
            get { return this._model; }
            set { this._model = value; RaisePropertyChanged(); }
        }
        #endregion

        #region 合规员类型名称
        /// <summary>
        /// 合规员类型名称
        /// </summary>
        public string StaffTypeName
        {
            get
            {
                // Only an exact match changes the name. A TypeName of "警告" is shown as "警告⚠️",
                // while any other name, including one with extra spaces, is returned unchanged.
                if (model.TypeName == "警告")
                {
                    return model.TypeName + "⚠️";
                }
                return model.TypeName;
            }
        }
        #endregion

        #region isChecked
        /// <summary>
        /// isChecked
        /// </summary>
        private bool _IsChecked;
        /// <summary>
        /// isChecked
        /// </summary>
        public bool IsChecked
        {
            get { return this._IsChecked; }
            set { this._IsChecked = value; RaisePropertyChanged(); }
        }
        #endregion

        #region 合规员类型数量
        /// <summary>
        /// 合规员类型数量
        /// </summary>
        public double StaffTypeCount
        {
            get
            {
                // The count is read from model on every access, so model must be non-null.
                return model.TypeCount;
            }
        }
        #endregion

        #region isFirstIn
        /// <summary>
        /// The flag is true for every new tile. Its setter raises no property change, so a bound
        /// view is not told when the value changes.
        /// </summary>
        private bool _isFirstIn = true;

        public bool isFirstIn
        {
            get { return _isFirstIn; }
            set { _isFirstIn = value; }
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

        #region OnClickStaffTypeCommand
        private DelegateCommand _OnClickStaffTypeCommand;
        public DelegateCommand OnClickStaffTypeCommand
        {
            get { return this._OnClickStaffTypeCommand; }
            set { this._OnClickStaffTypeCommand = value; RaisePropertyChanged(); }
        }
        #endregion
        /// <summary>
        /// This is a public field rather than a notifying property. The constructor sets it, and
        /// the click handler passes it on to the dialog.
        /// </summary>
        public ShowMode2ViewModel viewModel;
        /// <summary>  
        /// 构造方法  
        /// </summary>  
        /// <param name="model"></param>  
        public JSStaffTypeViewModel(ShowMode2ViewModel viewModel, JSStaffTypeModel model)
        {
            this.viewModel = viewModel;
            this.model = model;
            // Type tiles start with the same colour as the status tiles. Later assignments notify
            // the view.
            BackColor = ColorTypeName.WriteColor2;
            // The predicate always returns true, so the command stays enabled.
            OnClickStaffTypeCommand = new DelegateCommand(OnClickStaffType, o => true);
        }

        /// <summary>
        /// 合规员类型 
        /// </summary>
        /// <param name="o"></param>
        private async void OnClickStaffType(object o)
        {

            #region 弹框模式显示
            // The method is declared async but contains no await, so it runs synchronously and
            // returns only after the dialog closes. The window receives this tile through its
            // constructor.
            StaffTypeShowWindow wind = new StaffTypeShowWindow(this);
            wind.Owner = App.Current.MainWindow;

            // CenterOwner relies on the Owner assigned on the line before.
            wind.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            wind.showMode2ViewModel = this.viewModel;

            // ShowDialog blocks here until the window closes, and the main window cannot be used
            // meanwhile.
            wind.ShowDialog();
            #endregion

        }
       
    }
}

/*
 * Holds the state of one room in the appointment editor: its number, lock flag, and the text,
 * colour and function code of its order button. Every property raises change notification through
 * SetProperty. The room keeps a reference to the editor view model passed to its constructor. Its
 * button command hands the room itself back to that editor's ChangeRoomState, so the editor
 * decides what a click changes.
 */
using BN_Base.Commands;

namespace BN_Base.ViewModels.JsAppoint
{
    public class AppointRoomViewModel : BaseViewModel
    {
        #region 私有字段
        private string roomNo;
        private bool isLock;
        private string btnText;
        private string btnColor;
        private string funcCode;
        private DelegateCommand onBtnClickCommand;
        /// <summary>
        /// Back-reference to the editor that owns this room; it is set in the constructor and is
        /// the only target of the button command.
        /// </summary>
        private JsAppointEditViewModel1 editViewModel;
        #endregion

        #region 公开属性
        public string RoomNo {
            get { return this.roomNo; }
            set {  SetProperty(ref this.roomNo, value); }
        }
        /// <summary>
        /// 是否锁定房间
        /// </summary>
        public bool IsLock {
            get { return this.isLock; }
            set {     SetProperty(ref this.isLock, value); }
        }
        /// <summary>
        /// 下单按钮文本
        /// </summary>
        public string BtnText {
            get { return this.btnText; }
            set {  SetProperty(ref this.btnText, value); }
        }
        /// <summary>
        /// 下单按钮颜色
        /// </summary>
        public string BtnColor {
            get { return this.btnColor; }
            set {  SetProperty(ref this.btnColor, value); }
        }
        /// <summary>
        /// 功能代码
        /// </summary>
        public string FuncCode {
            get { return this.funcCode; }
            set {  SetProperty(ref this.funcCode, value); }
        }
        public DelegateCommand OnBtnClickCommand {
            get { return this.onBtnClickCommand; }
            set {  SetProperty(ref this.onBtnClickCommand, value); }
        }
        /// <summary>
        /// The command lambda reads this property when it runs, not when it is created, so
        /// replacing the editor here redirects later clicks to the new editor.
        /// </summary>
        public JsAppointEditViewModel1 viewModel {
            get { return this.editViewModel; }
            set {  SetProperty(ref this.editViewModel, value); }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// The editor is stored before the command is built, so the command always has a target to
        /// call.
        /// </summary>
        public AppointRoomViewModel(JsAppointEditViewModel1 viewModel)
        {
            this.viewModel = viewModel;
            // The command ignores its parameter and passes this room instance, so the editor
            // learns which room was clicked from the object itself rather than from a
            // CommandParameter binding.
            this.OnBtnClickCommand = new DelegateCommand((o) => true, d =>
            {
                this.viewModel.ChangeRoomState(this);
            }, null);
        }
        #endregion
    }
}

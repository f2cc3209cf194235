/*
 * Holds a pending extension, in minutes, for a room's first billing period and applies it to the
 * room detail view model passed in. The plus and minus commands step the value by 30, from 0 up to
 * 240. The button command adds the value to the room's current FstTypeHours, appends a note with
 * that total to the hour discount text through the room view model's ChangeRoomHourDiscCommand,
 * and then stores the total back into FstTypeHours.
 */
using BBA01.ViewModels.RoomDetial1;
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Base.ViewModels;

namespace BBA01.ViewModels
{
    public class RestAddTimeViewModel : BaseViewModel
    {
        /// <summary>
        /// 延时分钟数
        /// </summary>
        public int DefaultOpenHours
        {
            get { return defaultOpenHours; }
            set { defaultOpenHours = value; OnPropertyChanged(); }
        }
        private int defaultOpenHours;

        /// <summary>
        ///  OnClickButtonCommand
        /// </summary>
        public DelegateCommand OnClickButtonCommand
        {
            get;
            set;
        }

        /// <summary>
        ///  OnClickSubCommand
        /// </summary>
        public DelegateCommand OnClickSubCommand
        {
            get;
            set;
        }
        /// <summary>
        ///  OnClickPlusCommand
        /// </summary>
        public DelegateCommand OnClickPlusCommand
        {
            get;
            set;
        }

        /// <summary>
        ///  RoomViewModel对象
        /// </summary>
        public BBA01.ViewModels.RoomDetial1.RoomDetail1ViewModel roomViewModel
        {
            get;
            set;
        }

        /// <summary>
        ///  构造函数
        /// </summary>
        public RestAddTimeViewModel(RoomDetail1ViewModel roomViewModel)
        {
            // Starts at 30, the same size as one step of the plus and minus commands.
            this.DefaultOpenHours = 30;
            this.roomViewModel = roomViewModel;

            //加事件
            this.OnClickButtonCommand = new DelegateCommand((e) => {
                // The total is the pending minutes plus FstTypeHours parsed as an int. For
                // example, 30 + 60 gives 90. int.Parse throws if FstTypeHours is not a whole
                // number.
                var newText = roomViewModel.Model.RoomDetailM.HourRoomDiscText + " 注：房费时间加长" +(this.DefaultOpenHours+int.Parse(roomViewModel.Model.RoomDetailM.FstTypeHours)) + "分钟" +",后续将以小时方式计算";
                roomViewModel.ChangeRoomHourDiscCommand.Execute(newText);

                // Runs after the note is built, so the note and the stored value use the same
                // pre-click FstTypeHours. Clicking again adds the pending minutes on top of the
                // new total.
                roomViewModel.Model.RoomDetailM.FstTypeHours = (this.DefaultOpenHours + int.Parse(roomViewModel.Model.RoomDetailM.FstTypeHours)).ToString();
            },(o)=>true);

            //加事件
            this.OnClickSubCommand = new DelegateCommand((e) => { if (this.DefaultOpenHours > 0) this.DefaultOpenHours = this.DefaultOpenHours - 30; },(o)=>true);
            //加事件
            this.OnClickPlusCommand = new DelegateCommand((e) => { if (this.DefaultOpenHours < 240) this.DefaultOpenHours = this.DefaultOpenHours + 30; },(o)=>true);
        }
    }
}

/*
 * Provides the bindable surface of a room board tile: read-only aliases onto the room model, an
 * overtime level taken from the owning view model's filter, a visibility flag, and status texts
 * and brushes stored in a locked dictionary keyed by property name. Small additions to the status,
 * overtime and function view models expose the values their lists bind to.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace BBA01.ViewModels
{
    /// <summary>
    /// 房间在房态看板上的显示状态 (可见、颜色、超时等级)
    /// </summary>
    public partial class RoomInfoViewModel
    {
        private bool _visible = true;

        /// <summary>
        /// These aliases read the model on every access, so they reflect its current values but
        /// raise no notification when it changes.
        /// </summary>
        public string ROOM_NO { get { return model.code; } }
        public string ROOM_UID { get { return model.uid; } }
        public string RSV_NO { get { return model.uid; } }
        public string GROUP_ROOM_NO { get { return model.groupRoom; } }
        public string STATUS { get { return model.status.ToString(); } }
        public string CLEAN_METHOD { get { return model.dirtyFlg; } }
        public int ELAPSEDTIME { get { return model.hours; } }

        /// <summary>
        /// 超时等级: 服务端列出的超时房间为红, 其余为绿
        /// </summary>
        public string OVERTIME_STATUS
        {
            // Without an owning view model the level is green. The value is computed on each read
            // and sends no notification when the overtime set changes.
            get { return viewModel != null && viewModel.Filter.OverTimeRooms.Contains(model.code) ? BBA01MainViewModel.RoomOverTimeStatusConst.RED : BBA01MainViewModel.RoomOverTimeStatusConst.GREEN; }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; OnPropertyChanged(nameof(Visible)); }
        }

        public bool IsEnable { get; set; }
        public bool AutoLockFlg { get; set; }
        public string OverTimeStata { get; set; }
        public string STATUS_NAME { get { return Get<string>(); } set { Put(value); } }
        public Brush StatusBackGround { get { return Get<Brush>(); } set { Put(value); } }
        public Brush StatusForeground { get { return Get<Brush>(); } set { Put(value); } }
        public Brush OverTimeBackground { get { return Get<Brush>(); } set { Put(value); } }
        public Brush OverTimeForeground { get { return Get<Brush>(); } set { Put(value); } }
        public Brush AutoLockFgBackGround { get; set; }
        public Brush AutoLockFgForeground { get; set; }

        /// <summary>
        /// Backing store for the Get/Put properties. CallerMemberName supplies each property's name
        /// as the key.
        /// </summary>
        private readonly Dictionary<string, object> board = new Dictionary<string, object>();

        private T Get<T>([CallerMemberName] string name = null)
        {
            // A name that has never been set returns default, which is null for STATUS_NAME and
            // the brushes.
            lock (board)
                return board.TryGetValue(name, out object v) ? (T)v : default(T);
        }

        private void Put(object value, [CallerMemberName] string name = null)
        {
            lock (board)
                board[name] = value;
            // Notification is raised after the value is stored and outside the lock, so handlers
            // that read the property back see the new value.
            OnPropertyChanged(name);
        }

        public string GetBrush()
        {
            return BackColor;
        }
    }

    public partial class RoomStatusViewModel
    {
        /// <summary>
        /// Copies the key, name and status codes from the item after the constructor that takes the
        /// item's owner has run.
        /// </summary>
        public RoomStatusViewModel(RoomStatusItem item) : this(item.Owner)
        {
            TypeStatus = item.Key;
            TypeName = item.Name;
            STATUS = item.Codes;
        }

        /// <summary>
        /// 该项包含的状态码
        /// </summary>
        public string STATUS { get; set; } = "";

        /// <summary>
        /// 该项的房间显示在看板上
        /// </summary>
        public bool IsSelected { get; set; }
    }

    public partial class RoomOverTimeViewModel
    {
        /// <summary>
        /// Every overtime filter item carries the red level, which is the value OVERTIME_STATUS
        /// gives to overtime rooms.
        /// </summary>
        public string STATUS { get { return BBA01MainViewModel.RoomOverTimeStatusConst.RED; } }
        public bool IsSelected { get; set; }
    }

    public partial class FuncViewModel
    {
        /// <summary>
        /// Function exposes FuncCode under the name that bindings use.
        /// </summary>
        public string Function { get { return FuncCode; } }
    }
}

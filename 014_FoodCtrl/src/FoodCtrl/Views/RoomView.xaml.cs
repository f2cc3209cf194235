namespace FoodCtrl.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using FoodCtrl.ViewModels.Room;


    /// <summary>
    /// RoomView.xaml에 대한 상호 작용 논리
    /// 타입명.inc
    /// </summary>
    public partial class RoomView : UserControl
    {
        #region << Properties & Fields >>
        bool hasLoaded = false;
        #endregion << Properties & Fields >>

        #region << Constructors >>
        /// <summary>
        /// 생성자
        /// </summary>
        public RoomView()
        {
            this.InitializeComponent();
            // Each RoomView creates its own service and model. The room list is filled on Loaded,
            // not here. The null-conditional call there skips the update if DataContext is not a
            // RoomViewModel.
            this.DataContext = new RoomViewModel(new IServices.FoodCtrlService.FoodCtrlService());
        }
        #endregion << Constructors >>

        #region << Method(Event용) >>
        /// <summary>
        /// MyCtrlView 가 로드 된 후 발생하는 이벤트, 함수
        /// </summary>
        /// <param name="o">Event Sender되는 객체</param>
        /// <param name="as">Event 인자, <see cref="RoutedEventArgs"/></param>
        void MyCtrlView_Loaded(object o, RoutedEventArgs @as)
        {
            (this.DataContext as RoomViewModel)?.UpdateRoomList();
        }

        /// <summary>
        /// MyCtrlView 가 UnLoaded 된 후 발생하는 이벤트, 함수
        /// </summary>
        /// <param name="o">Event Sender되는 객체</param>
        /// <param name="as">Event 인자, <see cref="RoutedEventArgs"/></param>
        void MyCtrlView_Unloaded(object o, RoutedEventArgs @as)
        {
        }

        #endregion << Method(Event용) >>
    }
}

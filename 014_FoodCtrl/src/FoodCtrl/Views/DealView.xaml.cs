namespace FoodCtrl.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using FoodCtrl.ViewModels.Deal;


    /// <summary>
    /// DealView.xaml에 대한 상호 작용 논리
    /// 타입명.inc
    /// </summary>
    public partial class DealView : UserControl
    {
        #region << Properties & Fields >>
        bool hasLoaded = false;
        #endregion << Properties & Fields >>

        #region << Constructors >>
        /// <summary>
        /// 생성자
        /// </summary>
        public DealView()
        {
            // The model is assigned after the components are created, so bindings resolve against
            // it.
            this.InitializeComponent();
            // Each DealView builds its own model, so the copies in FoodCtrlView and FoodMainView
            // keep separate lists.
            DealViewModel vm = new DealViewModel();
            // Width starts at the model's default value.
            vm.Width = vm.DefaultWidth;
            // Loaded casts this DataContext back to DealViewModel and reloads the list each time
            // the view is shown.
            this.DataContext = vm;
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
            //列表与已送达数 (TotalCount) 同一次取得
            (this.DataContext as DealViewModel).UpdateDealList();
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

		private void scrollViewer1_ScrollChanged(object o, System.Windows.Input.MouseWheelEventArgs @as)
		{
		}
	}
}

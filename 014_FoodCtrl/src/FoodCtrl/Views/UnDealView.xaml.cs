namespace FoodCtrl.Views
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using FoodCtrl.ViewModels.UnDeal;


    /// <summary>
    /// UnDealView.xaml에 대한 상호 작용 논리
    /// 타입명.inc
    /// </summary>
    public partial class UnDealView : UserControl
    {
        #region << Properties & Fields >>
        /// <summary>
        /// Guards one-time MQTT setup: the first Loaded starts it, and later loads only refresh the
        /// lists. The flag is per instance, so every new UnDealView sets up MQTT again.
        /// </summary>
        bool hasLoaded = false;

        /// <summary>
        /// 正在显示的未处理界面
        /// </summary>
        public static UnDealView Instance { get; private set; }
        #endregion << Properties & Fields >>

        #region << Constructors >>
        /// <summary>
        /// 생성자
        /// </summary>
        public UnDealView()
        {
            this.InitializeComponent();
            // The most recently constructed view holds Instance until a load resets it.
            Instance = this;
            this.DataContext = new UnDealViewModel();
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
            UnDealViewModel vm = this.DataContext as UnDealViewModel;
            // Another UnDealView may have been built since this one, so Instance is reset to the
            // view being shown.
            Instance = this;
            // Unloaded does nothing, so the MQTT setup is kept across unload and reload.
            if (!hasLoaded)
            {
                hasLoaded = true;
                vm.InitMqtt();
            }
            // Both lists are re-fetched on every load, and on the first load this happens after
            // MQTT setup.
            vm.UpdateUnDealOrderList();
            vm.UpdateUnDealCallList();
        }

        /// <summary>
        /// 菜上齐: 处理选中的包间
        /// </summary>
        void OnDealServe(object o, RoutedEventArgs @as)
        {
            (this.DataContext as UnDealViewModel).DealServe(this.listRoomOrders.SelectedItems.Cast<object>().ToList());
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
		private void scrollViewer_ScrollChanged(object o, System.Windows.Input.MouseWheelEventArgs @as)
		{
		}
	}
}

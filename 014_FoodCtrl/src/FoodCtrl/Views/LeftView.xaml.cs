using System.Windows;
using System.Windows.Controls;
using FoodCtrl.ViewModels;
using FoodCtrl.ViewModels.Room;
using FoodCtrl.ViewModels.UnDeal;

namespace FoodCtrl.Views
{
	/// <summary>
	/// LeftView.xaml에 대한 상호 작용 논리
	/// 타입명.inc
	/// </summary>
	public partial class LeftView : UserControl
	{
	#region << Constructors >>
	    /// <summary>
	    /// 생성자
	    /// </summary>
	    public LeftView()
	    {
	        this.InitializeComponent();
	        // Room gets its own FoodCtrlService and model, separate from those RoomView creates.
	        // UnDeal is likewise separate from the model UnDealView builds. IsVisUnDeal is set to
	        // "Visible" here because LeftViewModel leaves it unset.
	        this.DataContext = new LeftViewModel
	        {
	            Room = new RoomViewModel(new IServices.FoodCtrlService.FoodCtrlService()),
	            UnDeal = new UnDealViewModel(),
	            IsVisUnDeal = "Visible"
	        };
	    }
	#endregion << Constructors >>
		
	#region << Method(Event용) >>
	    #region << MyCtrlView 가 로드 된 후 발생하는 이벤트, 함수 >>
	    /// <summary>
	    /// MyCtrlView 가 로드 된 후 발생하는 이벤트, 함수
	    /// </summary>
	    /// <param name="o">Event Sender되는 객체</param>
	    /// <param name="as">Event 인자, <see cref="RoutedEventArgs"/></param>
	    void MyCtrlView_Loaded(object o, RoutedEventArgs @as)
	    {
		}
	    #endregion

	#region << MyCtrlView 가 UnLoaded 된 후 발생하는 이벤트, 함수 >>
	    /// <summary>
	    /// MyCtrlView 가 UnLoaded 된 후 발생하는 이벤트, 함수
	    /// </summary>
	    /// <param name="o">Event Sender되는 객체</param>
	    /// <param name="as">Event 인자, <see cref="RoutedEventArgs"/></param>
	    void MyCtrlView_Unloaded(object o, RoutedEventArgs @as)
	    {
	    }
	#endregion
	#endregion << Method(Event용) >>
		private void scrollViewer1_ScrollChanged(object o, System.Windows.Input.MouseWheelEventArgs @as)
		{
		}
		private void scrollViewer4_ScrollChanged(object o, System.Windows.Input.MouseWheelEventArgs @as)
		{
		}
		private void scrollViewer_ScrollChanged(object o, System.Windows.Input.MouseWheelEventArgs @as)
		{
		}
		private void scrollViewer3_ScrollChanged(object o, System.Windows.Input.MouseWheelEventArgs @as)
		{
		}
	}
}

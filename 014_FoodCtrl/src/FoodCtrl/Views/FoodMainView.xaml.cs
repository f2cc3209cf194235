/*
 * Loads the XAML and binds it to a FoodMainViewModel holding new RoomView, UnDealView and DealView
 * instances.
 */
namespace FoodCtrl.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using FoodCtrl.ViewModels;


    /// <summary>
    /// FoodMainView.xaml에 대한 상호 작용 논리
    /// 타입명.inc
    /// </summary>
    public partial class FoodMainView : UserControl
    {
        #region << Constructors >>
        /// <summary>
        /// 생성자
        /// </summary>
        public FoodMainView()
        {
            this.InitializeComponent();
            // Creating the UnDealView here also makes it the static UnDealView.Instance.
            this.DataContext = new FoodMainViewModel
            {
                RoomCtrl = new RoomView(),
                UnDealCtrl = new UnDealView(),
                DealCtrl = new DealView()
            };
        }
        #endregion << Constructors >>
    }
}

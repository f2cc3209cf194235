/*
 * Loads the XAML, then sets DataContext to a FoodCtrlViewModel holding a new DealView and
 * LeftView, so each FoodCtrlView owns its own child views.
 */
namespace FoodCtrl.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using FoodCtrl.ViewModels;


    /// <summary>
    /// FoodCtrlView.xaml에 대한 상호 작용 논리
    /// 타입명.inc
    /// </summary>
    public partial class FoodCtrlView : UserControl
    {
        #region << Constructors >>
        /// <summary>
        /// 생성자
        /// </summary>
        public FoodCtrlView()
        {
            this.InitializeComponent();
            this.DataContext = new FoodCtrlViewModel
            {
                DealCtrl = new DealView(),
                LeftCtrl = new LeftView()
            };
        }
        #endregion << Constructors >>
    }
}

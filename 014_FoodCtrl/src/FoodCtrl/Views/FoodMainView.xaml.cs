namespace FoodCtrl.Views
{
    using System.Diagnostics; // for debug output
    using System.Windows;
    using System.Windows.Controls;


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
        }
        #endregion << Constructors >>
    }
}

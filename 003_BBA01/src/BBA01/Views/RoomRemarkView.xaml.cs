/*
 * Code-behind for a user control whose remark view model wraps the given room detail view model.
 */
using System.Windows;
using System.Windows.Controls;
using BBA01.ViewModels;
using BN_Base.Utils;

namespace BBA01.Views
{
    /// <summary>
    /// RoomRemarkView.xaml の相互作用ロジック
    /// </summary>
    public partial class RoomRemarkView : UserControl
    {
        //. 构造函数
        public RoomRemarkView( BBA01.ViewModels.RoomDetial1.RoomDetail1ViewModel roomViewModel )
        {
            InitializeComponent();
            DataContext = new BBA01.ViewModels.RoomDetial1.RoomRemarkViewModel( roomViewModel );
        }
    }
}

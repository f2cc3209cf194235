using System.Windows;
using System.Windows.Controls;
using BBA01.ViewModels;
using BN_Base.Utils;
using BN_Base.Service;
using BN_Base.Ctrls;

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
        }
    }
}

/*
 * Code-behind for the incoming-card row view. It only loads its XAML.
 */
using System.Windows.Controls;

namespace MemberCtrl.Views
{
    /// <summary>
    /// 一张转入卡 (TransferDetailViewModel)
    /// </summary>
    public partial class TransferDetailsView : UserControl
    {
        public TransferDetailsView()
        {
            InitializeComponent();
        }
    }
}

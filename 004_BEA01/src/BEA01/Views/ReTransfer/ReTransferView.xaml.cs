/*
 * Builds the cancel-transfer window and passes the window itself to its view model.
 */
using System.Windows;
using BEA01.ViewModels.ReTransfer;

namespace BEA01.Views
{
    /// <summary>
    /// 取消转账: 按手牌查转账记录, 取消勾选的转账
    /// </summary>
    public partial class ReTransferView : Window
    {
        public ReTransferView()
        {
            InitializeComponent();
            this.DataContext = new ReTransferViewModel(this);
        }
    }
}

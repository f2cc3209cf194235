/*
 * Balance transfer window. It registers brushes used by the transfer-in rows and creates a
 * MemberTransferViewModel. The view model is set as the delegate of MemberCardOriginExcute, which
 * starts at once and is disposed on close. ClearTextBox empties the amounts of every transfer-in
 * row.
 */
using System.Windows;
using System.Windows.Media;
using BN_Utils.Utils.MemberCard;
using MemberCtrl.ViewModels;

namespace MemberCtrl.Views
{
    /// <summary>
    /// 余额转移: 刷转出卡, 添加转入卡和金额
    /// </summary>
    public partial class MemberTransferView : Window
    {
        public MemberTransferView(string memberCardId)
        {
            InitializeComponent();
            AddBrush("RedBrush", Brushes.Red);
            AddBrush("TileBorderBrush", Brushes.DimGray);
            var viewModel = new MemberTransferViewModel(this, memberCardId);
            MemberCardOriginExcute.SetMemberCardExecuteDelegate(viewModel);
            MemberCardOriginExcute.Excute();
            this.Closed += (s, e) => MemberCardOriginExcute.Dispose();
        }

        /// <summary>
        /// 读卡失败: 清空转入金额
        /// </summary>
        public void ClearTextBox()
        {
            // When DataContext is not a MemberTransferViewModel or SourceTransfer is null, an
            // empty collection is used and no row changes.
            foreach (var transfer in (DataContext as MemberTransferViewModel)?.SourceTransfer ?? new System.Collections.ObjectModel.ObservableCollection<TransferDetailViewModel>())
            {
                transfer.StrRealAmt = null;
                transfer.StrGiveAmt = null;
            }
        }

        /// <summary>
        /// 转入卡的提示用到的画刷
        /// </summary>
        private static void AddBrush(string key, Brush brush)
        {
            // A key is added only once per application, so an existing definition is kept; without
            // an Application nothing is added.
            if (Application.Current != null && !Application.Current.Resources.Contains(key))
            {
                Application.Current.Resources[key] = brush;
            }
        }
    }
}

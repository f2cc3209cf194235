/*
 * Window for checking out on credit. It fills its view model's hand-card list from the room's
 * entries, and offers an HTTP helper and an OK message box that the view model can use.
 */
using System.Collections.ObjectModel;
using System.Windows;
using BBA01.Models;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// 挂账退房
    /// </summary>
    public partial class KfCreditView : Window
    {
        public KfCreditView(KfDRoomModel model)
        {
            InitializeComponent();
            var viewModel = new KfCreditViewModel(this, model);
            // The entries are copied into an ObservableCollection; a null model or a null
            // EnterList gives an empty collection instead of null.
            viewModel.SourceHandCard = new ObservableCollection<KfEnterInfo>(model?.EnterList ?? new System.Collections.Generic.List<KfEnterInfo>());
            DataContext = viewModel;
        }

        /// <summary>
        /// 客房请求 (按请求码)
        /// </summary>
        public BN_Base.Common.HttpUtils http { get; } = new BN_Base.Common.HttpUtils();

        public void ShowMsgBox(string msg)
        {
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "提示", MessageBoxButton.OK);
        }
    }
}

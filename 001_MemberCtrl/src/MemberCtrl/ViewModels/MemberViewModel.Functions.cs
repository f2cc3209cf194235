/*
 * Builds the member function menu from the Functions table and opens the chosen function as a
 * modal window. InitFunctions turns each row into a FunctionViewModel, keeping table order.
 * RefreshFunc reads SelectedViewMode, turns its FuncCode into a window through CreateView and
 * shows it. After face auth or card reading it then opens a MemberQueryView for the member that
 * was found. Every code in the table needs a matching case in CreateView, or selecting that entry
 * does nothing.
 */
using System.Collections.ObjectModel;
using System.Windows;
using MemberCtrl.Views;

namespace MemberCtrl.ViewModels
{
    public partial class MemberViewModel
    {
        /// <summary>
        /// 菜单: 功能代码, 名称
        /// </summary>
        private static readonly string[,] Functions =
        {
            { "query", "会员查询" },
            { "sale", "会员售卡" },
            { "recharge", "会员充值" },
            { "transfer", "余额转移" },
            { "salelist", "售卡记录" },
            { "use", "使用记录" },
            { "faceauth", "刷脸查询" },
            { "readcard", "读卡查询" },
        };

        private void InitFunctions()
        {
            // A new collection is made on each call, so calling again replaces the menu rather
            // than appending to it.
            SourceMemberFunctions = new ObservableCollection<FunctionViewModel>();
            for (int i = 0; i < Functions.GetLength(0); i++)
            {
                SourceMemberFunctions.Add(new FunctionViewModel(this) { FuncCode = Functions[i, 0], FuncName = Functions[i, 1] });
            }
        }

        /// <summary>
        /// 打开选中的功能
        /// </summary>
        public void RefreshFunc()
        {
            FunctionViewModel func = SelectedViewMode;
            // A null selection and an unknown code both end with no window, so nothing is shown.
            Window view = func == null ? null : CreateView(func.FuncCode);
            if (view == null)
            {
                return;
            }
            func.ViewContent = view;
            // WPF rejects an Owner window that has not been shown yet, so ownership is only set
            // once the main window is loaded.
            if (Application.Current?.MainWindow?.IsLoaded == true)
            {
                view.Owner = Application.Current.MainWindow;
            }
            bool? result = view.ShowDialog();
            // Face auth needs both an OK result and a non-empty memberId; card reading only needs
            // a card, whatever the dialog result.
            if (result == true && view is FaceAuthView faceAuth && !string.IsNullOrEmpty(faceAuth.memberId))
            {
                new MemberQueryView(faceAuth.memberId).ShowDialog();
            }
            if (view is ReadingCardView reading && reading.Card != null)
            {
                new MemberQueryView(reading.Card.cardNo).ShowDialog();
            }
        }

        /// <summary>
        /// Each call builds a new window; transfer and face auth start with no preset card or
        /// member.
        /// </summary>
        private static Window CreateView(string funcCode)
        {
            switch (funcCode)
            {
                case "query": return new MemberQueryView();
                case "sale": return new MemberSaleView();
                case "recharge": return new MemberRechargeView();
                case "transfer": return new MemberTransferView(null);
                case "salelist": return new MemberSaleListView();
                case "use": return new MemberUseView();
                case "faceauth": return new FaceAuthView(null);
                case "readcard": return new ReadingCardView();
                default: return null;
            }
        }
    }
}

/*
 * Runs a member query by putting the typed text into the MemberQueryViewModel bound to the
 * ScrollViewer and executing its submit command. Afterwards it shows on the Snackbar any error
 * message the view model set.
 */
using System.Windows.Controls;
using BN_Utils;
using MaterialDesignThemes.Wpf;
using MemberCtrl.ViewModels;

namespace MemberCtrl.Bll
{
    /// <summary>
    /// 会员查询: 由查询视图的视图模型按输入查询 (IMemberService.GetMemberInfo)
    /// </summary>
    public class QueryCtrl
    {
        public void MemberQuery(string text, Snackbar snackbar, ScrollViewer scrollViewer)
        {
            var viewModel = scrollViewer.DataContext as MemberQueryViewModel;
            // If the ScrollViewer's DataContext is not a MemberQueryViewModel, the call does
            // nothing and shows no tip.
            if (viewModel == null)
            {
                return;
            }
            viewModel.InputText = text;
            viewModel.OnSubmitInputCommand.Execute(null);
            if (!string.IsNullOrEmpty(viewModel.ErrMessage))
            {
                SnackbarTools.ShowTip(viewModel.ErrMessage, snackbar);
            }
        }
    }
}

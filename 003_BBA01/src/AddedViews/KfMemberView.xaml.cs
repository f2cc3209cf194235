/*
 * Window for choosing among a given list of members; the list and this window go to the view
 * model, which becomes the DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using BBA01.Models;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// KfMemberView.xaml 的交互逻辑
    /// </summary>
    public partial class KfMemberView : Window
    {
        public KfMemberView(List<KfMemberModel> list)
        {
            InitializeComponent();
            DataContext = new KfMemberViewModel(this, list);
        }
    }
}

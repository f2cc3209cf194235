/*
 * Builds the update window and sets an UpdatingViewModel, given this window, the version data and
 * the flag, as its DataContext.
 */
using System.Windows;
using BAA00.Models;
using BNManagerProject.ViewModel;

namespace BNManagerProject.Views
{
    /// <summary>
    /// 版本更新: 下载更新文件 (UpdatingViewModel)
    /// </summary>
    public partial class UpdatingView : Window
    {
        public UpdatingView(VersionModel verModel, bool flg)
        {
            InitializeComponent();
            this.DataContext = new UpdatingViewModel(this, verModel, flg);
        }
    }
}

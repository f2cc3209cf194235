/*
 * Window for editing guest details; its view model is created with the window and exposed as a
 * public field for callers to fill.
 */
using System.Windows;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views
{
    /// <summary>
    /// 住客信息的修改
    /// </summary>
    public partial class KfDPersonInfoChgView : Window
    {
        public readonly KfDPersonInfoChgViewModel _vm = new KfDPersonInfoChgViewModel();

        public KfDPersonInfoChgView()
        {
            InitializeComponent();
            DataContext = _vm;
        }
    }
}

/*
 * Dialog for adding guests to a room. Its view model receives this window, the room model and an
 * optional enterId, which is null when omitted. The add button runs the view model's
 * OnSubmitCommand with a null parameter. Escape closes the window.
 */
using System.Windows;
using System.Windows.Input;
using BBA01.Models;
using BN_Utils;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// 添加入住人数的界面
    /// </summary>
    public partial class KfAddPersonView : Window
    {
        #region[控件业务实现--] 
        public KfAddPersonView(KfDRoomModel custInfo, string enterId = null)
        {
            InitializeComponent();
            DataContext = new BBA01.ViewModels.KfMode.KfAddPersonViewModel(this, custInfo, enterId);
        }

        #endregion


        private void OnKeyDownHandler(object e, KeyEventArgs m)
        {
            if (m.Key == Key.Escape) OnCloseWindow();
        }

        private void BtnPersonAdd(object e, RoutedEventArgs m)
        {
            //提交登记, 成功后关闭
            (DataContext as BBA01.ViewModels.KfMode.KfAddPersonViewModel).OnSubmitCommand.Execute(null);
        }

        public void OnCloseWindow()
        {
            Close();
        }
    }

}

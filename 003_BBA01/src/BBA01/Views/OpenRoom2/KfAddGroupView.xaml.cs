/*
 * Dialog for adding a group to a room. All setup is a view model built with this window and the
 * room id. Escape closes the window through OnCloseWindow.
 */
using System.Windows;
using System.Windows.Input;
using BN_Utils;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// 添加分组的界面
    /// </summary>
    public partial class KfAddGroupView : Window
    {
        #region[控件业务实现--] 

        public KfAddGroupView(string roomId)
        {
            InitializeComponent();
            // The view model gets the window itself.
            DataContext = new BBA01.ViewModels.KfMode.KfAddGroupViewModel(this, roomId);
        }

        #endregion

        private void OnKeyDownHandler(object e, KeyEventArgs m)
        {
            if (m.Key == Key.Escape) OnCloseWindow();
        }

        private void BtnGroupAdd(object e, RoutedEventArgs m)
        {
        }


        public void OnCloseWindow()
        {

            Close();
        }
    }
}

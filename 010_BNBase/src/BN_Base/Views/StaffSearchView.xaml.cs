/*
 * Looks up a staff member by number in a dialog and returns the result through staffNo, staffName
 * and staffId. Pressing Enter in the number box queries IBNBaseService, which is resolved from the
 * Ioc container. A match fills the three properties and closes the dialog with DialogResult true.
 * A miss or an exception shows a snackbar message and leaves the dialog open. The close button
 * ends the dialog with DialogResult false.
 */
using BN_Base.IServices;
using BN_Base.Views;
using BN_Base.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Security.Principal;

namespace BN_Base.Views
{
    /// <summary>
    /// StaffSearchView.xaml 的交互逻辑
    /// </summary>
    public partial class StaffSearchView : Window
    {
        string StaffNo;
        string StaffId;
        string TitleText;

        public string staffNo { get; set; }
        public string staffName { get; set; }
        public string staffId { get; set; }
        public StaffSearchView(string title = "员工查询", string staffNo = null, int type = 0)
        {
            InitializeComponent();
            // The view model gets the same title, number and type values that this window
            // receives.
            DataContext = new ViewModels.StaffSearchViewModel(this, title, staffNo, type);

            StaffNo = staffNo;
            TitleText = title;

            // Type 1 recolours the close button with the edit foreground and background from
            // SystemConfig. Other types keep the default look.
            if (type == 1)
            {
                btn_close.Foreground = ((Brush)new BrushConverter().ConvertFrom(SystemConfig.Read().EditForeground));
                btn_close.Background = ((Brush)new BrushConverter().ConvertFrom(SystemConfig.Read().EditBackground));
            }
        }

        private void TextBox_KeyDown(object d, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Empty input is rejected before any service call, and focus goes back to the box.
                if (System.String.IsNullOrEmpty(txtStaffNo.Text))
                {
                    staffSearchSnackeBar.MessageQueue.Enqueue("請輸入員編");
                    txtStaffNo.Focus();
                    return;
                }

                try
                {
                    // 按输入的工号查员工 (同工号框: GetStaffList)
                    var query = Ioc.Container.Instance.Resolve<IBNBaseService>().GetStaffInfoByStaffNoFromSWCTempStaff(txtStaffNo.Text);

                    if (query != null)
                    {
                        staffName = query.staffName;
                        staffNo = query.staffNo;
                        staffId = query.staffId;

                        OnCloseFunc();
                    }
                    else
                    {
                        staffSearchSnackeBar.MessageQueue.Enqueue("没有工号为 " + txtStaffNo.Text + " 的员工");
                    }
                }
                catch (Exception ex)
                {
                    staffSearchSnackeBar.MessageQueue.Enqueue(ex.Message);
                }
            }
        }

        private void btn_close_Click(object d, RoutedEventArgs e)
        {
            // staffName is built from staffNo before staffNo is cleared, so swapping these two
            // lines would change staffName.
            staffName = "user" + staffNo;
            staffNo = string.Empty;
            DialogResult = false;
        }

        public void OnCloseFunc()
        {
            DialogResult = true;
            this.Close();
        }
    }
}

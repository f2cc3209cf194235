/*
 * Staff or operator picker. The constructor titles the window from model.Tag and loads the staff
 * list with GetStaffList, passing the Tag as the type. Each entry is mapped to a StaffItem. A
 * BnException leaves the list empty and shows its message. OK closes the dialog only when a staff
 * member is selected; HideExpand clears the selection.
 */
using System.Linq;
using System.Windows;
using BN_Base.Comm;
using MemberCtrl.Dto.Reprint;
using MemberCtrl.IServices;

namespace MemberCtrl.Views.Pop
{
    /// <summary>
    /// 选择营业员/操作员 (IMemberService.GetStaffList)
    /// </summary>
    public partial class OperAndStaffSelectBox : Window
    {
        /// <summary>
        /// 一名员工: RecordId 为员工ID
        /// </summary>
        public class StaffItem
        {
            public string RecordId { get; set; }

            public string No { get; set; }

            public string Name { get; set; }
        }

        public OperAndStaffSelectBox(MemberSelectStaffAndOperModel model)
        {
            InitializeComponent();
            // Tag 2 means operator; any other value, null included, means sales staff.
            Title = model?.Tag == 2 ? "选择操作员" : "选择营业员";
            try
            {
                // A null response or null stafflist gives an empty list instead of a null
                // ItemsSource.
                lstStaff.ItemsSource = (new IServices.MemberService.MemberService().GetStaffList(new { type = model?.Tag })?.stafflist ?? new System.Collections.Generic.List<BN_Base.Model.StaffSearchModel>())
                    .Select(s => new StaffItem { RecordId = s.staffId, No = s.staffNo, Name = s.staffName }).ToList();
            }
            catch (BnException ex)
            {
                txtError.Text = ex.Message;
            }
        }

        public string menuId { get; set; }

        /// <summary>
        /// 选营业员 (否则选操作员)
        /// </summary>
        public bool staffOperFlag { get; set; }

        /// <summary>
        /// 选中的员工
        /// </summary>
        public StaffItem SelectedItem => lstStaff.SelectedItem as StaffItem;

        /// <summary>
        /// 收起 (关闭后清空选择)
        /// </summary>
        public void HideExpand()
        {
            // Clearing the selection makes SelectedItem null until a new choice is made.
            lstStaff.SelectedItem = null;
        }

        private void btn_ok_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedItem != null)
            {
                // Without a selection OK does nothing, so the dialog stays open.
                DialogResult = true;
            }
        }
    }
}

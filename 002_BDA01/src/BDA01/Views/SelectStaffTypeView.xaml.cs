/*
 * Lets the user pick one staff type from a dictionary of IDs to names and returns the chosen ID
 * through StaffTypeId, closing as a dialog with DialogResult true on Enter or double-click and
 * false through OnCloseWindow.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BDA01.ViewModels.ShowMode2;
using Utility.Tool;

namespace BDA01.Views
{
    /// <summary>
    /// 入住单位窗口
    /// </summary>
    public partial class SelectStaffTypeView : Window
    {

        /// <summary>
        /// 入住单位编号
        /// </summary>
        public string StaffTypeId { get; set; }


        /// <summary>
        /// 入住单位名称
        /// </summary>
        private string StaffTypeName;

        /// <summary>
        /// 是否已经关闭
        /// </summary>
        private bool _closed = false;

        /// <summary>
        /// Create SelectStaffTypeView instance.
        /// </summary>
        /// <param name="staffTypes">Staff type collection</param>
        public SelectStaffTypeView(Dictionary<String, String> staffTypes)
        {
            InitializeComponent();
            this.DataContext = new SelectStaffTypeViewModel(this, staffTypes);
            // Binding the dictionary yields KeyValuePair<string, string> items, which is why both
            // handlers cast SelectedItem to that type; DisplayMemberPath shows the name while the
            // key is kept as the ID.
            this.listview.ItemsSource = staffTypes;
            this.listview.DisplayMemberPath = "Value";
            // Focus goes to the list so Enter key presses reach listview_KeyDown without a click
            // first.
            this.listview.Focus();
        }

        /// <summary>
        /// key enter down            
        /// </summary>
        /// <param name="o"></param>
        /// <param name="s"></param>
        private void listview_KeyDown(object o, KeyEventArgs s)
        {
            if (Key.Enter == s.Key)
            {
                // Marking Enter handled stops the key from routing further through the element
                // tree.
                s.Handled = true;
                if (listview.SelectedItem == null)
                {
                    CusMessageBox.Show("请您选择类型！", "提示", MessageBoxButton.OK, MsgImage.Warning);
                }
                else
                {
                    KeyValuePair<string, string> t = (KeyValuePair<string, string>)listview.SelectedItem;
                    StaffTypeId = t.Key;

                    this.DialogResult = true;
                }

            }
        }
        /// <summary>
        /// 双击选中的类型
        /// </summary>
        private void listview_MouseDoubleClick(object o, MouseButtonEventArgs s)
        {
            if (listview.SelectedItem == null) return;
            StaffTypeId = ((KeyValuePair<string, string>)listview.SelectedItem).Key;
            this.DialogResult = true;
        }

        public void OnCloseWindow()
        {
            // The flag makes repeated calls harmless: only the first one sets DialogResult to
            // false.
            if (this._closed) return;
            this._closed = true;
            this.DialogResult = false;
        }

    }
}

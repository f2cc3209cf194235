/*
 * Builds in code a small window that lists Common.workAreaList and lets the user pick one work
 * area. Confirming with a selection stores that area's name and id as the single inner list of
 * keyValuePairs, then closes the window. Confirming with no selection just closes and leaves
 * keyValuePairs null. ShowEditNo replaces the plain name display with an item template showing the
 * id followed by the name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using BN_Base.Comm;
using BN_Base.Model;

namespace BN_Base.Forms
{
    /// <summary>
    /// 选择部门 (本机的营业区域): 确定后 keyValuePairs[0] = { 名称, 编号 }
    /// </summary>
    public class ProfessionDepartForm : Window
    {
        private readonly ListBox list = new ListBox { Height = 300 };

        /// <summary>
        /// Stays null until OK is clicked with an area selected, so callers read it after the
        /// window closes.
        /// </summary>
        public List<List<object>> keyValuePairs { get; private set; }

        public ProfessionDepartForm()
        {
            this.Title = "选择部门";
            this.Width = 320;
            this.SizeToContent = SizeToContent.Height;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.list.ItemsSource = Common.workAreaList;
            this.list.DisplayMemberPath = "areaName";
            var ok = new Button { Content = "确定", IsDefault = true, Margin = new Thickness(0, 8, 0, 0) };
            ok.Click += (s, e) =>
            {
                if (this.list.SelectedItem is WorkAreaModel area)
                {
                    this.keyValuePairs = new List<List<object>> { new List<object> { area.areaName, area.areaId } };
                }
                this.Close();
            };
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(this.list);
            panel.Children.Add(ok);
            this.Content = panel;
        }

        /// <summary>
        /// 列出部门时带编号
        /// </summary>
        public void ShowEditNo()
        {
            // DisplayMemberPath must be cleared before ItemTemplate is set, because WPF does not
            // allow both on one ItemsControl.
            this.list.DisplayMemberPath = null;
            var text = new FrameworkElementFactory(typeof(TextBlock));
            var binding = new MultiBinding { StringFormat = "{0} {1}" };
            binding.Bindings.Add(new Binding("areaId"));
            binding.Bindings.Add(new Binding("areaName"));
            text.SetBinding(TextBlock.TextProperty, binding);
            this.list.ItemTemplate = new DataTemplate { VisualTree = text };
            this.list.ItemsSource = Common.workAreaList;
        }
    }
}

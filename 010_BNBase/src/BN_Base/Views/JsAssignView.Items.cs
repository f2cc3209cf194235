/*
 * Adds and removes service-item rows in the grid that holds Plus_command. Each row is a TextBlock
 * whose Tag is the chosen ItemViewModel. ItemIds reads those tags back in row order for
 * submission.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BN_Base.ViewModels.JsAssign;

namespace BN_Base.Views
{
    public partial class JsAssignView
    {
        private void btn_Close_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.OnCloseFunc();
        }

        /// <summary>
        /// 添加事项: 选中的服务项目加一行
        /// </summary>
        public void plusItem()
        {
            var vm = this.DataContext as JsAssignViewModel;
            // Nothing is added when no item is selected or the DataContext is not a
            // JsAssignViewModel.
            if (vm?.SelectItem == null)
            {
                return;
            }
            var grid = (Grid)Plus_command.Parent;
            grid.RowDefinitions.Add(new RowDefinition());
            var row = new TextBlock { Text = vm.SelectItem.Name, Tag = vm.SelectItem };
            // The new text goes into the row definition just added; for example, with three rows
            // it lands in row index 2.
            Grid.SetRow(row, grid.RowDefinitions.Count - 1);
            grid.Children.Add(row);
        }

        /// <summary>
        /// 加的各行的服务项目 (随指派提交)
        /// </summary>
        public List<string> ItemIds()
        {
            // Ids come out in child order, which is the order the items were added.
            return ((Grid)Plus_command.Parent).Children.OfType<TextBlock>().Select(t => ((ItemViewModel)t.Tag).Id).ToList();
        }

        /// <summary>
        /// 删除事项: 去掉最后加的一行
        /// </summary>
        public void subItem()
        {
            var grid = (Grid)Plus_command.Parent;
            var last = grid.Children.OfType<TextBlock>().LastOrDefault();
            if (last != null)
            {
                grid.Children.Remove(last);
                // The last row definition is removed with its text, so adding twice and removing
                // once leaves one extra row.
                grid.RowDefinitions.RemoveAt(grid.RowDefinitions.Count - 1);
            }
        }
    }
}

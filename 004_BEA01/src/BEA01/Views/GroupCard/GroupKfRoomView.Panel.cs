/*
 * Wraps the group-room window's panelHost so that callers can set its content, and supplies two
 * fillers for it: a wait message and a list of rooms already merged into checkout. Assigning any
 * Window to Content shows roomList instead. PanelList reads the shared PanelGroup.group, so that
 * must be set before a PanelList is built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BEA01.Views
{
    public partial class GroupKfRoomView
    {
        /// <summary>
        /// 本窗口的内容区: 房间列表、等候、已并入的房间
        /// </summary>
        public GroupKfPanel GetParentPanel()
        {
            return new GroupKfPanel(this);
        }
    }

    /// <summary>
    /// 组房窗口的内容区 (设为窗口本身时回到房间列表)
    /// </summary>
    public class GroupKfPanel
    {
        private readonly GroupKfRoomView owner;

        public GroupKfPanel(GroupKfRoomView owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Returns the same instance, so view.Content and Content act on one panel.
        /// </summary>
        public GroupKfPanel view => this;

        public object Content
        {
            get => this.owner.panelHost.Content;
            set => this.owner.panelHost.Content = value is Window ? this.owner.roomList : value;
        }
    }

    /// <summary>
    /// 等候
    /// </summary>
    public class Wait : UserControl
    {
        public Wait()
        {
            this.Content = new TextBlock { Text = "请稍候...", Margin = new Thickness(16) };
        }
    }

    /// <summary>
    /// 已并入结账的房间
    /// </summary>
    public class PanelList : UserControl
    {
        public PanelList()
        {
            var rooms = ViewModels.GroupKfRoom.PanelGroup.group.OpenedRooms;
            this.Content = new TextBlock { Text = "已并入结账: " + string.Join(", ", rooms), Margin = new Thickness(16) };
        }
    }
}

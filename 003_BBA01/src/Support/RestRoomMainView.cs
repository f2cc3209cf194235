/*
 * Holds ten static panel slots for the room detail view, each storing a visibility value and
 * raising Shown whenever it is set to Visible. The setter does not compare with the old value, so
 * setting Visible again raises Shown again.
 */
using System;
using System.Windows;

namespace BBA01.Views
{
    /// <summary>
    /// 房间详情的面板位: 1 为主面板, 2..10 为功能面板; 主面板设为可见即回到主面板
    /// </summary>
    public static class RestRoomMainView
    {
        /// <summary>
        /// 面板位的可见性
        /// </summary>
        public class PanelSlot
        {
            /// <summary>
            /// Slots start hidden until a caller sets them.
            /// </summary>
            private Visibility visibility = Visibility.Hidden;

            public event Action<PanelSlot> Shown;

            public Visibility Visibility
            {
                get { return visibility; }
                set
                {
                    visibility = value;
                    // Hidden and Collapsed only store the value; only Visible notifies listeners,
                    // and it passes the slot itself so one handler can serve all ten.
                    if (value == Visibility.Visible)
                        Shown?.Invoke(this);
                }
            }
        }

        public static readonly PanelSlot tpePnl1 = new PanelSlot();
        public static readonly PanelSlot tpePnl2 = new PanelSlot();
        public static readonly PanelSlot tpePnl3 = new PanelSlot();
        public static readonly PanelSlot tpePnl4 = new PanelSlot();
        public static readonly PanelSlot tpePnl5 = new PanelSlot();
        public static readonly PanelSlot tpePnl6 = new PanelSlot();
        public static readonly PanelSlot tpePnl7 = new PanelSlot();
        public static readonly PanelSlot tpePnl8 = new PanelSlot();
        public static readonly PanelSlot tpePnl9 = new PanelSlot();
        public static readonly PanelSlot tpePnl10 = new PanelSlot();
    }
}

/*
 * Card-number entry view bound to a new MemberViewModel. When the text box named txt gets focus,
 * SetHandCardReading resets the shared GlobalsBase.hand_mumber_focus_status to 0 and clears the
 * swipe placeholder. Pressing Enter opens a modal MemberQueryView for the trimmed text and then
 * empties the box. Mouse-wheel input is turned into a scaled vertical offset on scrollViewer.
 */
using MemberCtrl.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using MemberCtrl.APIRepository;
using System.Timers;
using MaterialDesignThemes.Wpf;
using BN_Utils.Utils;

namespace MemberCtrl.Views
{
	/// <summary>
	/// MemberView.xaml 的交互逻辑
	/// </summary>
	public partial class MemberView : UserControl
    {
        public MemberView()
        {
            InitializeComponent();
            this.DataContext = new MemberViewModel();
        }

        /// <summary>
        /// 根据焦点控件设定会员卡号填写状态
        /// </summary>
        public void SetHandCardReading()
        {
            // The lookup is scoped to this control, so it only finds a focused element inside this
            // view.
            var focusControl = FocusManager.GetFocusedElement(this);
            
            if (focusControl != null)
            {
                var controlName = (focusControl as FrameworkElement)?.Name;
                switch (controlName)
                {
                    // Only the control named txt is handled; focus on any other control leaves the
                    // shared status and the text unchanged.
                    case "txt":
                        //默认为会员卡号备填写状态
                        GlobalsBase.hand_mumber_focus_status = 0;
                        var textBox = focusControl as TextBox;
                        // The text is cleared only on an exact match with the placeholder, so a
                        // card number already typed survives a refocus.
                        if (textBox != null && textBox.Text == "请刷会员卡")
                        {
                            textBox.Text = "";
                        }

                        break;
                    default:
                        break;
                }
            }


        }

        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            SetHandCardReading();
        }

        /// <summary>
        /// 刷卡 (或输入卡号) 回车: 查询该会员卡
        /// </summary>
        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter on empty or whitespace-only text does nothing, and the box keeps its content.
            if (e.Key == Key.Enter && !string.IsNullOrWhiteSpace(txt.Text))
            {
                // ShowDialog blocks until the query window closes, so the box is cleared only
                // after that and is then ready for the next swipe.
                new MemberQueryView(txt.Text.Trim()).ShowDialog();
                txt.Text = "";
            }
        }

        /// <summary>
		/// scrollValue监听方法
		/// </summary>
		/// <param name="d"></param>
		/// <param name="o"></param>
		void ScrollViewerScrollChangedEvent(object d, MouseWheelEventArgs o)
        {
            // One standard wheel notch has Delta 120, so the offset moves 120 * 1.2 / 3 = 48
            // units; scrolling down gives Delta -120, which adds 48.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - o.Delta * 1.2 / 3);
            // Marking the event handled stops it from routing further, so no default wheel scroll
            // is added to this offset.
            o.Handled = true;
        }
    }
}

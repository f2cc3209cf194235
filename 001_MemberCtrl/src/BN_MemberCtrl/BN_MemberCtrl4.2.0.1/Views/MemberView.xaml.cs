using MemberCtrl.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using MemberCtrl.APIRepository;
using System.Timers;
using Utility.Tool;
using MaterialDesignThemes.Wpf;
using BN_Common.Dao;
using BN_Common;
using Dao;
using BN_Utils.Utils;
using Log4Cs;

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
        }

        /// <summary>
        /// 根据焦点控件设定会员卡号填写状态
        /// </summary>
        public void SetHandCardReading()
        {
            var focusControl = FocusManager.GetFocusedElement(this);
            
            if (focusControl != null)
            {
                var controlName = (focusControl as FrameworkElement)?.Name;
                switch (controlName)
                {
                    case "txt":
                        //默认为会员卡号备填写状态
                        GlobalsBase.hand_mumber_focus_status = 0;
                        var textBox = focusControl as TextBox;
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

        /// <summary>
		/// scrollValue监听方法
		/// </summary>
		/// <param name="d"></param>
		/// <param name="o"></param>
		void ScrollViewerScrollChangedEvent(object d, MouseWheelEventArgs o)
        {
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - o.Delta * 1.2 / 3);
            o.Handled = true;
        }
    }
}

/*
 * Area-picking control that builds its AreaDialogViewModel from itself and the calling view, and
 * scrolls its list by fixed steps per wheel notch.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BN_Base.Commands;
using BN_Base.Model;
using BN_Base.View;
using BN_Base.ViewModels;
using TakeOutCtrl.ViewModels;

namespace TakeOutCtrl.Views
{
	public partial class AreaDialog : UserControl
	{
		public WorkAreaModel selectedWorkArea { get; set; }

		public AreaDialog(object upView)
		{
			// The dynamic cast picks the constructor overload from upView's runtime type.
			AreaDialogViewModel viewModel = new AreaDialogViewModel(this, (dynamic)upView);
			base.DataContext = viewModel;
			InitializeComponent();
			scrollViewer.PreviewMouseWheel += ScrollViewerMouseWheelEventHandle;
		}

		private void ScrollViewerMouseWheelEventHandle(object sender, MouseWheelEventArgs e)
		{
			if (e.Delta < 0)
			{
				scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + 80.0);
			}
			else
			{
				scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - 80.0);
			}
			// Handling the event stops the default wheel scroll, so each notch moves exactly 80
			// units, downward for negative Delta.
			e.Handled = true;
		}
	}
}

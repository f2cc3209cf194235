/*
 * A work-area dialog control that scrolls its list sideways. The constructor puts an
 * AreaDialogViewModel, built from this control and the caller's view, under the name vm in an
 * anonymous DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BCA01.ViewModels;
using BN_Base.Model;

namespace BCA01.Views
{
    /// <summary>
    /// AreaDialog.xaml 的交互逻辑
    /// </summary>
    public partial class AreaDialog : UserControl
    {
        public WorkAreaModel selectedWorkArea { get; set; }

        public AreaDialog(dynamic upView)
        { 
            
            // DataContext is set before InitializeComponent, so bindings to vm find it as soon as
            // the XAML loads.
            this.DataContext = new

                              {
                                  vm = new AreaDialogViewModel(this, upView)
                              };
            this.InitializeComponent();
        }

        private void scrollViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A positive Delta (wheel up) scrolls one line left and a negative one scrolls one
            // line right, turning the vertical wheel into horizontal scrolling.
            if (e.Delta > 0)
                scrollViewer.LineLeft();
            else
                scrollViewer.LineRight();
        }
    }
}

/*
 * Code-behind for the main window, whose constructor only loads the XAML-defined content.
 */
namespace BDA01.Views
{
  using System.Windows;

  /// <summary>
  /// BDA01MainView.xaml 的交互逻辑
  /// </summary>
  public partial class BDA01MainView
  {
    public BDA01MainView()
    {
      this.InitializeComponent();
    }
  }
}

/*
 * Shows deposit history through DepositHisViewModel and closes on the close button or Escape. The
 * Escape path also sets AppContext.firstHeader to today's date as yyyy-MM-dd.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BN_Base.Views
{
	/// <summary>
	/// HandDepositHisView.xaml 的交互逻辑
	/// </summary>
	public partial class HandDepositHisView
	{  
		public HandDepositHisView()
		{
			InitializeComponent();
			this.DataContext = new ViewModels.HandDepositHis.DepositHisViewModel(this);
		}
		private void PreviewKeyDown_Close(object sender, KeyEventArgs e)
		{ 
			if (e.Key == Key.Escape)
			{
				Close();
				btn_close_Click(null , null); 
				AppContext.firstHeader = DateTime.Now.ToString("yyyy-MM-dd");
			}
		}

		private void btn_close_Click(object sender, RoutedEventArgs e)
		{
			Close(); 
		}
	}
}

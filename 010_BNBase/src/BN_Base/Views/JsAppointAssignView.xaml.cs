/*
 * Shows the women, man and other head counts of one appointment order, loaded from IBNBaseService
 * while the window is built, and saves edited counts with ChgReserveAssignOrderNew. Refresh
 * reloads the data by opening a new instance for the same order id and closing this one. All three
 * count boxes share one key filter, and several handlers only forward to it or to the save and
 * refresh handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BN_Base.IServices;
using BN_Utils;

namespace BN_Base.Views
{
	/// <summary>
	/// JsAppointAssignView.xaml 的交互逻辑
	/// </summary>
	public partial class JsAppointAssignView
	{
		/// <summary>
		/// Set once in the constructor; save and refresh both use it.
		/// </summary>
		private readonly string orderId;

		public JsAppointAssignView(string orderId)
		{
			InitializeComponent();
			this.orderId = orderId;

			//设置订单号
			Dictionary<string , object> keyvals = new Dictionary<string, object>( ) { { "orderId" , orderId } };

			//获取订单数据
			try
			{
				var genericOr = Ioc.Container.Instance.Resolve<IBNBaseService>().GetAppointOrderDetail(keyvals);
				// A null detail or a missing count is shown as "0".
				textWoman.Text = (genericOr?.women ?? 0).ToString();
				textMan.Text = (genericOr?.man ?? 0).ToString();
				textOther.Text = (genericOr?.other ?? 0).ToString();
			}
			catch (Comm.BnException ex)
			{
				// Only Comm.BnException is reported here; any other exception from the lookup
				// leaves the constructor.
				SnackbarTools.ShowTip(ex.Message, jsAppointAssignSnackeBar);
			}
		}
		private void TextWoman_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			string pattern = @"[\d]"; //正则表达式 0-9
			int maxLen = 1;
			// Passes the single-digit pattern and a maximum length of 1 to the shared helper,
			// along with the snackbar used for its tips.
			WindowsTools.defCheckTheRegexValParse(sender as TextBox , e , pattern , maxLen , jsAppointAssignSnackeBar);
		}
		/// <summary>
		/// 保存 js 到全局配置
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Btn_save_Click(object sender, RoutedEventArgs e)
		{
			//保存数据
			try
			{
				// Field mapping: jsBm comes from textWoman, jsBx from textOther and jsBnan from
				// textMan. Empty or non-numeric text makes Convert.ToInt32 throw, and the catch
				// shows that message.
				Ioc.Container.Instance.Resolve<IBNBaseService>().ChgReserveAssignOrderNew(new
				{
					orderId = this.orderId,
					jsBm = Convert.ToInt32(textWoman.Text),
					jsBx = Convert.ToInt32(textOther.Text),
					jsBnan = Convert.ToInt32(textMan.Text)
				});
				SnackbarTools.ShowTip("分配结果保存成功" , jsAppointAssignSnackeBar);
			}
			catch (Exception ex)
			{
				SnackbarTools.ShowTip(ex.Message , jsAppointAssignSnackeBar);
			}
		}
		/// <summary>
		/// 刷新
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Btn_refresh_Click(object sender, RoutedEventArgs e)
		{
			//重新加载
			JsAppointAssignView jsAppointAssignView = new JsAppointAssignView(this.orderId);
			// The replacement window is shown before this one closes, so the order's current
			// counts are fetched again in its constructor.
			WindowsTools.WindowCenter(jsAppointAssignView , true);
			//关闭本窗口
			Close();
		}

		private void TextWoman_PreviewKeyDown1(object sender, KeyEventArgs e)
		{
			TextWoman_PreviewKeyDown(sender , e);
		}

		private void TextWoman_PreviewKeyDown2(object sender, KeyEventArgs e)
		{
			TextWoman_PreviewKeyDown(sender , e);
		}

		private void PreviewKeyDown1(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				Close();
			}
		}

		private void btn_save_Click1(object sender, RoutedEventArgs e)
		{
			Btn_save_Click(sender , e);
		}

		private void btn_refresh_Click1(object sender, RoutedEventArgs e)
		{
			Btn_refresh_Click(sender , e);
		}
		/// <summary>
		/// hook回调关闭函数处理
		/// </summary>
		public void OnCloseWindow()
		{
			Close();
		}
	}
}

/*
 * Edits an existing reservation order or creates a new one, covering contact name, phone and three
 * head counts. When an order id is given, the constructor loads that order's details. Saving
 * validates the fields, asks the user to confirm the total, and requires a successful FuncAuthView
 * authorization. It then calls AddNewReserveOrder when there is no order id, or EditReserveOrder
 * otherwise, and closes on success. The add-person handler only shows the total. Key handlers
 * close on Escape, move focus on Up, and filter phone and man input through a shared helper.
 */
using System;
using System.Collections.Generic; 
using System.Windows;
using System.Windows.Controls; 
using System.Windows.Input; 
using BN_Base.IServices;
using BN_Utils;
using MessageBox = System.Windows.MessageBox;

namespace BN_Base.Views
{
	/// <summary>
	/// JsAppointEditView.xaml 的交互逻辑
	/// </summary>
	public partial class JsAppointEditView 
	{
		private string _orderId;

		public string OrderId
		{
			get => _orderId;
			set => _orderId = value;
		}

		/// <summary>
		/// Both parameters are optional; with a null or empty orderId, LoadOrderData returns at
		/// once and the form starts blank as a new order.
		/// </summary>
		public JsAppointEditView(string title = null , string orderId = null)
		{
			InitializeComponent();
			this.Title = title;
			OrderId = orderId;
			LoadOrderData(OrderId);
		}


		private void BtnSave_Click(object sender, RoutedEventArgs e)
		{
			if (string.IsNullOrEmpty(name.Text)) {
				SnackbarTools.ShowTip("联系人不能为空..." , jsAppointSnackeBar);
				return;
			}
			if (string.IsNullOrEmpty(phone.Text)) {
				SnackbarTools.ShowTip("联系人电话不能为空..." , jsAppointSnackeBar);
				return;
			}
			if (string.IsNullOrEmpty(textWoman.Text)) {
				SnackbarTools.ShowTip("女生数量不能为空..." , jsAppointSnackeBar);
				return;
			}
			if (string.IsNullOrEmpty(textMan.Text)) {
				SnackbarTools.ShowTip("男生数量不能为空..." , jsAppointSnackeBar);
				return;
			}
			if (string.IsNullOrEmpty(textOther.Text)) {
				SnackbarTools.ShowTip("其他数量不能为空..." , jsAppointSnackeBar);
				return;
			}
			// int.TryParse also rejects values outside the int range, so the Convert.ToInt32 calls
			// below cannot throw on these texts.
			if (!int.TryParse(textWoman.Text, out _) || !int.TryParse(textMan.Text, out _) || !int.TryParse(textOther.Text, out _)) {
				SnackbarTools.ShowTip("人数格式不正确..." , jsAppointSnackeBar);
				return;
			}

			var jsAppointInfo = new
			{
				custName = name.Text,
				phone = phone.Text,
				women = Convert.ToInt32(textWoman.Text),
				man = Convert.ToInt32(textMan.Text),
				other = Convert.ToInt32(textOther.Text),
				OrderId = _orderId                           //订单号ID要设置
			};

			#region 数据外呼
			// For example, counts 2, 3 and 1 give the prompt "共6人".
			int addNum = Convert.ToInt32(textWoman.Text) + Convert.ToInt32(textMan.Text) + Convert.ToInt32(textOther.Text);
			MessageBoxResult result = MessageBox.Show($"共{addNum}人", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK);
			if(result == MessageBoxResult.Cancel)
			{
				return;
			}
			#endregion
			#region 操作数据
			//前台修改: 授权后才能修改
			var funcAuthView = new FuncAuthView("前台修改预约") { Owner = this };
			// ShowDialog blocks until the authorization window closes; FuncResult is true only
			// after its credential check succeeded.
			funcAuthView.ShowDialog();
			// A null result (dialog closed without authorizing) or any value other than boolean
			// true stops the save.
			if (!(funcAuthView.FuncResult is bool authorized && authorized)) {
				SnackbarTools.ShowTip("未授权修改" , jsAppointSnackeBar);
				return;
			}

			LogHelper.Info($"修改{jsAppointInfo.OrderId}订单信息");
			try
			{
				// An empty order id selects the add call; any other id selects the edit call with
				// the same payload.
				if (string.IsNullOrEmpty(_orderId))
					Ioc.Container.Instance.Resolve<IBNBaseService>().AddNewReserveOrder(jsAppointInfo);
				else
					Ioc.Container.Instance.Resolve<IBNBaseService>().EditReserveOrder(jsAppointInfo);
				SnackbarTools.ShowTip($"订单{_orderId}修改成功" , jsAppointSnackeBar);
				btn_close.IsEnabled = false;
				//关闭本窗口
				Close();
			}
			catch (Comm.BnException ex)
			{
				// Only Comm.BnException is reported; the window stays open so the user can retry.
				SnackbarTools.ShowTip(ex.Message , jsAppointSnackeBar);
			}
			#endregion
		}

		private void PreviewKeyDown_Prompt(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				Close();
			}
		}

		private void BtnAddPreson_Click(object sender, RoutedEventArgs e)
		{
			BtnAddPresonFunc();
		}
		/// <summary>
		/// 人数统计
		/// </summary>
		private void BtnAddPresonFunc()
		{
			// Warns only when every box is empty or exactly "0"; text such as "00" gets past this
			// check and gives a total of 0.
			if((string.IsNullOrEmpty(textWoman.Text) || textWoman.Text == "0") 
			   &&(string.IsNullOrEmpty(textMan.Text) || textMan.Text == "0")
			   &&(string.IsNullOrEmpty(textOther.Text) || textOther.Text == "0")) {
				SnackbarTools.ShowTip("人数未录入..." , jsAppointSnackeBar);
				return;
			}
			int womanNum = 0, manNum = 0, otherNum = 0;
			// An empty box counts as 0, but non-empty text must parse. For example, "", "2" and
			// "3" give a total of 5.
			if ((!string.IsNullOrEmpty(textWoman.Text) && !int.TryParse(textWoman.Text, out womanNum))
			   || (!string.IsNullOrEmpty(textMan.Text) && !int.TryParse(textMan.Text, out manNum))
			   || (!string.IsNullOrEmpty(textOther.Text) && !int.TryParse(textOther.Text, out otherNum))) {
				SnackbarTools.ShowTip("人数格式不正确..." , jsAppointSnackeBar);
				return;
			}
			int addNum = womanNum + manNum + otherNum;
			MessageBox.Show($"共{addNum}人");
		}


		//概览家政排期【状态】
		private void LoadOrderData(string orderId)

		{
			if (string.IsNullOrEmpty(orderId))
			{
				return;
			}
			Dictionary<string , dynamic> keyvals = new Dictionary<string , dynamic>( ) {
				{"orderId", orderId},
			};
			//获取订单数据
			try
			{
				var genericOr = Ioc.Container.Instance.Resolve<IBNBaseService>().GetAppointOrderDetail(keyvals);
				// With a null detail, name and phone are cleared and every count shows "0".
				name.Text = genericOr?.custName;
				phone.Text = genericOr?.phone;
				textWoman.Text = (genericOr?.women ?? 0).ToString();
				textMan.Text = (genericOr?.man ?? 0).ToString();
				textOther.Text = (genericOr?.other ?? 0).ToString();
			}
			catch (Comm.BnException ex)
			{
				SnackbarTools.ShowTip(ex.Message, jsAppointSnackeBar);
			}
		}

		private void Txt_Tap(object sender, RoutedEventArgs e)
		{
			if (sender is TextBox textBox)
			{
				textBox.SelectAll(); // 选中所有文本
			}
		}
		private void PreviewKeyDown_Save(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Up) {
				textWoman.Focus();
			} 
		}

		private void PreviewKeyDown2(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				Close();
			}
		}

		private void btn_save_Click1(object sender, RoutedEventArgs e)
		{
			BtnSave_Click(null, null);
		}

		private void btn_cancel_Click1(object sender, RoutedEventArgs e)
		{
			// Runs the head-count total, the same action as BtnAddPreson_Click.
			BtnAddPresonFunc();
		}

		/// <summary>
		/// hook回调关闭函数处理
		/// </summary>
		public void OnCloseWindow()
		{
			Close();
		}


		//鼠标滚动
		private void ScrollViewer1_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// A positive Delta means the wheel moved up; each event scrolls exactly one line,
			// whatever the Delta magnitude.
			if (e.Delta > 0) {            // 判断滚动方向，向上滚动时向上滚动
				scrollViewer1.LineUp( ); // 向上滚动一行
			} else {                     // 否则向下滚动
				scrollViewer1.LineDown( ); // 向下滚动一行
			}
		}


		private void textWoman_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Forwards to PreviewKeyDown_Save, so pressing Up here moves focus to textWoman.
			PreviewKeyDown_Save(null, e);
		}

		private void textMan_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Applies the same shared mobile-number key filter that the phone box uses.
			WindowsTools.DefMobilePreNKeyDown(sender as TextBox, e);
		}

		private void phone_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			WindowsTools.DefMobilePreNKeyDown(sender as TextBox, e);
		}
	}
}

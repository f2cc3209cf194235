/*
 * Asks an operator for a user name and password before a protected action, shows the caller's
 * message for confirmation, then checks the credentials with BaseViewModel.AuthOperation. On
 * success it stores the operator in App.AuthOperatorNo, sets FuncResult to true and closes.
 * Callers open it with ShowDialog and read FuncResult afterwards; it stays null when the dialog
 * closes without a successful check. Enter in the submit field runs the same path as the button,
 * and Escape closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BN_Base.ViewModel;
using BN_Base.ViewModels;
using BN_Utils;
using MessageBox = System.Windows.MessageBox;

namespace BN_Base.Views
{
	/// <summary>
	/// FuncAuthView.xaml 的交互逻辑
	/// </summary>
	public partial class FuncAuthView
	{
		/// <summary>
		/// Confirmation text from the caller, shown only after both credential fields are filled
		/// in.
		/// </summary>
		private string _msg ;

		//方法处理结果
		public object FuncResult { get; set; }


		public FuncAuthView(string msg)
		{
			InitializeComponent();
			_msg = msg;
			this.DataContext = new ViewModels.FuchAuth.FuncAuthViewModel(this, msg);
		}


		private void BtnSubmit_Click(object sender, RoutedEventArgs e)
		{
			string username = txtUserName.Text;
			if (string.IsNullOrEmpty(username))
			{
				SnackbarTools.ShowTip("请輸入用戶名", keyBoardSnackeBar);
				txtUserName.Focus();
				return;
			}

			string password = text_password.Password;
			if (string.IsNullOrEmpty(password))
			{
				SnackbarTools.ShowTip("请輸入密碼", keyBoardSnackeBar);
				text_password.Focus();
				return;
			}



			#region 数据外呼
			// Cancel returns before any credential check, so the dialog stays open and FuncResult
			// is left unchanged.
			MessageBoxResult result = MessageBox.Show(_msg, "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK);
			if(result == MessageBoxResult.Cancel)
			{
				return;
			}
			#endregion

			#region 操作数据

			// The casts below need "ok" to hold a bool and, when it is false, "msg" to hold a
			// string.
			Dictionary<string , object> results =  BaseViewModel.AuthOperation(username, password);
			bool ok = (bool)results["ok"];
			if(ok)
			{
				Authorized(username);
			}
			else
			{
				SnackbarTools.ShowTip((string)results["msg"], keyBoardSnackeBar);
			}
			#endregion

		}

		/// <summary>
		/// 授权通过: 记下授权人, 关闭
		/// </summary>
		public void Authorized(string operatorNo)
		{
			// The entered user name is what gets recorded as the authorizing operator.
			App.AuthOperatorNo = operatorNo;
			FuncResult = true;
			OnCloseFunc();
			// After closing, finds the BaseAdmin window and swaps its main grid background; the
			// cast requires the returned window to be a BaseAdmin.
			Window window = (Window)WindowsTools.GetWindowThroughType<BaseAdmin>(out _);

			#region 窗体背景
			ImageBrush maskBg = new ImageBrush(new BitmapImage(new Uri(@"/BN_Base;component/Assets/Image/dream.jpg", UriKind.Relative)));
			((BaseAdmin)window).baseMainGrid.Background = maskBg;
			#endregion
		}

		private void BtnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
		private void PreviewKeyDown_Cancel(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				OnCloseFunc();
			}
		}

		private void PreviewKeyDown_submit(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
			{
				// Null sender and args are fine because BtnSubmit_Click reads neither.
				BtnSubmit_Click(null, null);
			}
		}
		/// <summary>
		/// hook回调关闭函数处理
		/// </summary>
		public void OnCloseFunc()
		{
			Close();
		}

		private void BtnCancel_Click1(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}

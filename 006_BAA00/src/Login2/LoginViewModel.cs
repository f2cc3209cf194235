/*
 * Validates the login form, calls BAA00Service.Login on a background task and, on success, fills
 * the shared Common session state and closes the login dialog. LoginFunc checks the fields in a
 * fixed order and stops at the first failure, putting its message in ErrMsg. While the request
 * runs, ShowProgress and BtnName show a busy state. Each exception path sets them back to Hidden
 * and the normal caption.
 */
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.Dto;
using BN_Base.IServices;
using BN_Base.Model;
using BAA00.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using BAA00.Views;

namespace Login2
{
	internal class LoginViewModel : BaseViewModel
	{
		private string _UserName;

		private string _PassWord;

		private string _ErrMsg;

		private string _CopyRight;

		private string _StoreName;

		private Visibility _ShowProgress;

		private string _BtnName;

		private DelegateCommand _LoginCommand;

		public string UserName
		{
			get
			{
				return this._UserName;
			}
			set
			{
				this._UserName = value;
				this.OnPropertyChanged();
			}
		}

		public string PassWord
		{
			get
			{
				return this._PassWord;
			}
			set
			{
				this._PassWord = value;
				this.OnPropertyChanged();
			}
		}

		public string ErrMsg
		{
			get
			{
				return this._ErrMsg;
			}
			set
			{
				this._ErrMsg = value;
				this.OnPropertyChanged();
			}
		}

		public string CopyRight
		{
			get
			{
				return this._CopyRight;
			}
			set
			{
				this._CopyRight = value;
				this.OnPropertyChanged();
			}
		}

		public string StoreName
		{
			get
			{
				return this._StoreName;
			}
			set
			{
				this._StoreName = value;
				this.OnPropertyChanged();
			}
		}

		public Visibility ShowProgress
		{
			get
			{
				return this._ShowProgress;
			}
			set
			{
				this._ShowProgress = value;
				this.OnPropertyChanged();
			}
		}

		public string BtnName
		{
			get
			{
				return this._BtnName;
			}
			set
			{
				this._BtnName = value;
				this.OnPropertyChanged();
			}
		}

		public DelegateCommand LoginCommand
		{
			get
			{
				return this._LoginCommand;
			}
			set
			{
				this._LoginCommand = value;
				this.OnPropertyChanged();
			}
		}

		private BAA00.Views.LoginView ParentWindow { get; set; }
		#region [*.构造函数]   
		public LoginViewModel(LoginView d)
		{
			this.ParentWindow = d;
			// The can-execute check always returns true, so the command itself never blocks a
			// repeated click.
			this.LoginCommand = new DelegateCommand(p => this.LoginFunc(p), (o) => true);
			this.BtnName = "登录";
			this.ShowProgress = Visibility.Hidden;
			// The end year is read from the clock at construction, and the version comes from
			// Common.CurrentVersion.
			this.CopyRight = "Copyright(C) 2020-" + DateTime.Now.Year.ToString() + "  DormeTro WPF Version-" + Common.CurrentVersion;
		}

		private async void LoginFunc(object d)
		{
			// Clearing ErrMsg first removes any message left from an earlier attempt.
			this.ErrMsg = null;
			string username_input;
			string password_input;
			try
			{
				if (string.IsNullOrEmpty(this.UserName))
				{
					this.ErrMsg = "输入用户名为空!";
				}
				else
				{
					username_input = this.UserName;
					int? nullable = username_input != null ? new int?(username_input.Length) : new int?();
					int num = 20;
					// A length of 20 passes and 21 fails. IsNullOrEmpty has already ruled out
					// null, so HasValue is true here.
					if ((nullable.GetValueOrDefault() > num) && nullable.HasValue)
					{
						this.ErrMsg = "输入用户名长度过长，最大20个字符";
					}
					else if (string.IsNullOrEmpty(this.PassWord))
					{
						this.ErrMsg = "输入密码为空";
					}
					else
					{
						password_input = this.PassWord;
						int? nullable2 = password_input != null ? new int?(password_input.Length) : new int?();
						int num2 = 20;
						if ((nullable2.GetValueOrDefault() > num2) && nullable2.HasValue)
						{
							this.ErrMsg = "输入密码长度过长，最大20个字符";
						}
						else
						{
							try
							{
								this.ShowProgress = Visibility.Visible;
								this.BtnName = "登陆中";
								// StartTime blocks a pool thread for about two seconds, and
								// awaiting it keeps the UI thread free so the progress indicator
								// shows before the request starts.
								await Task.Factory.StartNew(this.StartTime);
								// 登录, 保留会话 (令牌在 NetUtil, 登录员在 Common.userInfo), 进入主界面
								AuthLoginRes res = await Task.Factory.StartNew(() => new BAA00Service().Login(username_input, password_input));
								// Common.storeId becomes null when the response carries no
								// userInfo.
								Common.userInfo = res.userInfo;
								Common.storeId = res.userInfo?.storeId;
								// 登录员的工作区 (消费/外卖按工作区选项目)
								Common.workAreaList = await Task.Factory.StartNew(() => BN_Base.Ioc.Container.Instance.Resolve<IBNBaseService>().GetWorkAreaList(new { staffId = res.userInfo?.staffId })) ?? new List<WorkAreaModel>();
								// 登录者角色的权限 (功能码): 有权限的功能不再要授权人
								Common.HashAuthRole = new Dictionary<string, bool>();
								// The dictionary is replaced on every successful login. A null
								// roleAuthList leaves it empty, and a repeated funcVal just sets
								// the same key to true again.
								res.roleAuthList?.ForEach(a => Common.HashAuthRole[a.funcVal] = true);
								// Assigned on every successful call, so no userInfo in the
								// response leaves DeviceHelper.User null.
								BN_Utils.DeviceHelper.User = res.userInfo == null ? null : new BN_Utils.DeviceUser { Id = res.userInfo.staffId, Code = res.userInfo.code, Name = res.userInfo.name, Role = new BN_Utils.DeviceRole { Type = res.userInfo.workerTypes } };
								// Setting DialogResult closes a window opened with ShowDialog and
								// makes that call return true.
								this.ParentWindow.DialogResult = true;
							}
							catch (BnException ex)
							{
								// Only a BnException puts its message on screen. Any other
								// exception just hides the progress and restores the button
								// caption.
								this.ErrMsg = ex.Message;
								this.ShowProgress = Visibility.Hidden;
								this.BtnName = "登录";
							}
							catch (Exception)
							{
								this.ShowProgress = Visibility.Hidden;
								this.BtnName = "登录";
							}
						}
					}
				}
			}
			catch (BnException)
			{
				this.ShowProgress = Visibility.Hidden;
				this.BtnName = "登录";
				return;
			}
			catch (Exception)
			{
				this.ShowProgress = Visibility.Hidden;
				this.BtnName = "登录";
				return;
			}
		}

		/// <summary>
		/// Waits for a deadline two seconds after the call, sleeping one second per pass. Starting
		/// at 0 s, the loop checks at about 1 s and again just after 2 s, so it returns after
		/// roughly two seconds.
		/// </summary>
		private void StartTime()
		{
			DateTime dateTime2;
			dateTime2 = DateTime.Now + TimeSpan.FromSeconds(2.0);
			while (DateTime.Now < dateTime2)
			{
				System.Threading.Thread.Sleep(1000);
			}
		}
		#endregion
	}
}

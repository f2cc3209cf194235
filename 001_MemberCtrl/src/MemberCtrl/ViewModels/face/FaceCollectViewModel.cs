/*
 * Drives face collection for one member. It builds a list of face entries from the view's
 * semicolon-separated face IDs and starts a capture session as soon as it is constructed. Stopping
 * capture attaches the captured face ID to the selected entry, and the user can add blank entries.
 * Submit posts every entry's image ID to the remote service. SelectFace and SourceFace are shared
 * by all the handlers, and the visibility strings switch the view between the collecting animation
 * and the preview picture.
 */
using BN_Base.Commands;
using BN_Base.Controls;
using BN_Base.Dialog;
using BN_Base.Http;
using BN_Base.Properties;
using BN_Base.Service;
using BN_Base.Utils;
using BN_Base.ViewModels;
using BN_Utils.Http;
using MemberCtrl.IServices;
using MemberCtrl.Services;
using MemberCtrl.Views;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace MemberCtrl.ViewModels.face
{
	public class FaceCollectViewModel : BaseViewModel
	{
		private ObservableCollection<FaceInfoViewModel> _SourceFace;

		private FaceInfoViewModel _SelectFace;

		private string _IsVisCollectGif;

		private string _IsVisPic;

		private string _IsVisCollectBtn;

		private string _IsVisBtn1;

		private string _IsVisBtn2;

		private bool _IsEnabled = true;

		private bool _IsStopRegister = true;

		private FaceCollectView _view;

		private DelegateCommand _OnRegisterCommand;

		private DelegateCommand _OnStopRegisterCommand;

		private DelegateCommand _OnAddNewFaceCommand;

		private DelegateCommand _OnSubmitCommand;

		private IMemberService _memberService;

		public ObservableCollection<FaceInfoViewModel> SourceFace
		{
			get { return _SourceFace; }
			set { _SourceFace = value; }
		}

		public FaceInfoViewModel SelectFace
		{
			get { return _SelectFace; }
			set { _SelectFace = value; }
		}

		public string IsVisCollectGif
		{
			get { return _IsVisCollectGif; }
			set { _IsVisCollectGif = value; }
		}

		public string IsVisPic
		{
			get { return _IsVisPic; }
			set { _IsVisPic = value; }
		}

		public string IsVisCollectBtn
		{
			get { return _IsVisCollectBtn; }
			set { _IsVisCollectBtn = value; }
		}

		public string IsVisBtn1
		{
			get { return _IsVisBtn1; }
			set { _IsVisBtn1 = value; }
		}

		public string IsVisBtn2
		{
			get { return _IsVisBtn2; }
			set { _IsVisBtn2 = value; }
		}

		public bool IsEnabled
		{
			get { return _IsEnabled; }
			set { _IsEnabled = value; }
		}


		/// <summary>
		/// Read from the view on each access, so the view must be assigned before Submit runs.
		/// </summary>
		public string MemberNo => _view.memberNo;

		public bool IsStopRegister
		{
			get { return _IsStopRegister; }
			set { _IsStopRegister = value; }
		}


		public FaceCollectView view
		{
			get { return _view; }
			set { _view = value; }
		}

		public DelegateCommand OnRegisterCommand
		{
			get { return _OnRegisterCommand; }
			set { _OnRegisterCommand = value; }
		}

		public DelegateCommand OnStopRegisterCommand
		{
			get { return _OnStopRegisterCommand; }
			set { _OnStopRegisterCommand = value; }
		}

		public DelegateCommand OnAddNewFaceCommand
		{
			get { return _OnAddNewFaceCommand; }
			set { _OnAddNewFaceCommand = value; }
		}

		public DelegateCommand OnSubmitCommand
		{
			get { return _OnSubmitCommand; }
			set { _OnSubmitCommand = value; }
		}

		public IMemberService memberService
		{
			get { return _memberService; }
			set { _memberService = value; }
		}

		/// <summary>
		/// The view is assigned first because LoadSourceFace and MemberNo read it. The list is
		/// loaded before StartRegister, so a selected entry already exists when capture begins.
		/// </summary>
		public FaceCollectViewModel(FaceCollectView view)
		{
			this.view = view;
			memberService = new MemberService();
			LoadSourceFace();
			this.OnRegisterCommand = new DelegateCommand(StartRegister);
			this.OnStopRegisterCommand = new DelegateCommand((object p) => StopRegister(p as string));
			this.OnAddNewFaceCommand = new DelegateCommand(AddFace);
			// A null or empty faces string disables Submit through its can-execute check;
			// ShowErrMsg sets it back to true.
			IsEnabled = !string.IsNullOrEmpty(view.faces);
			OnSubmitCommand = new DelegateCommand(Submit, (object p) => IsEnabled);
			StartRegister(null);
		}

		/// <summary>
		/// Resets every entry's background to the PrimaryClickLineBrush resource so that only the
		/// entry highlighted afterwards stands out.
		/// </summary>
		internal void ClearSelect()
		{
			SourceFace.ForEach(delegate(FaceInfoViewModel o)
			{
				o.BackColor = Application.Current.Resources["PrimaryClickLineBrush"].ToString();
			});
		}

		/// <summary>
		/// Capture only starts after the service call with the static token completes; then the
		/// view shows the collecting animation and hides the picture and collect button.
		/// </summary>
		private async void StartRegister(object p)
		{
			await memberService.StartRegisterAsync(MemberCtrl.Services.MemberService.token);
			IsVisCollectGif = "Visible";
			IsVisPic = "Collapsed";
			IsVisCollectBtn = "Collapsed";
			IsVisBtn1 = "Visible";
			IsVisBtn2 = "Collapsed";
			view.uC_CaptureType1.StartCapture();
		}

		/// <summary>
		/// The command parameter is used twice: stored as the selected entry's picture and passed
		/// on to getFaceAttribute with the capture control's handle. The call to StopRegisterAsync
		/// is not awaited, so the view switches to the preview before that call returns.
		/// </summary>
		private void StopRegister(string faceId)
		{
			if (SelectFace != null) SelectFace.Pic = faceId;
			IsVisCollectGif = "Collapsed";
			IsVisPic = "Visible";
			IsVisCollectBtn = "Visible";
			IsVisBtn1 = "Visible";
			IsVisBtn2 = "Collapsed";
			view.uC_CaptureType1.this_2.Source = new CapLogo().Source;
			IntPtr param = IntPtr.Zero;
			memberService.StopRegisterAsync(delegate(ImageFriend image)
			{
				SDKMethods.getFaceAttribute(image, view.uC_CaptureType1.handle, faceId);
			}, param);
		}

		private void LoadSourceFace()
		{
			// A null faces string yields an empty list. For "a;b" two entries are built, each with
			// FaceImgId and FaceId set to the raw ID and Pic read from cache key "FACES_a" or
			// "FACES_b".
			SourceFace = new ObservableCollection<FaceInfoViewModel>((view.faces?.Split(';') ?? new string[0]).FastFor(delegate(string o)
			{
				FaceInfoViewModel faceInfoViewModel = new FaceInfoViewModel(this);
				faceInfoViewModel.FaceImgId = o;
				faceInfoViewModel.Pic = CacheService.GetReadImage("FACES_" + o);
				faceInfoViewModel.FaceId = o;
				faceInfoViewModel.BackColor = Application.Current.Resources["DisabledBorderBrush"].ToString();
				// The first entry built becomes the selection and gets SecondaryAccentBrush below,
				// while every other entry keeps DisabledBorderBrush.
				if (SelectFace == null)
				{
					SelectFace = faceInfoViewModel;
				}
				return faceInfoViewModel;
			}));
			if (SelectFace != null)
			{
				SelectFace.BackColor = Application.Current.Resources["SecondaryAccentBrush"].ToString();
			}
		}

		private void Submit(object p)
		{
			// Loaded entries contribute their raw ID and added ones their prefixed ID, for example
			// "a;FACES_7_2".
			string faces = string.Join(";", from o in SourceFace
				select o.FaceImgId);
			ShowMaskBox("正在提交");
			bool flag = false;
			object obj = new
			{
				memberNo = MemberNo,
				orgCode = MemberCtrl.Services.MemberService.orgCode,
				method = "addFaIds",
				faIds = faces
			};
			ApiRequest apiReq = new ApiRequest();
			apiReq.methodPath = "personService/addFaIds";
			APIClient aPIClient = new APIClient("POST", apiReq, Http.ApiServiceHost);
			apiReq.Json(obj);
			aPIClient.Callback(delegate(APIResponse res)
			{
				// Only an "OK" status counts as success; any other status shows the server message
				// through ShowErrMsg.
				if (res.status == "OK")
				{
					flag = true;
					ShowMaskBox("完成", flag);
				}
				else
				{
					ShowErrMsg(res.message + "，请重新提交");
				}
			});
			aPIClient.error(delegate(string d)
			{
				ShowErrMsg("网络异常，请查看网络设备状态");
			});
			aPIClient.GoAsync();
		}

		/// <summary>
		/// Numbering uses the current count, so with two entries the new ID ends in "_3". The new
		/// entry has no picture until StopRegister assigns one.
		/// </summary>
		private void AddFace(object p)
		{
			view.uC_CaptureType1.this_2.Source = new CapLogo().Source;
			ClearSelect();
			int count = SourceFace.Count;
			int num = count + 1;
			SelectFace = new FaceInfoViewModel(this)
			{
				BackColor = (Application.Current.Resources["SecondaryAccentBrush"].ToString() ?? ""),
				FaceImgId = ("FACES_" + MemberCtrl.Services.MemberService.memberId + "_" + num)
			};
			SourceFace.Add(SelectFace);
		}

		/// <summary>
		/// Re-enables Submit and swaps the first button set for the second before showing the error
		/// mask.
		/// </summary>
		public void ShowErrMsg(string msg)
		{
			IsEnabled = true;
			IsVisBtn1 = "Collapsed";
			IsVisBtn2 = "Visible";
			ShowMaskBox(msg, isError: true);
		}

		/// <summary>
		/// Restores the button layout that StopRegister leaves behind after capture.
		/// </summary>
		private void ResetBtn()
		{
			IsVisBtn1 = "Visible";
			IsVisBtn2 = "Collapsed";
			IsVisCollectBtn = "Visible";
		}
	}
}

/*
 * Represents one face tile on the collection screen, holding its brush, picture and ids, and
 * routes its single command back to the owning FaceCollectViewModel. The command parameter picks
 * the action: "select" clears every highlight and makes this tile the selection, while "del" asks
 * for confirmation before removing the tile.
 */
using BN_Base.Commands;
using BN_Base.Dialog;
using BN_Base.Utils;
using BN_Base.ViewModels;
using System.Windows;

namespace MemberCtrl.ViewModels.face
{
	public class FaceInfoViewModel : BaseViewModel
	{
		private string _BackColor;

		private string _Pic;

		private string _FaceId;

		private string _FaceImgId;

		private DelegateCommand _OnOperFuncCommand;

		private FaceCollectViewModel _vm;

		public string BackColor
		{
			get { return _BackColor; }
			set { _BackColor = value; }
		}

		public string Pic
		{
			get { return _Pic; }
			set { _Pic = value; }
		}

		public string FaceId
		{
			get { return _FaceId; }
			set { _FaceId = value; }
		}

		public string FaceImgId
		{
			get { return _FaceImgId; }
			set { _FaceImgId = value; }
		}

		public DelegateCommand OnOperFuncCommand
		{
			get { return _OnOperFuncCommand; }
			set { _OnOperFuncCommand = value; }
		}

		public FaceCollectViewModel vm
		{
			get { return _vm; }
			set { _vm = value; }
		}

		public FaceInfoViewModel(FaceCollectViewModel vm)
		{
			this.vm = vm;
			OnOperFuncCommand = new DelegateCommand(Operate);
		}

		private void Operate(object p)
		{
			// Parameters that are not strings, or are other strings, are ignored.
			if (p is string text)
			{
				if (text == "select")
				{
					vm.ClearSelect();
					vm.SelectFace = this;
					BackColor = (Application.Current.Resources["SecondaryAccentBrush"].ToString() ?? "");
				}
				else if (text == "del")
				{
					MessageResult messageResult = DialogUtils.ShowMsgBox("确认删除此人脸？该操作不可恢复。", "确认", "取消");
					if (messageResult.Result == "OK")
					{
						vm.SourceFace.Remove(this);
						// The new selection is a remaining tile that still carries the highlight
						// brush, if one is found; it is then repainted.
						vm.SelectFace = vm.SourceFace.FastFirst((FaceInfoViewModel o) => o.BackColor == Application.Current.Resources["SecondaryAccentBrush"].ToString());
						if (vm.SelectFace != null)
						{
							vm.SelectFace.BackColor = Application.Current.Resources["SecondaryAccentBrush"].ToString();
						}
					}
				}
			}
		}
	}
}

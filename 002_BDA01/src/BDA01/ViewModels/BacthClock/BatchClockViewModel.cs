/*
 * Backs the batch account-closing view. The constructor first lists four built-in operation types,
 * then asks the server for the operations this branch may perform and waits for the answer. The
 * enter command sends QUERY_STAFF and binds the returned customers to the account autocomplete
 * box. The submit command checks that an operation type is chosen, asks for confirmation and sends
 * OPERATOR_ACCOUNT with the branch, account, type and note. It then clears the inputs. Both
 * handlers touch the view's controls directly, so they depend on the view passed to the
 * constructor.
 */
using BDA01.Models;
using BDA01.Services;
using BDA01.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;

using BN_Base.Commands;
using BN_Base.ViewModels;
using BDA01.RequestModels;
using BDA01.ResponseModels;
using BDA01.IServices;
using BN_Utils.Manager;

namespace BDA01.ViewModels.BacthClock
{
	/// <summary>
	/// 批量封账
	/// </summary>
	public class BatchClockViewModel : BaseViewModel
	{
		#region 变量区
		private ObservableCollection<BDA01.ViewModels.BacthClock.OperTypeViewModel> _SouceOperType;
		private BDA01.ViewModels.BacthClock.OperTypeViewModel _SelectOperType;
		private string staffNo = string.Empty;
		private string _note = string.Empty;
		private ObservableCollection<BDA01.Models.StaffDetailModel> _SourceStaff;
		BatchClockView _view;
		#endregion

		#region 服务列表
		/// <summary>
		/// Used here only to turn key/value pairs into a request body through RenderData.
		/// </summary>
		private IBDA01Service Service { get; set; } = new IServices.BDA01Service.BDA01Service();
		#endregion

		#region 功能区
		public BN_Base.Commands.DelegateCommand OnListenEnterCommand { set; get; }
		public BN_Base.Commands.DelegateCommand OnSubmitCommand { set; get; }
		public ObservableCollection<OperTypeViewModel> SouceOperType
		{
			get => _SouceOperType;
			set
			{
				_SouceOperType = value;
				NotifyPropertyChanged("SouceOperType");
			}
		}

		public OperTypeViewModel SelectOperType
		{
			get => _SelectOperType;
			set
			{
				_SelectOperType = value;
				NotifyPropertyChanged("SelectOperType");
			}
		}

		public string StaffNo
		{
			get => staffNo;
			set
			{
				staffNo = value;
				NotifyPropertyChanged("StaffNo");
			}
		}

		public string Note
		{
			get => _note;
			set
			{
				_note = value;
				NotifyPropertyChanged("Note");
			}
		}

		public ObservableCollection<BDA01.Models.StaffDetailModel> SourceStaff
		{
			get => _SourceStaff;
			set
			{
				_SourceStaff = value;
				NotifyPropertyChanged("SourceStaff");
			}
		}
		public BatchClockView view { get => _view; set => _view = value; }

		#endregion

		#region 构造函数
		public BatchClockViewModel(BatchClockView view)
		{
			// InitData can run before the view is assigned because it touches only collections and
			// the branch request; the constructor blocks until OPERBRANCH answers.
			InitData();
			this.view = view;
			// Both commands can always execute; a second run is held off instead by disabling the
			// enter text box or the submit button while a handler works.
			OnListenEnterCommand = new BN_Base.Commands.DelegateCommand(OnEnterSearch, o => true);
			OnSubmitCommand = new BN_Base.Commands.DelegateCommand(OnSubmit, o => true);
		}
		#endregion

		#region 方法区
		/// <summary>
		/// 初始化数据
		/// </summary>
		private void InitData()
		{
			//获取业务类型 
			SouceOperType = new ObservableCollection<OperTypeViewModel>()
			{
				new OperTypeViewModel (){ type = (int)BDA01.Enums.OPER_TYPE.SAVE_ACCOUNT, typeName  = "存账"},
				new OperTypeViewModel (){ type = (int)BDA01.Enums.OPER_TYPE.REDUCE_ACCOUNT, typeName  = "减账"},
				new OperTypeViewModel (){ type = (int)BDA01.Enums.OPER_TYPE.FIXED_ACCOUNT, typeName  = "定额账"},
				new OperTypeViewModel (){ type = (int)BDA01.Enums.OPER_TYPE.SAVE_FEE, typeName  = "存符费"},
			};
			SourceStaff = new ObservableCollection<StaffDetailModel>();

			// The OPERBRANCH body carries a single pair, the current user's branch number.
			RequestModel req = new RequestModel();
			KeyValuePair<string, string>[] dict = new KeyValuePair<string, string>[1];
			dict[0] = new KeyValuePair<string, string>("branchno", UserContext.instance.brchNo);
			req.body = Service.RenderData(dict);
			ResponseModel resModel;

			// The request runs on a worker task that InitData waits on. When errorNo is 0,
			// TACCOUNTS_List replaces the built-in list. Otherwise a message is shown and the four
			// built-in entries stay.
			Task task = Task.Run(() =>
			{
				resModel = Task.Run(() =>
				{
					return IntranetClient.Request("OPERBRANCH", req);
				}).Result;
				if (resModel.errorNo == 0) {
					JsonLoadObject(resModel.body.TACCOUNTS_List);
				} else {
					//alert
					U.M.Msg(ShowMessageType.INFORMATION_YELLOW, resModel.glsMessage.finalMessage, false, 1500);
				}
			});

			task.Wait();
		}

		/// <summary>
		/// 本店可做的操作 (OPERBRANCH 的 TACCOUNTS_List)
		/// </summary>
		private void JsonLoadObject(List<OperTypeViewModel> list)
		{
			// The collection is replaced through the property setter, so the change notification
			// makes bindings pick up the new list.
			SouceOperType = new ObservableCollection<OperTypeViewModel>(list);
		}

		/// <summary>
		///监听查询事件
		/// </summary>
		private void OnEnterSearch(Object o)
		{
			// The s argument defaults to false here, so the lookup uses the autocomplete box's
			// text as the account.
			QueryStaffInfo("OnClockEnterTextBox");
		}

		private async void QueryStaffInfo(string o, bool s = false)
		{
			Dictionary<string, Object> req = new Dictionary<string, Object>();
			Dictionary<string, Object> reqStr = new Dictionary<string, Object>();
			//设置UIElement控件
			view.OnClockEnterTextBox.IsEnabled = false;

			//如果是OnClockEnterTextBox则拉起账号文本框输入
			//针对于出现列表是试下-回车上去搜索档案账号
			if (s && o.Equals("OnClockEnterTextBox")) {
				view.AutoCompleteBox_AccAc2.IsDropDownOpen = true;
				// Suggestions are cleared before the request so that stale entries are not shown
				// while waiting.
				view.AutoCompleteBox_AccAc2.ItemsSource = null;

				reqStr.Add("branchno", UserContext.instance.brchNo);
				reqStr.Add("reqStr", view.OnClockEnterTextBox.Text);
				req.Add("body", reqStr);
			} else {
				view.AutoCompleteBox_AccAc2.IsDropDownOpen = false;
				view.AutoCompleteBox_AccAc2.ItemsSource = null;
				// The body is an anonymous object holding the branch number and the account text
				// typed into the autocomplete box.
				req.Add("body", new
				{
					branchno = UserContext.instance.brchNo,
					acct = view.AutoCompleteBox_AccAc2.Text,
				});

			}

			//发送异步请求
			ResponseModel resModel = await Task.Run(() => IntranetClient.Request("QUERY_STAFF", req));

			// On a non-zero errorNo a message is shown and the text box is re-enabled before
			// returning, so the suggestion list stays empty.
			if (resModel.errorNo != 0) {
				if (s) {
					//提示信息
					U.M.Msg(ShowMessageType.INFORMATION_YELLOW, resModel.glsMessage.finalMessage, false, 1500);
				} else {
					//提示信息
					U.M.Msg(ShowMessageType.INFORMATION_YELLOW, resModel.glsMessage.finalMessage, false, 1500);
				}
				//释放方法锁并回收UI控件
				view.OnClockEnterTextBox.IsEnabled = true;
				return;
			}
			// The returned customers become the autocomplete suggestions.
			view.AutoCompleteBox_AccAc2.ItemsSource = resModel.body.CustomersList;
			//释放方法锁并回收UI控件
			view.OnClockEnterTextBox.IsEnabled = true;
		}

		/// <summary>
		/// 封账提交
		/// </summary>
		/// <param name="o"></param>
		private async void OnSubmit(Object o)
		{
			Dictionary<string, Object> req = new Dictionary<string, Object>();
			//设置UIElement控件
			view.submit.IsEnabled = false;
			//设置请求
			if (SelectOperType == null || SelectOperType.type == 0) {
				//释放方法锁并回收UI控件
				view.submit.IsEnabled = true;
				// A null selection or a type of 0 both count as no choice. The button is
				// re-enabled and the method returns before any request, keeping the inputs.
				U.M.Msg(ShowMessageType.INFORMATION_YELLOW, "请选择业务类型", false, 1500);
				return;
			} else {
				//提示是否确认封账
				if (!U.M.MsgAsk("确认为【" + view.AutoCompleteBox_AccAc2.Text + "】进行封账操作？")) {
					//释放方法锁并回收UI控件
					view.submit.IsEnabled = true;
					// Declining the confirmation also returns early, leaving every field as typed.
					return;
				}

				req.Add("branchno", UserContext.instance.brchNo);
				req.Add("staffno", view.AutoCompleteBox_AccAc2.Text);
				req.Add("operType", SelectOperType.type.ToString());
				req.Add("note", view.note.Text);
				RequestModel r = new RequestModel();


				// These four pairs become the OPERATOR_ACCOUNT body through RenderData: branch,
				// account from the autocomplete box, the selected type as text, and the note.
				KeyValuePair<string, string>[] dict = new KeyValuePair<string, string>[4];
				dict[0] = new KeyValuePair<string, string>("branchno", UserContext.instance.brchNo);
				dict[1] = new KeyValuePair<string, string>("staffno", view.AutoCompleteBox_AccAc2.Text);
				dict[2] = new KeyValuePair<string, string>("operType", SelectOperType.type.ToString());
				dict[3] = new KeyValuePair<string, string>("note", view.note.Text);

				r.body = Service.RenderData(dict);

				ResponseModel resModel;

				// The server's message is shown whatever errorNo is. Waiting on the task keeps the
				// clearing below from running until the reply arrives.
				Task task = Task.Run(() =>
				{
					resModel = Task.Run(() =>
					{
						return IntranetClient.Request("OPERATOR_ACCOUNT", r);
					}).Result;
					
					//提示信息
					U.M.Msg(ShowMessageType.INFORMATION_ENCELADUS, resModel.glsMessage.finalMessage, false, 1500);
				});

				task.Wait();

			}
			//还原赋空
			view.note.Text = "";
			// Clearing happens only after a request was sent, so the next submission starts with
			// empty account, note, type and search text.
			view.AutoCompleteBox_AccAc2.Text = "";
			Note = "";
			SelectOperType = null;
			view.OnClockEnterTextBox.Text = "";
			//释放方法锁并回收UI控件
			view.submit.IsEnabled = true;
		}
		#endregion
	}
}

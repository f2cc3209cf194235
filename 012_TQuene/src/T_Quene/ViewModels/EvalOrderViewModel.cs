/*
 * View model for rating service orders. Each row instance holds one order, and its command sends
 * the clicked assessment item with that order's card and queue to the queue service. The static
 * Assess method instead resolves the service from the locator and sends only the card number and
 * key, with no queue id. In both paths a BnException is logged and not rethrown.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BN_Base.Comm;
using BN_Utils;
using T_Quene.Dto;
using T_Quene.IServices;
using Prism.Mvvm;
using Prism.Commands;
using ToCheckoutUtil.Util;

namespace T_Quene.ViewModels {
	public class EvalOrderViewModel : BindableBase {
		// 服务订单
		private AssessOrderDto orderDto;
		public AssessOrderDto dto {
			get => this.orderDto;
			set => SetProperty(ref this.orderDto, value);
		}
		// 评价项目集合
		private readonly ServiceEvalViewModel serviceEvalViewModel;
		private ObservableCollection<AssessInfoDto> assessList;
		public ObservableCollection<AssessInfoDto> AssessList {
			get => this.assessList;
			set => SetProperty(ref this.assessList, value);
		}
		public AssessInfoDto selectedAss;
		// 命令
		private DelegateCommand<AssessInfoDto> evalCommand;
		public DelegateCommand<AssessInfoDto> EvalCommand {
			get => this.evalCommand;
			set => SetProperty(ref this.evalCommand, value);
		}
		// 构造函数
		public EvalOrderViewModel(ServiceEvalViewModel vm, AssessOrderDto dto) {
			this.serviceEvalViewModel = vm;
			this.dto = dto;
		}
		// 评价列表中的一行: 评价项目为服务的 AllList, 点选即评价本服务单
		public EvalOrderViewModel(ITQueneService service, AssessOrderDto dto) : this((ServiceEvalViewModel)null, dto) {
			this.AssessList = service.AllList;
			this.EvalCommand = new DelegateCommand<AssessInfoDto>(o => {
				// The clicked item is recorded before the call, so selectedAss keeps it even when
				// the service throws.
				this.selectedAss = o;
				try {
					service.AssessStaffItemOrders(new Dictionary<string, object> { { "hardCardNo", dto.hardCardNo }, { "queueId", dto.queueId }, { "key", o.key } });
				} catch (BnException ex) {
					LogHelper.Error("评价服务单失败", ex);
				}
			});
		}
		// 评价手牌的全部服务单, 成功返回 true
		public static bool Assess(string cardId, string key) {
			try {
				ServiceLocatorUtil.Resolve<ITQueneService>().AssessStaffItemOrders(new Dictionary<string, object> { { "hardCardNo", cardId }, { "key", key } });
				// Returns true only when the call throws nothing, and exceptions other than
				// BnException reach the caller.
				return true;
			} catch (BnException ex) {
				LogHelper.Error("评价失败", ex);
				return false;
			}
		}
	}
}

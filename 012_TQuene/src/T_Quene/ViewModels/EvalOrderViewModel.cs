using System.Collections.ObjectModel;
using T_Quene.Dto;
using Prism.Mvvm;
using Prism.Events;
using Prism.Commands;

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
	}
}

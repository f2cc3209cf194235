using System.Collections.Generic;
using System.Collections.ObjectModel;
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Base.ViewModels;
using SystemConfigure.Models;
using SystemConfigure.ViewModels.TicketPrint;
using SystemConfigure.Views;
using SystemConfigure.Views.Account;
using SystemConfigure.Views.ObjectCard;
using SystemConfigure.Views.PermissionRoles;
using SystemConfigure.Views.ShopParams;

namespace SystemConfigure.ViewModels {
    /// <inheritdoc />
    public class SystemConfigViewModel : BaseViewModel {
        private ObservableCollection<FunctionViewModel> _srouceSystemFunctions;
        private FunctionViewModel _selectedViewMode;

        public ObservableCollection<FunctionViewModel> SourceSystemFunctions {
            get => _srouceSystemFunctions;
            set {
                _srouceSystemFunctions = value;
                RaisePropertyChanged();
            }
        }

        public FunctionViewModel SelectedViewMode {
            get => _selectedViewMode;
            set {
                _selectedViewMode = value;
                RaisePropertyChanged();
            }
        }

        public SystemConfigViewModel() {
            // 权限设置
            var permissionRoles = new List<FunctionViewModel> {
                new FunctionViewModel(new FunctionModel {
                    Id = 2,
                    Text = "账户管理",
                    ViewFullName = typeof(AccountView).FullName
                })
            };

            SourceSystemFunctions = new ObservableCollection<FunctionViewModel> {
                new FunctionViewModel(new FunctionModel {
                    Id = 18,
                    Text = "系统设置",
                    RelativeFunctionModels = new List<FunctionViewModel> {
                        // 水牌设置
                        new FunctionViewModel(new FunctionModel {
                            Id = 15,
                            Text = "水牌设定",
                            ViewFullName = typeof(ObjectCardView).FullName
                        }),
                        // 打印设置
                        new FunctionViewModel(new FunctionModel {
                            Id = 17,
                            Text = "小票打印设置",
                            ViewFullName = typeof(TicketPrintView).FullName
                        })
                    }
                })
            };

            GotoViewModeCommand = new DelegateCommand(GotoViewModeCommandFunc,
                o => SelectedViewMode != null && SelectedViewMode.Id > 0);
        }

        private void GotoViewModeCommandFunc(object o) {
            Gotod(o);
        }
    }
}

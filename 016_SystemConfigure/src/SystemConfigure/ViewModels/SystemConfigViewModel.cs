/*
 * Builds a two-level settings menu from FunctionViewModel entries, where each leaf holds the full
 * type name of a view, and opens the chosen entry's view by reflection into CurrentView. Top-level
 * entries group their leaves through RelativeFunctionModels. The final top-level order is Id 1, Id
 * 18, Id 20, because the permission group is inserted at the front and the other-settings group is
 * appended. GotoViewModeCommand and Gotod take the command parameter or SelectedViewMode, create
 * the view, and report constructor failures through ShowErr. LoadSettings is static and restores
 * the saved ticket printer and voice settings at startup without needing an instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Base.ViewModels;
using SystemConfigure.Models;
using SystemConfigure.ViewModels.StaffVoice;
using SystemConfigure.ViewModels.TicketPrint;
using SystemConfigure.Views;
using SystemConfigure.Views.Account;
using SystemConfigure.Views.ObjectCard;
using SystemConfigure.Views.ShopParams;

namespace SystemConfigure.ViewModels {
    /// <inheritdoc />
    public class SystemConfigViewModel : BaseViewModel {
        /// <summary>
        /// Backing field for SourceSystemFunctions; the setter only reports whole-collection
        /// replacement, while the later Insert and Add calls are reported by the
        /// ObservableCollection itself.
        /// </summary>
        private ObservableCollection<FunctionViewModel> _srouceSystemFunctions;
        private FunctionViewModel _selectedViewMode;

        public ObservableCollection<FunctionViewModel> SourceSystemFunctions {
            get => _srouceSystemFunctions;
            set {
                _srouceSystemFunctions = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The picked menu entry; it feeds both the command's CanExecute check and Gotod's fallback
        /// when no entry is passed as the parameter.
        /// </summary>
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

            // Only the Id 18 group exists at first; the other two groups are placed around it
            // below.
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

            // Inserting at index 0 puts the permission group (Id 1) ahead of Id 18 in the menu.
            SourceSystemFunctions.Insert(0, new FunctionViewModel(new FunctionModel {
                Id = 1,
                Text = "权限设置",
                RelativeFunctionModels = permissionRoles
            }));
            // 其他设置页
            SourceSystemFunctions.Add(new FunctionViewModel(new FunctionModel {
                Id = 20,
                Text = "其他设置",
                RelativeFunctionModels = new List<FunctionViewModel> {
                    new FunctionViewModel(new FunctionModel { Id = 21, Text = "房态模板", ViewFullName = typeof(TemplateSelectView).FullName }),
                    new FunctionViewModel(new FunctionModel { Id = 22, Text = "手牌卡号", ViewFullName = typeof(SetHandUidView).FullName }),
                    new FunctionViewModel(new FunctionModel { Id = 23, Text = "员工卡号", ViewFullName = typeof(SetStaffUidView).FullName }),
                    new FunctionViewModel(new FunctionModel { Id = 24, Text = "房间通知", ViewFullName = typeof(BZQNoticeView).FullName }),
                    new FunctionViewModel(new FunctionModel { Id = 25, Text = "语音播报", ViewFullName = typeof(StaffVoiceView).FullName })
                }
            }));

            // CanExecute needs a selection with a positive Id, so group entries also pass it; for
            // an entry without ViewFullName, Gotod then returns without opening anything.
            GotoViewModeCommand = new DelegateCommand(GotoViewModeCommandFunc,
                o => SelectedViewMode != null && SelectedViewMode.Id > 0);
        }

        /// <summary>
        /// Passes the command parameter through, so an entry supplied by the binding takes
        /// precedence over SelectedViewMode.
        /// </summary>
        private void GotoViewModeCommandFunc(object o) {
            Gotod(o);
        }

        private object _currentView;

        public DelegateCommand GotoViewModeCommand { get; set; }

        /// <summary>
        /// 打开的设置页
        /// </summary>
        public object CurrentView {
            get => _currentView;
            set {
                _currentView = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 打开所选菜单项的设置页
        /// </summary>
        public void Gotod(object o) {
            // If o is not a FunctionViewModel (null, for example), the current selection is used
            // instead.
            var function = o as FunctionViewModel ?? SelectedViewMode;
            // Entries without a view name, such as the groups, leave CurrentView unchanged.
            if (string.IsNullOrEmpty(function?.ViewFullName))
                return;
            // Clears any message from an earlier attempt before the new view is created.
            ErrMessage = string.Empty;
            try {
                // The type is looked up in the assembly of this view model, so the view must live
                // there; only TargetInvocationException, which wraps an exception thrown by the
                // view's constructor, is caught below.
                CurrentView = Activator.CreateInstance(GetType().Assembly.GetType(function.ViewFullName));
            }
            catch (System.Reflection.TargetInvocationException ex) {
                // The inner exception carries the constructor's own error, which is more useful to
                // show than the reflection wrapper.
                ShowErr(ex.InnerException?.Message ?? ex.Message);
            }
        }

        /// <summary>
        /// 启动时读入设置页保存的设定: 小票打印机, 语音播报的文本与次数
        /// </summary>
        public static void LoadSettings() {
            // Reads the value that TicketPrintViewModel.SelectPrint saved under the same key name;
            // the "as string" cast yields null when nothing was saved.
            Common.TicketPrint = TicketPrintViewModel.GetReg(nameof(Common.TicketPrint)) as string;
            StaffVoiceViewModel.LoadVoiceSettings();
        }
    }
}

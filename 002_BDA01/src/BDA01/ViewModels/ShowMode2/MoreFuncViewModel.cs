/*
 * Backs one button in the bottom function bar. The FuncCode set on the instance picks which action
 * the shared OnClickFuncCommand runs, and each action hands the work to the ShowMode2ViewModel
 * passed to the constructor. Codes 01 to 03 lead to ArrangeRoomFunc, StartAllFunc and StopAllFunc,
 * and the other listed codes run no action.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows;
using BDA01.Views;

namespace BDA01.ViewModels.ShowMode2
{
    /// <summary>
    /// 2.0 -- 底部各种功能按钮的viewmodel
    /// </summary>
    public class MoreFuncViewModel : BaseViewModel
    {
        // 功能编码
        public string FuncCode { get; set; }

        // 功能名称
        public string FuncName { get; set; }

        // 功能图标
        public string FuncIcon { get; set; }

        // 功能按钮通用命令
        public DelegateCommand OnClickFuncCommand { get; set; }

        // 当前页面的viewmodel
        public ShowMode2ViewModel viewModel { get; set; }

        /// <summary>
        /// 构造方法，确定操作功能
        /// </summary>
        /// <param name="viewModel"></param>
        public MoreFuncViewModel(ShowMode2ViewModel viewModel)
        {
            this.viewModel = viewModel;

            // FuncCode is read each time the command runs, not when the command is built, so it
            // can be set after construction. The can-execute delegate returns true for every
            // parameter.
            OnClickFuncCommand = new DelegateCommand(async o =>
            {
                // 根据不同功能按钮执行不同方法
                switch (FuncCode)
                {
                    // 安排位置
                    case "01":
                        await ArrangeRoomFunc();
                        break;
                    // 开始所有
                    case "02":
                        await StartAllFunc();
                        break;
                    // 停止所有
                    case "03":
                        await StopAllFunc();
                        break;
                    // 状态报告
                    case "04":
                        break;
                    // 重命名
                    case "05":
                        break;
                    // 转台
                    case "06":
                        break;
                    // 取消
                    case "07":
                        break;
                }
            }, o => true);
        }

        #region 通用方法
        /// <summary>
        /// 安排位置
        /// </summary>
        private async Task ArrangeRoomFunc()
        {
            // The dialog starts from the page-wide CurrentRoomNo. Only a true result from
            // ShowDialog passes the entered roomNo to ArrangeAllRoom, so cancelling or closing the
            // dialog changes nothing.
            ChangeRoomView dialog = new ChangeRoomView(viewModel.CurrentRoomNo, "安排位置");
            if (dialog.ShowDialog() == true)
            {
                await viewModel.ArrangeAllRoom(dialog.roomNo);
            }
        }

        /// <summary>
        /// 开始所有
        /// </summary>
        private async Task StartAllFunc()
        {
            await viewModel.StartAllServer();
        }

        /// <summary>
        /// 停止所有
        /// </summary>
        private async Task StopAllFunc()
        {
            await viewModel.StopAllServer();
        }
        #endregion

    }
}

/*
 * Backs one entry of the context menu for a single machine. FuncCode picks which handler
 * OnClickFuncMenuCommand runs, and each handler works on the JSStaffViewModel given to the
 * constructor through its CurrentServer and CurrentStaff. The handlers combine the same steps: a
 * guard or confirmation on the server's state or StaffType, a modal dialog that must close with
 * true to continue, an awaited call on the staff view model, and a MessageBox reporting the bool
 * or string result. Some handlers also write into the shared App.mainViewModel.
 */
using BN_Base.Commands;
using BN_Base.Common;
using BN_Base.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using BDA01.Views;

namespace BDA01.ViewModels.ShowMode2
{
    /// <summary>
    /// 2.0 -- 鼠标下的菜单
    /// </summary>
    public class RightMouseItem : BaseViewModel
    {
        /// <summary>
        /// 功能编码
        /// </summary>
        public string FuncCode { get; set; }

        /// <summary>
        /// 功能名称
        /// </summary>
        public string FuncName { get; set; }

        /// <summary>
        /// 功能图标
        /// </summary>
        public string FuncIcon { get; set; }

        /// <summary>
        /// 管理者
        /// </summary>
        public JSStaffViewModel viewModel { get; set; }

        /// <summary>
        /// 单击功能菜单的通用命令
        /// </summary>
        public DelegateCommand OnClickFuncMenuCommand { get; set; }

        public RightMouseItem(  JSStaffViewModel viewModel)
        {
            this.viewModel = viewModel;

            // FuncCode is read each time the command runs. Codes without a handler only break, and
            // the can-execute delegate returns true for every parameter.
            OnClickFuncMenuCommand = new DelegateCommand(async o =>
            {
                // 根据不同子菜单项执行不同方法
                switch (FuncCode)
                {
                    // 提示
                    case "01":
                        break;
                    // 重置
                    case "02":
                        break;
                    // 停止服务
                    case "03":
                        await StopSingleServerFunc();
                        break;
                    // 开始服务
                    case "04":
                        await StartSingleServerFunc();
                        break;
                    // 重新下卡
                    case "05":
                        await ReOpenCardFunc();
                        break;
                    // 重放
                    case "06":
                        await ReputFunc();
                        break;
                    // 操作-报告
                    case "07":
                        StaffOpReportFunc();
                        break;
                    // 修改姓名
                    case "08":
                        ChangeStaffNameFunc();
                        break;
                    // 安排房间
                    case "09":
                        await ChangeRoomFunc();
                        break;
                    // 增加剩余时间
                    case "10":
                        await ChangeLeftTimeFunc();
                        break;
                    // 转台
                    case "11":
                        ChangeServerFunc();
                        break;
                    // 取消
                    case "12":
                        break;
                }
            }, o => true);
        }

        #region 功能菜单对应的方法
        /// <summary>
        /// 提示
        /// </summary>
        private void TipFunc()
        {
            // Takes the first entry of App.allViewModel that is not this menu's own view model,
            // focuses it and sets the main view's region to that machine's StaffHostName. If there
            // is no other entry, nothing changes.
            JSStaffViewModel viewModel = App.allViewModel.FirstOrDefault(o => o != this.viewModel);
            if (viewModel != null)
            {
                viewModel.IsFocus = true;
                App.mainViewModel.CurModel1ViewRegion = viewModel.CurrentServer.StaffHostName;
            }
        }

        #region 重新下卡
        /// <summary>
        /// 重新下卡
        /// </summary>
        private async Task ReOpenCardFunc()
        {
            // A confirmation is asked only when ServerState is 0. For any other state,
            // StartServer(false) runs straight away. A declined confirmation returns before any
            // call is made.
            if (viewModel.CurrentServer.ServerState == 0)
            {
                if (DialogHelper.ShowHintDialog("确认对房间 " + viewModel.CurrentServer.StaffHostName + " 号机进行重新下卡？", "提示", 2) == false)
                    return;
            }
            await viewModel.StartServer(false);
        }
        #endregion

        #region 重放
        /// <summary>
        /// 重放
        /// </summary>
        /// <returns></returns>
        private async Task ReputFunc()
        {
            if (DialogHelper.ShowHintDialog("确认对此台设备 " + viewModel.CurrentServer.StaffHostName + " 号机进行重放？", "提示", 2) == false)
                return;

            // ReputServer yields the room number the machine was moved to, and a null or empty
            // result counts as failure.
            string roomNo = await viewModel.ReputServer();
            if (string.IsNullOrEmpty(roomNo))
                MessageBox.Show("重放失败！");
            else
                MessageBox.Show("已重放至房间号：" + roomNo);
        }
        #endregion

        #region 停止服务
        /// <summary>
        /// 停止服务
        /// </summary>
        private async Task StopSingleServerFunc()
        {
            JSServerModel api = viewModel.CurrentServer;
            // A missing CurrentServer is reported in a hint dialog before ServerState is ever
            // read.
            if (api == null)
            {
                DialogHelper.ShowHintDialog("此台设备不存在或已删除！");
                return;
            }
            // StopServer is called only when ServerState is 2. For any other state, the method
            // returns without calling it or showing a message.
            if (api.ServerState == 2)
            {
                if (await viewModel.StopServer())
                    MessageBox.Show(BN_Base.Common.Constants.PROMPT_SERVER_STOP);
                else
                    MessageBox.Show(BN_Base.Common.Constants.PROMPT_SERVER_STOP_FAIL);
            }
        }
        #endregion

        #region 开始服务
        /// <summary>
        /// 开始服务
        /// </summary>
        private async Task StartSingleServerFunc()
        {
            bool success = false;
            MoreOptView dialog = new MoreOptView("开始客户端选项");
            // Cancelling the options dialog returns before the result message, so neither success
            // nor failure is shown.
            if (dialog.ShowDialog() == true)
            {
                // 安排房间
                if (dialog.vm.RadioState == 0)
                {
                    // With RadioState 0, the main view model's CurrentRoomNo is copied into
                    // StartRoomNo before the start. Any other RadioState leaves StartRoomNo as it
                    // was, and both branches call StartServer(false).
                    App.mainViewModel.StartRoomNo = App.mainViewModel.CurrentRoomNo;
                    // 开始该客户端
                    success = await viewModel.StartServer(false);
                }
                // 告知位置开始
                else
                {
                    success = await viewModel.StartServer(false);
                }
            }
            else
                return;

            if (success)
            {
                MessageBox.Show(BN_Base.Common.Constants.PROMPT_SERVER_START);
            }
            else
                MessageBox.Show(BN_Base.Common.Constants.PROMPT_SERVER_START_FAIL);
        }
        #endregion

        #region 状态报告
        /// <summary>
        /// 状态报告
        /// </summary>
        private void StaffOpReportFunc()
        {
            // Builds a three-line report only from CurrentServer and CurrentStaff, with no call to
            // the view model.
            MessageBox.Show("房间 " + viewModel.CurrentServer.StaffHostName + " 号机\r\n" +
                "当前帐号："+viewModel.CurrentStaff.StaffLogin+"\r\n"+
                "修改姓名为 " + viewModel.CurrentServer.RoomNo + " 后的姓名：" + viewModel.CurrentServer.UserName);
        }
        #endregion

        #region 重命名
        /// <summary>
        /// 重命名
        /// </summary>
        private void ChangeStaffNameFunc()
        {
            ChangeStaffNameView dialog = new ChangeStaffNameView(viewModel.CurrentStaff);
            if (dialog.ShowDialog() == true)
            {
                // Once the dialog built on CurrentStaff closes with true, the server's UserName is
                // copied from the staff's StaffDesc.
                viewModel.CurrentServer.UserName = viewModel.CurrentStaff.StaffDesc;
                MessageBox.Show("修改名称成功！");
            }
        }
        #endregion

        #region 转台
        /// <summary>
        /// 转台
        /// </summary>
        /// <returns></returns>
        private void ChangeServerFunc()
        {
            // Confirmation is asked only when StaffType is "1", and other types go straight to the
            // selection dialog.
            if (viewModel.CurrentServer.StaffType == "1")
            {
                if (DialogHelper.ShowHintDialog("确认对此台设备 " + viewModel.CurrentServer.StaffHostName + " 修改计费方式？", "提示", 2) == false)
                    return;
            }

            SelectServerTypeView dialog = new SelectServerTypeView();
            if (dialog.ShowDialog() == true)
            {
                // The check uses the server picked in the dialog, not CurrentServer. A pick whose
                // ServerState is 2 is refused with a message, and otherwise its RowIndex is passed
                // to ChangeServer.
                if (dialog.vm.SelectServer.ServerState == 2)
                {
                    MessageBox.Show("请先停止该客户端，再进行转台！");
                    return;
                }
                viewModel.ChangeServer(dialog.vm.SelectServer.RowIndex);
            }
        }
        #endregion

        #region 安排房间
        /// <summary>
        /// 安排房间
        /// </summary>
        private async Task ChangeRoomFunc()
        {
            // The dialog starts from this machine's own RoomNo, unlike the bottom bar's arrange
            // action, which uses the page-wide room number. ArrangeRoom's bool result chooses the
            // message.
            ChangeRoomView dialog = new ChangeRoomView(viewModel.CurrentServer.RoomNo, "安排房间");
            if (dialog.ShowDialog() == true)
            {
                if (await viewModel.ArrangeRoom(dialog.roomNo))
                    MessageBox.Show("安排房间成功！");
                else
                    MessageBox.Show("安排房间失败！");
            }
        }
        #endregion

        #region 修改剩余时间
        /// <summary>
        /// 修改剩余时间
        /// </summary>
        private async Task ChangeLeftTimeFunc()
        {
            // Only StaffType "1" allows this operation. Other types are shown their current
            // StaffDesc, and the method returns before any dialog opens.
            if (viewModel.CurrentServer.StaffType != "1")
            {
                MessageBox.Show("此台设备的当前计费方式为" + viewModel.CurrentServer.StaffDesc + "，暂不支持此操作！");
                return;
            }

            ChangeLeftTimeView dialog = new ChangeLeftTimeView();
            if (dialog.ShowDialog() == true)
            {
                // The chosen revise item gets the current staff's StaffCode before ReviseLeftTime
                // runs with the dialog's Hour and Minute.
                dialog.vm.SelectReviseItem.StaffCode = viewModel.CurrentStaff.StaffCode;
                if (await viewModel.ReviseLeftTime(dialog.vm.Hour, dialog.vm.Minute))
                    MessageBox.Show("修改剩余时间成功");
                else
                    MessageBox.Show("修改剩余时间失败");
            }
        }
        #endregion

        #endregion
    }
}

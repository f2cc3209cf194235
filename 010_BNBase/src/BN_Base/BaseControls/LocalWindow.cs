/*
 * Window base class with bindable lock and close commands. Lock keeps asking for a password on the
 * on-screen keyboard and returns only when AuthOperation reports ok for the logged-in user's code.
 */
using System.Windows;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Common;
using BN_Utils.Coms;
using BN_Utils.Helpers;

namespace BN_Base.BaseControls
{
    /// <summary>
    /// 本机窗口: 锁屏 (LockCommand) 与关闭 (CloseCommand)
    /// </summary>
    public class LocalWindow : Window
    {
        public DelegateCommand LockCommand { get; }

        public DelegateCommand CloseCommand { get; }

        public LocalWindow()
        {
            LockCommand = new DelegateCommand(o => Lock());
            CloseCommand = new DelegateCommand(o => Close());
        }

        /// <summary>
        /// 锁屏: 直到登录员工输入正确的密码 (LoginMod)
        /// </summary>
        public void Lock()
        {
            string title = PubFun.VkCodeToString(ConstValue.KeyBoard_KeyCode.PASSWORD);
            // Cancelling the keyboard (Key false) also loops, so only a correct password ends the
            // lock.
            while (true)
            {
                var input = UIHelper.ShowInputKeyBoard(string.Empty, title, 20, false);
                // The result must contain an "ok" entry that holds a bool, or the cast throws. A
                // null user code is passed on as null.
                if (input.Key && (bool)BaseViewModel.AuthOperation(Common.userInfo?.code, input.Value)["ok"])
                    return;
            }
        }
    }
}

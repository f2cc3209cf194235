/*
 * Opens the on-screen keyboard and stores confirmed text in AppSession.
 */
using BN_Utils.Helpers;

namespace BasicDataUtils.DataReference {
    /// <summary>
    /// 本机设备: 屏幕键盘 (BN_Utils.Helpers.UIHelper.ShowInputKeyBoard)
    /// </summary>
    public static class DevicesHelper {
        /// <summary>
        /// 显示屏幕键盘; 确定时输入记在 AppSession.KeyBoardInput, 返回是否确定
        /// </summary>
        public static bool JudgeAndDisplayKeyboardWindow() {
            var input = UIHelper.ShowInputKeyBoard(string.Empty, "文本", 200, false);
            // A cancelled entry clears any earlier input, so readers see null rather than the text
            // of a previous entry.
            AppSession.KeyBoardInput = input.Key ? new KeyBoardInputModel { InputText = input.Value } : null;
            return input.Key;
        }
    }
}

/*
 * Maps a keyboard type to the prompt text used as the input window's title.
 */
using BN_Utils.Coms;

namespace BN_Utils.Common
{
    public static class PubFun
    {
        /// <summary>
        /// 键盘类型 => 输入框的标题
        /// </summary>
        public static string VkCodeToString(ConstValue.KeyBoard_KeyCode code)
        {
            // TEXT and any other value fall through to the generic prompt.
            // UIHelper.ShowInputKeyBoard compares its title with the PASSWORD text to choose a
            // password box.
            switch (code)
            {
                case ConstValue.KeyBoard_KeyCode.PASSWORD:
                    return "请输入密码";
                case ConstValue.KeyBoard_KeyCode.NUMBER:
                    return "请输入数字";
                default:
                    return "请输入";
            }
        }
    }
}

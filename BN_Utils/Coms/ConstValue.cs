/*
 * Holds shared constants. KeyBoard_KeyCode chooses the prompt text the input window uses.
 */
namespace BN_Utils.Coms
{
    public static class ConstValue
    {
        /// <summary>
        /// 输入键盘的类型
        /// </summary>
        public enum KeyBoard_KeyCode
        {
            TEXT,
            NUMBER,
            PASSWORD
        }
    }
}

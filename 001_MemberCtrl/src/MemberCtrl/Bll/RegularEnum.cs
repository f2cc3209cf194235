using System.Windows.Input;

namespace MemberCtrl.Bll
{
    /// <summary>
    /// 快捷键
    /// </summary>
    public static class RegularEnum
    {
        /// <summary>
        /// 回车
        /// </summary>
        public const Key ENTER = Key.Enter;

        /// <summary>
        /// 人脸采集: 空格拍照登记
        /// </summary>
        public const Key FACE_COLLECT_KEY = Key.Space;

        /// <summary>
        /// 是否按下了该键
        /// </summary>
        public static bool KeyRegular(KeyEventArgs e, Key key)
        {
            return e != null && e.Key == key;
        }
    }
}

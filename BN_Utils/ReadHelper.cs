/*
 * Passes text from a keyboard-style card reader to a callback, with null turned into an empty
 * string.
 */
using System;

namespace BN_Utils
{
    /// <summary>
    /// 键盘式读卡器: 读到的内容交给回调
    /// </summary>
    public static class ReadHelper
    {
        public static void ReadCallback(string text, Action<string> callback)
        {
            callback(text ?? string.Empty);
        }
    }
}

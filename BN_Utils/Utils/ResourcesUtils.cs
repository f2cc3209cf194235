/*
 * Looks up a string in the application's resources, returning the key itself when it is empty,
 * missing, or not a string.
 */
using System.Windows;

namespace BN_Utils.Utils
{
    /// <summary>
    /// 程序资源中的文字 (没有时为键本身)
    /// </summary>
    public static class ResourcesUtils
    {
        public static string GetString(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return key;
            }
            return Application.Current?.TryFindResource(key) as string ?? key;
        }
    }
}

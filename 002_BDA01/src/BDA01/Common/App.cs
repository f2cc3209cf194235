/*
 * Gives module code the WPF Application.Current; it is null when no WPF application exists.
 */
using System.Windows;

namespace BDA01
{
    /// <summary>
    /// 模块所在的程序
    /// </summary>
    public static class App
    {
        public static Application Current
        {
            get { return Application.Current; }
        }
    }
}

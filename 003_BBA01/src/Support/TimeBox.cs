using System;
using System.Windows.Controls;

namespace BBA01.Views
{
    /// <summary>
    /// 时间输入框 (HH:mm[:ss])
    /// </summary>
    public class TimeBox : TextBox
    {
        /// <summary>
        /// 输入的时间, 无输入或格式不对时为 null
        /// </summary>
        public TimeSpan? Value
        {
            get { return TimeSpan.TryParse(Text, out TimeSpan t) ? t : (TimeSpan?)null; }
        }
    }
}

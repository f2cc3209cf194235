/*
 * Plain data for one box; Button defaults to OK, Title and Message to null.
 */
using System.Windows;

namespace MessageBoxDlg.Models
{
    /// <summary>What a message box shows.</summary>
    public class MessageBoxDef
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public MessageBoxButton Button { get; set; } = MessageBoxButton.OK;
    }
}

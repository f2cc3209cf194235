using System.Windows;
using MessageBoxDlg.enums;
using MessageBoxDlg.Models;

namespace MessageBoxDlg.Views
{
    public static class MessageBoxHelper
    {
        /// <summary>Shows the box the definition describes; yes when OK or Yes was pressed.</summary>
        public static ResultEnumValue ShowDialog(MessageBoxDef def)
        {
            MessageBoxResult result = MessageBoxDlg.MessageBoxEx(def.Message, def.Title, def.Button);
            return result == MessageBoxResult.OK || result == MessageBoxResult.Yes ? ResultEnumValue.yes : ResultEnumValue.no;
        }
    }
}

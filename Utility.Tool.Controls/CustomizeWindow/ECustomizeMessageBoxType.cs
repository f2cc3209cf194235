/*
 * Button choices for MsgBox.Show: OK alone, or OK with Cancel.
 */
namespace Utility.Tool.Controls.CustomizeWindow
{
    /// <summary>
    /// 提示框的按钮
    /// </summary>
    public enum ECustomizeMessageBoxType
    {
        Ok,
        OkCancel
    }
}

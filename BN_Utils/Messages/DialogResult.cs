namespace Messages
{
    /// <summary>
    /// Messages.MessageBoxDlg 的结果
    /// </summary>
    public enum DialogResult
    {
        None,
        Yes,
        No
    }
}

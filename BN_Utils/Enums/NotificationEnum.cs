/*
 * Notification severity levels: Information, Success, Warning and Error.
 */
namespace BN_Utils.Enums
{
    /// <summary>
    /// 提示的种类
    /// </summary>
    public enum NotificationEnum
    {
        Information,
        Success,
        Warning,
        Error
    }
}

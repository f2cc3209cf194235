/*
 * Extension method that tells whether a value, taken as an object, is null.
 */
namespace BN_Utils
{
    /// <summary>
    /// 空值判断
    /// </summary>
    public static class ObjectExtensions
    {
        public static bool IsNull(this object value)
        {
            return value == null;
        }
    }
}

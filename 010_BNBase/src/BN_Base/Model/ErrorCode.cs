/*
 * Abstract holder whose one static error string stays null until some code assigns it.
 */
namespace BN_Base.Model
{
    public abstract class ErrorCode
    {
        public static string ERR_001;
    }
}

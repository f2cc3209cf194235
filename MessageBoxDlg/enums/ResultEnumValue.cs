/*
 * Two answers; MessageBoxHelper maps OK or Yes to yes, else no.
 */
namespace MessageBoxDlg.enums
{
    public enum ResultEnumValue
    {
        yes,
        no,
    }
}

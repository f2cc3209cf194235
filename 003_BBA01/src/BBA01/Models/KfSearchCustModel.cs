/*
 * Declares the KfSearchCustModel class, which has no members.
 */
namespace BBA01.Models
{
    public class KfSearchCustModel
    {
    }
}

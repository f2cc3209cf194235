/*
 * Empty subclass of BaseModel giving this project's models a common base type.
 */
using BN_Base.Model;

namespace BCA01.Models
{
    public class BCA01_BaseModel : BaseModel
    {
    }
}

/*
 * Empty model base for this module that derives from BaseModel and adds no members.
 */
using BN_Base.Model;

namespace DRAROTRA.Models
{
    public class DRAROTRA_BaseModel : BaseModel
    {
        public DRAROTRA_BaseModel()
        {
        }
    }
}

/*
 * Empty model type deriving from BaseModel, with only a parameterless constructor.
 */
using BN_Base.Model;

namespace BBA01.Models
{
    public class BBA01_BaseModel: BaseModel
    {
        #region Ctors
        public BBA01_BaseModel()
        { }

        #endregion
    }
}

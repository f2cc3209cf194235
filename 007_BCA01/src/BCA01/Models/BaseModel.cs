using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Helpers;
using BN_Utils.DataProvider;
using BN_Utils;

using BN_Base.Model;

namespace BCA01.Models
{
    public class BCA01_BaseModel : BaseModel
    {
    }
}

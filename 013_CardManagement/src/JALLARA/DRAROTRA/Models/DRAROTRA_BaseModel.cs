using DRAROTRA.Common.Constant;
using BN_Base.Model;
using BN_Base.MsgEvent;
using BN_Base.ViewModels;
using BN_Base.Windows;
using Newtonsoft.Json;
using System.Windows;
using Window = BN_Base.Windows.WindowBase;

namespace DRAROTRA.Models
{
    public class DRAROTRA_BaseModel : BaseModel
    {
        public DRAROTRA_BaseModel()
        {
        }
    }
}

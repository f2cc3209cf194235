/*
 * Holds one assessment record together with the ServiceOrderViewModel it belongs to and a
 * BackColor string; the constructor only stores both references.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using Newtonsoft.Json;
using BN_Utils.Utils;
using System.Windows;

namespace BEA01.ViewModels.ServiceEval
{
    public partial class AssessViewModel : BaseViewModel
    {
        public Models.ServiceEval.AssessInfo model { get; set; }

        public ServiceOrderViewModel vm { get; set; }

        public string BackColor { get; set; }

        public AssessViewModel(ServiceOrderViewModel vm, Models.ServiceEval.AssessInfo assess)
        {
            this.model = assess;
            this.vm = vm;
        }
    }
}

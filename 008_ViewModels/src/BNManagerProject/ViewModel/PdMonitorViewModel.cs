/*
 * Carries one read-only message, fixed at construction, for the error display.
 */
namespace BNManagerProject.ViewModel
{
    /// <summary>
    /// 错误提示的内容
    /// </summary>
    public class PdMonitorViewModel : BN_Base.ViewModels.BaseViewModel
    {
        public string Msg { get; }

        public PdMonitorViewModel(string msg)
        {
            this.Msg = msg;
        }
    }
}

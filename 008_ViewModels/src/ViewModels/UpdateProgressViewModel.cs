/*
 * Empty view model that adds nothing to BaseViewModel.
 */
namespace BNManagerProject.ViewModel
{
    public class UpdateProgressViewModel : BN_Base.ViewModels.BaseViewModel
    {
    }
}

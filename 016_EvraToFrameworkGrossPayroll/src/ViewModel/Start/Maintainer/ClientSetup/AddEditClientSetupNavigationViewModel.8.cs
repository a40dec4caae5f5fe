using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    public partial class AddEditClientSetupNavigationViewModel : BaseNavigationViewModel
    {
    }
}
